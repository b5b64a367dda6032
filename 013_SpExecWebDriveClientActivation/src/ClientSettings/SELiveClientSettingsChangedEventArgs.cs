using System;
using System.Linq;

using Zentevik.GALNENIA.SpeechExec;

namespace SpExec.WebDrive.Client.Activation.ClientSettings
{
    /// <summary>
    /// Built from the client's settings dataset. All flags are derived in the constructor and are
    /// false for a null dataset.
    /// </summary>
    public class SELiveClientSettingsChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Determine if Speech Exec Live is configured
        /// </summary>
        /// <value>
        /// 	<c>true</c> if Speech Exec Live is configured, otherwise <c>false</c>
        /// </value>
        public bool IsSELiveConfigured { get; internal set; }

        /// <summary>
        /// Determine if Speech Exec Live account is enabled
        /// </summary>
        /// <value>
        /// 	<c>true</c> if Speech Exec Live is enabled, otherwise <c>false</c>
        /// </value>
        public bool IsSELiveAccountEnabled { get; internal set; }

        /// <summary>
        /// True when the account offers the transcription service and the client uses it.
        /// </summary>
        public bool IsTSEnabled { get; internal set; }

        /// <summary>
        /// True when the client uses the cloud speech recognition.
        /// </summary>
        public bool IsSREnabled { get; internal set; }

        /// <summary>
        /// The whole application settings dataset on the client
        /// </summary>
        public DSAPPSETTINGS AppSettingsDS { get; private set; }

        public SELiveClientSettingsChangedEventArgs(DSAPPSETTINGS appSettingsDS)
        {
            Trace.LogEnter("SELiveClientSettingsChangedEventArgs", "SELiveClientSettingsChangedEventArgs");

            AppSettingsDS = appSettingsDS;

            // Check if WebDrive configuration exists in database
            if (appSettingsDS != null)
            {
                IsSELiveConfigured = false;

                // Any row that is not a proxy setting marks WebDrive as configured. A dataset
                // holding only proxy rows, e.g. just WebDrive_ProxyType, is not configured.
                foreach (DSAPPSETTINGS.APPSETTINGSRow setting in appSettingsDS.APPSETTINGS)
                {
                    if (WebDriveSettingIds.ProxySettings.Any(proxySettingId => proxySettingId == setting.ID))
                        continue;

                    IsSELiveConfigured = true;
                    break;
                }

                // Check if WebDrive account/service is turned on
                IsSELiveAccountEnabled = AppSettingsExtensions.GetSettingValue(appSettingsDS.APPSETTINGS, WebDriveSettingIds.UseWebDrive, false);

                IsTSEnabled = appSettingsDS.APPSETTINGS.GetSettingValue(WebDriveSettingIds.TranscriptionServiceEnabledInAccount, false)
                    && appSettingsDS.APPSETTINGS.GetSettingValue(WebDriveSettingIds.UseTranscriptionService, false);
                IsSREnabled = appSettingsDS.APPSETTINGS.GetSettingValue(WebDriveSettingIds.UseVoiceRecognition, false);

                return;
            }

            IsSELiveConfigured = false;
            IsSELiveAccountEnabled = false;
            IsTSEnabled = false;
            IsSREnabled = false;
        }
    }
}
