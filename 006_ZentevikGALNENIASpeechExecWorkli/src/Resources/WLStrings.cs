using System.Globalization;
using System.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Resources
{
    /// <summary>
    /// Texts looked up in WLStrings.resx.
    /// </summary>
    public class WLStrings
    {
        private static ResourceManager resourceMan;

        /// <summary>
        /// The resource manager of these texts.
        /// </summary>
        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLStrings", typeof(WLStrings).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// The culture of the lookups; null means the current UI culture.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// Looks up a localized string similar to E-mail
        /// </summary>
        public static string DELIVERY_SIMPLE_MAPI
        {
            get { return ResourceManager.GetString("DELIVERY_SIMPLE_MAPI", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to System information
        /// </summary>
        public static string FORM_TITLE_SYSTEM_INFO
        {
            get { return ResourceManager.GetString("FORM_TITLE_SYSTEM_INFO", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Do you want to download the license to the smart key?
        /// </summary>
        public static string MESSAGE_CONFIRM_DOWNLOADING_SMART_KEY_LICENSE
        {
            get { return ResourceManager.GetString("MESSAGE_CONFIRM_DOWNLOADING_SMART_KEY_LICENSE", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Do you want to upload the license from the smart key?
        /// </summary>
        public static string MESSAGE_CONFIRM_UPLOADING_SMART_KEY_LICENSE
        {
            get { return ResourceManager.GetString("MESSAGE_CONFIRM_UPLOADING_SMART_KEY_LICENSE", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to A dictation that is being recorded cannot be split.
        /// </summary>
        public static string MESSAGE_ERROR_CANNOT_SPLIT_DICTATION_INPROGRESS_DICTATION
        {
            get { return ResourceManager.GetString("MESSAGE_ERROR_CANNOT_SPLIT_DICTATION_INPROGRESS_DICTATION", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to An encrypted dictation cannot be split.
        /// </summary>
        public static string MESSAGE_ERROR_CANNOT_SPLIT_ENCRYPTED_DICTATION
        {
            get { return ResourceManager.GetString("MESSAGE_ERROR_CANNOT_SPLIT_ENCRYPTED_DICTATION", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to This DSS file was not recorded with a Zentevik device and cannot be split.
        /// </summary>
        public static string MESSAGE_ERROR_CANNOT_SPLIT_NON_ZENTEVIK_DSS_FILE
        {
            get { return ResourceManager.GetString("MESSAGE_ERROR_CANNOT_SPLIT_NON_ZENTEVIK_DSS_FILE", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to The dictation is too short to be split.
        /// </summary>
        public static string MESSAGE_ERROR_CANNOT_SPLIT_TOO_SHORT_DICTATION
        {
            get { return ResourceManager.GetString("MESSAGE_ERROR_CANNOT_SPLIT_TOO_SHORT_DICTATION", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to A dictation whose transcription is finished cannot be split.
        /// </summary>
        public static string MESSAGE_ERROR_CANNOT_SPLIT_TRANSCRIPTION_FINISHED_DICTATION
        {
            get { return ResourceManager.GetString("MESSAGE_ERROR_CANNOT_SPLIT_TRANSCRIPTION_FINISHED_DICTATION", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to A dictation that is being transcribed cannot be split.
        /// </summary>
        public static string MESSAGE_ERROR_CANNOT_SPLIT_TRANSCRIPTION_INPROGRESS_DICTATION
        {
            get { return ResourceManager.GetString("MESSAGE_ERROR_CANNOT_SPLIT_TRANSCRIPTION_INPROGRESS_DICTATION", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to No smart key with a full license is connected.
        /// </summary>
        public static string MESSAGE_ERROR_NO_FULL_LICENSE_DONGLE_CONNECTED
        {
            get { return ResourceManager.GetString("MESSAGE_ERROR_NO_FULL_LICENSE_DONGLE_CONNECTED", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to No smart key with a recovery license is connected.
        /// </summary>
        public static string MESSAGE_ERROR_NO_RECOVERY_LICENSE_DONGLE_CONNECTED
        {
            get { return ResourceManager.GetString("MESSAGE_ERROR_NO_RECOVERY_LICENSE_DONGLE_CONNECTED", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to The license has been downloaded.
        /// </summary>
        public static string MESSAGE_INFO_LICENSE_HAS_BEEN_DOWNLOADED
        {
            get { return ResourceManager.GetString("MESSAGE_INFO_LICENSE_HAS_BEEN_DOWNLOADED", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to The license has been uploaded.
        /// </summary>
        public static string MESSAGE_INFO_LICENSE_HAS_BEEN_UPLOADED
        {
            get { return ResourceManager.GetString("MESSAGE_INFO_LICENSE_HAS_BEEN_UPLOADED", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to There is no dictation in the list.
        /// </summary>
        public static string MESSAGE_NO_DICTATION_IN_THE_LIST
        {
            get { return ResourceManager.GetString("MESSAGE_NO_DICTATION_IN_THE_LIST", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Cancel
        /// </summary>
        public static string TEXT_CANCEL
        {
            get { return ResourceManager.GetString("TEXT_CANCEL", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Please erase my registration information.
        /// </summary>
        public static string TEXT_EMAIL_BODY_ERASE_REGISTRATION_INFO
        {
            get { return ResourceManager.GetString("TEXT_EMAIL_BODY_ERASE_REGISTRATION_INFO", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Please update my consent to receive marketing information: {Operation}
        /// </summary>
        public static string TEXT_EMAIL_BODY_UPDATE_CONSENT_AND_PRIVACY
        {
            get { return ResourceManager.GetString("TEXT_EMAIL_BODY_UPDATE_CONSENT_AND_PRIVACY", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Please withdraw my consent to receive marketing information.
        /// </summary>
        public static string TEXT_EMAIL_BODY_WITHDRAW_MARKETING_CONSENT
        {
            get { return ResourceManager.GetString("TEXT_EMAIL_BODY_WITHDRAW_MARKETING_CONSENT", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to (not specified)
        /// </summary>
        public static string TEXT_EMAIL_PLACEHOLDER_NOT_SPECIFIED
        {
            get { return ResourceManager.GetString("TEXT_EMAIL_PLACEHOLDER_NOT_SPECIFIED", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Erase registration information
        /// </summary>
        public static string TEXT_EMAIL_SUBJECT_ERASE_REGISTRATION_INFO
        {
            get { return ResourceManager.GetString("TEXT_EMAIL_SUBJECT_ERASE_REGISTRATION_INFO", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Update consent and privacy settings
        /// </summary>
        public static string TEXT_EMAIL_SUBJECT_UPDATE_CONSENT_AND_PRIVACY
        {
            get { return ResourceManager.GetString("TEXT_EMAIL_SUBJECT_UPDATE_CONSENT_AND_PRIVACY", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Withdraw marketing consent
        /// </summary>
        public static string TEXT_EMAIL_SUBJECT_WITHDRAW_MARKETING_CONSENT
        {
            get { return ResourceManager.GetString("TEXT_EMAIL_SUBJECT_WITHDRAW_MARKETING_CONSENT", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Erase registration information
        /// </summary>
        public static string TEXT_ERASE_REGISTRATION_INFORMATION
        {
            get { return ResourceManager.GetString("TEXT_ERASE_REGISTRATION_INFORMATION", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Give
        /// </summary>
        public static string TEXT_GIVE
        {
            get { return ResourceManager.GetString("TEXT_GIVE", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to An e-mail will be prepared in your e-mail program to send the change.
        /// </summary>
        public static string TEXT_INFO_EMAIL_WILL_BE_SENT_FOR_CHANGING_PRIVACY_AND_CONSENT
        {
            get { return ResourceManager.GetString("TEXT_INFO_EMAIL_WILL_BE_SENT_FOR_CHANGING_PRIVACY_AND_CONSENT", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Privacy policy
        /// </summary>
        public static string TEXT_PRIVACY_POLICY
        {
            get { return ResourceManager.GetString("TEXT_PRIVACY_POLICY", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Update consent and privacy
        /// </summary>
        public static string TEXT_UPDATE_CONSENT_AND_PRIVACY
        {
            get { return ResourceManager.GetString("TEXT_UPDATE_CONSENT_AND_PRIVACY", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Update registration information
        /// </summary>
        public static string TEXT_UPDATE_REGISTRATION_INFORMATION
        {
            get { return ResourceManager.GetString("TEXT_UPDATE_REGISTRATION_INFORMATION", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Withdraw
        /// </summary>
        public static string TEXT_WITHDRAW
        {
            get { return ResourceManager.GetString("TEXT_WITHDRAW", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Withdraw marketing consent
        /// </summary>
        public static string TEXT_WITHDRAW_MARKETING_CONSENT
        {
            get { return ResourceManager.GetString("TEXT_WITHDRAW_MARKETING_CONSENT", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Conflict
        /// </summary>
        public static string UploadItemState_Conflicted
        {
            get { return ResourceManager.GetString("UploadItemState_Conflicted", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Waiting
        /// </summary>
        public static string UploadItemState_NotUploaded
        {
            get { return ResourceManager.GetString("UploadItemState_NotUploaded", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Uploading
        /// </summary>
        public static string UploadItemState_UploadInProgress
        {
            get { return ResourceManager.GetString("UploadItemState_UploadInProgress", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Dictations you send to the cloud drive wait here until they are uploaded.
        /// </summary>
        public static string UploadQueueExplanation
        {
            get { return ResourceManager.GetString("UploadQueueExplanation", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to There are no dictations waiting for upload.
        /// </summary>
        public static string UploadQueueNoItemExplanation
        {
            get { return ResourceManager.GetString("UploadQueueNoItemExplanation", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Resolve
        /// </summary>
        public static string UploadQueueResolveConflict
        {
            get { return ResourceManager.GetString("UploadQueueResolveConflict", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to The dictation {0} could not be uploaded.
        /// </summary>
        public static string UploadQueueUploadFailed
        {
            get { return ResourceManager.GetString("UploadQueueUploadFailed", Culture); }
        }
    }
}
