using Zentevik.GALNENIA.SpeechExec;

namespace SpExec.WebDrive.Client.Activation.Enums
{
    /// <summary>
    /// Represents configuration pages
    /// </summary>
    public enum ConfigurationPages
    {
        /// <summary>
        /// Account and folders page
        /// </summary>
        AccountAndFolders = 0,

        /// <summary>
        /// Connection page
        /// </summary>
        Connection = 1,

        /// <summary>
        /// Transcription service page
        /// </summary>
        TranscriptionService = 2,

        /// <summary>
        /// Voice recognition page
        /// </summary>
        VoiceRecognition = 3,

        /// <summary>
        /// External advertisement page.
        /// </summary>
        Advertisement = 4
    }
}
