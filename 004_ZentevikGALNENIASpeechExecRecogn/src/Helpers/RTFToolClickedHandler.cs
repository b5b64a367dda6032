/*
 * Callback signature for an RTF toolbar item click with a boolean value.
 */
using Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers
{
    public delegate void RTFToolClickedHandler(RTFToolbarItems item, bool value);
}
