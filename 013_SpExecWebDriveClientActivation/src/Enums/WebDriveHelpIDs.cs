using Zentevik.GALNENIA.SpeechExec;

namespace SpExec.WebDrive.Client.Activation.Enums
{
    /// <summary>
    /// Help Ids for all the SpeechExec screens
    /// </summary>
    public static class WebDriveHelpIDs
    {
        /// <summary>
        /// Help Id for the Web Drive activation window
        /// </summary>
        public const int WebDriveActivation = 136;

        /// <summary>
        /// Help Id for the Web Drive Change account window
        /// </summary>
        public const int WebDriveChangeAccount = 137;

        /// <summary>
        /// Help Id for the Web Drive settings window
        /// </summary>
        public const int WebDriveSettings = 138;
    }
}
