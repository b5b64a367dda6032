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
        /// Looks up a localized string similar to Found: {0}
        /// </summary>
        public static string DELIVERY_MAIL_PROGRAM_FOUND
        {
            get { return ResourceManager.GetString("DELIVERY_MAIL_PROGRAM_FOUND", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Not found: no program takes e-mail (mailto:) links
        /// </summary>
        public static string DELIVERY_MAIL_PROGRAM_NOT_FOUND
        {
            get { return ResourceManager.GetString("DELIVERY_MAIL_PROGRAM_NOT_FOUND", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to {0}, firmware {1}, serial number {2}
        /// </summary>
        public static string TEXT_DEVICE_INFO
        {
            get { return ResourceManager.GetString("TEXT_DEVICE_INFO", Culture); }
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

        /// <summary>
        /// Looks up a localized string similar to &amp;File
        /// </summary>
        public static string MENU_FILE
        {
            get { return ResourceManager.GetString("MENU_FILE", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Split dictation...
        /// </summary>
        public static string MENU_FILE_SPLIT
        {
            get { return ResourceManager.GetString("MENU_FILE_SPLIT", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Search...
        /// </summary>
        public static string MENU_FILE_SEARCH
        {
            get { return ResourceManager.GetString("MENU_FILE_SEARCH", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to E&amp;xit
        /// </summary>
        public static string MENU_FILE_EXIT
        {
            get { return ResourceManager.GetString("MENU_FILE_EXIT", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to &amp;View
        /// </summary>
        public static string MENU_VIEW
        {
            get { return ResourceManager.GetString("MENU_VIEW", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to &amp;Upload queue
        /// </summary>
        public static string MENU_VIEW_UPLOAD_QUEUE
        {
            get { return ResourceManager.GetString("MENU_VIEW_UPLOAD_QUEUE", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to &amp;Cloud drive
        /// </summary>
        public static string MENU_WEBDRIVE
        {
            get { return ResourceManager.GetString("MENU_WEBDRIVE", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to &amp;Refresh folder
        /// </summary>
        public static string MENU_WEBDRIVE_REFRESH
        {
            get { return ResourceManager.GetString("MENU_WEBDRIVE_REFRESH", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Re&amp;name dictation...
        /// </summary>
        public static string MENU_WEBDRIVE_RENAME
        {
            get { return ResourceManager.GetString("MENU_WEBDRIVE_RENAME", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to &amp;Back up folder...
        /// </summary>
        public static string MENU_WEBDRIVE_BACKUP
        {
            get { return ResourceManager.GetString("MENU_WEBDRIVE_BACKUP", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to &amp;Attach document...
        /// </summary>
        public static string MENU_WEBDRIVE_ATTACH
        {
            get { return ResourceManager.GetString("MENU_WEBDRIVE_ATTACH", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to &amp;Detach document
        /// </summary>
        public static string MENU_WEBDRIVE_DETACH
        {
            get { return ResourceManager.GetString("MENU_WEBDRIVE_DETACH", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to &amp;Pocket memo
        /// </summary>
        public static string MENU_POCKET_MEMO
        {
            get { return ResourceManager.GetString("MENU_POCKET_MEMO", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Download now
        /// </summary>
        public static string MENU_POCKET_MEMO_DOWNLOAD
        {
            get { return ResourceManager.GetString("MENU_POCKET_MEMO_DOWNLOAD", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Settings...
        /// </summary>
        public static string MENU_POCKET_MEMO_SETTINGS
        {
            get { return ResourceManager.GetString("MENU_POCKET_MEMO_SETTINGS", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Download settings...
        /// </summary>
        public static string MENU_POCKET_MEMO_DOWNLOAD_SETTINGS
        {
            get { return ResourceManager.GetString("MENU_POCKET_MEMO_DOWNLOAD_SETTINGS", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Configuration wizard...
        /// </summary>
        public static string MENU_POCKET_MEMO_WIZARD
        {
            get { return ResourceManager.GetString("MENU_POCKET_MEMO_WIZARD", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to &amp;Help
        /// </summary>
        public static string MENU_HELP
        {
            get { return ResourceManager.GetString("MENU_HELP", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to License information...
        /// </summary>
        public static string MENU_HELP_LICENSE_INFO
        {
            get { return ResourceManager.GetString("MENU_HELP_LICENSE_INFO", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Upload smart key license
        /// </summary>
        public static string MENU_HELP_UPLOAD_SMART_KEY
        {
            get { return ResourceManager.GetString("MENU_HELP_UPLOAD_SMART_KEY", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Download smart key license
        /// </summary>
        public static string MENU_HELP_DOWNLOAD_SMART_KEY
        {
            get { return ResourceManager.GetString("MENU_HELP_DOWNLOAD_SMART_KEY", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Consent and privacy...
        /// </summary>
        public static string MENU_HELP_CONSENT
        {
            get { return ResourceManager.GetString("MENU_HELP_CONSENT", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to License agreement...
        /// </summary>
        public static string MENU_HELP_EULA
        {
            get { return ResourceManager.GetString("MENU_HELP_EULA", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to System information...
        /// </summary>
        public static string MENU_HELP_SYSTEM_INFO
        {
            get { return ResourceManager.GetString("MENU_HELP_SYSTEM_INFO", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to About...
        /// </summary>
        public static string MENU_HELP_ABOUT
        {
            get { return ResourceManager.GetString("MENU_HELP_ABOUT", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Name
        /// </summary>
        public static string COLUMN_NAME
        {
            get { return ResourceManager.GetString("COLUMN_NAME", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Date
        /// </summary>
        public static string COLUMN_DATE
        {
            get { return ResourceManager.GetString("COLUMN_DATE", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Search
        /// </summary>
        public static string TEXT_SEARCH
        {
            get { return ResourceManager.GetString("TEXT_SEARCH", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to &amp;Find
        /// </summary>
        public static string TEXT_FIND
        {
            get { return ResourceManager.GetString("TEXT_FIND", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to OK
        /// </summary>
        public static string TEXT_OK
        {
            get { return ResourceManager.GetString("TEXT_OK", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to New name of the dictation:
        /// </summary>
        public static string TEXT_RENAME_DICTATION
        {
            get { return ResourceManager.GetString("TEXT_RENAME_DICTATION", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Attach document
        /// </summary>
        public static string TEXT_ATTACH_DOCUMENT
        {
            get { return ResourceManager.GetString("TEXT_ATTACH_DOCUMENT", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to &amp;Open in the recorder...
        /// </summary>
        public static string MENU_WEBDRIVE_RECORD
        {
            get { return ResourceManager.GetString("MENU_WEBDRIVE_RECORD", Culture); }
        }
    }
}
