/*
 * Callback signature passing a font toolbar item and its new string value.
 */
namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers
{
    using Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums;

    public delegate void RTFFontChangedHandler(RTFToolbarItems item, string value);
}
