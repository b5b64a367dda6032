namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers
{
    using Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums;
    using global::SpeechExec.Recognition.Settings.UI.Enums;
    /// <summary>
    /// Delegate for toolbarclicked
    /// </summary>
    /// <param name="item">Toolbar item clicked</param>

    public delegate void ToolClicked(RecorderToolbarItems item);
}
