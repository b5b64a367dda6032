/*
 * Callback signature passing a clicked RTF toolbar item and its boolean value.
 */
namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers
{
    using Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums;

    public delegate void RTFToolClicked( RTFToolbarItems item, bool value);
}
