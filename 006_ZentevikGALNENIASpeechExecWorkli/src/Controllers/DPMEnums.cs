namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// The page the advanced settings of the pocket memo open on.
    /// </summary>
    public enum DPMAdvancedSettingsPage
    {
        none,
        DownloadSettings
    }

    /// <summary>
    /// Where a pocket-memo download was started.
    /// </summary>
    public enum enDPMDownloadType
    {
        Manual,
        FromDPM
    }
}
