using Zentevik.GALNENIA.SpeechExec;

namespace SpExec.WebDrive.Client.Activation.Enums
{
    /// <summary>
    /// Represents the configuration wizard pages
    /// </summary>
    public enum ConfigurationWizardPages
    {
        /// <summary>
        /// Represents the welcome page
        /// </summary>
        Welcome = 0,

        /// <summary>
        /// Represents the activation page
        /// </summary>
        Activation = 2,

        /// <summary>
        /// Represents the change user page
        /// </summary>
        ChangeUser = 3,

        /// <summary>
        /// TranscriptionService page.
        /// </summary>
        TranscriptionService = 4,

        /// <summary>
        /// Voice Recognition page
        /// </summary>
	VoiceRecognition = 5
    }
}
