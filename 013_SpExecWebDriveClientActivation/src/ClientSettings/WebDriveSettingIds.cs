/*
 * Names the IDs of the APPSETTINGS rows that hold WebDrive settings, so the code that reads them
 * and the code that compares them use the same strings. These are const fields, so their values
 * are compiled into any assembly that uses them, and changing one requires rebuilding those
 * assemblies.
 */
namespace SpExec.WebDrive.Client.Activation.ClientSettings
{
    public static class WebDriveSettingIds
    {
        /// <summary>
        /// Read as a bool; it alone decides whether the WebDrive account counts as enabled.
        /// </summary>
        public const string UseWebDrive = "WebDrive_UseWebDrive";
        public const string SubscriptionName = "WebDrive_SubscriptionName";
        public const string SubscriptionId = "WebDrive_SubscriptionId";
        public const string UserId = "WebDrive_UserId";
        public const string AccountName = "WebDrive_AccountName";
        public const string AccountPassword = "WebDrive_AccountPassword";
        /// <summary>
        /// Its value is compared between the old and new settings, and a different value makes the
        /// APPSETTINGS comparison report a change.
        /// </summary>
        public const string TranscribePendingFolder = "WebDrive_TranscribePendingFolder";

        public const string ProxyType = "WebDrive_ProxyType";
        public const string ProxyServerAddress = "WebDrive_ProxyServerAddress";
        public const string ProxyServerPort = "WebDrive_ProxyServerPort";
        public const string ProxyServerUseAuthentication = "WebDrive_ProxyServerUseAuthentication";
        public const string ProxyServerUserName = "WebDrive_ProxyServerUserName";
        public const string ProxyServerPassword = "WebDrive_ProxyServerPassword";

        /// <summary>
        /// Rows with these IDs are skipped when deciding whether WebDrive is configured, so proxy
        /// rows alone do not count as a configuration.
        /// </summary>
        public static readonly string[] ProxySettings = new[]{
            ProxyType, ProxyServerAddress, ProxyServerPort, ProxyServerUseAuthentication, ProxyServerUserName, ProxyServerPassword
        };

        public const string BlobPassword = "WebDrive_BlobPassword";

        /// <summary>
        /// The transcription service counts as enabled only when both this setting and
        /// UseTranscriptionService read true.
        /// </summary>
        public const string TranscriptionServiceEnabledInAccount = "WebDrive_TranscriptionServiceEnabledInAccount";
        public const string UseTranscriptionService = "WebDrive_UseTranscriptionService";

        public const string MultiSpeakerTranscriptionEnabledInAccount = "WebDrive_MultiSpeakerTranscriptionEnabledInAccount";
        public const string TSNumberOfSpeakers = "WebDrive_TSNumberOfSpeakers";

        /// <summary>
        /// The only setting that decides whether cloud speech recognition is enabled.
        /// </summary>
        public const string UseVoiceRecognition = "WebDrive_UseVoiceRecognition";
        public const string VoiceRecognitionSupportedLanguages = "WebDrive_VoiceRecognitionSupportedLanguages";
        public const string VoiceRecognitionPreferredLanguages = "WebDrive_VoiceRecognitionPreferredLanguages";

        public const string SelectedVoiceRecognitionLanguage = "WebDrive_SelectedVoiceRecognitionLanguage";


        public const string AutoRefreshIntervalSeconds = "WebDrive_AutoRefreshIntervalSeconds";

        public const string IsAutoRefreshArchiveFolderEnabled = "WebDrive_IsAutoRefreshArchiveFolderEnabled";
    }
}
