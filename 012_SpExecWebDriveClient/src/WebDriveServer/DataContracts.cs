using System;
using System.Runtime.Serialization;

namespace SpExec.WebDrive.Client.WebDriveServer
{
    /// <summary>
    /// The role a user works in: dictating or transcribing.
    /// </summary>
    [DataContract(Namespace = ServiceNamespaces.Service)]
    public enum UserRole
    {
        [EnumMember] Author = 0,
        [EnumMember] Transcriptionist = 1,
    }

    /// <summary>
    /// A file with the SHA-256 hash of its plain content.
    /// </summary>
    [DataContract(Namespace = ServiceNamespaces.Service)]
    public class WebDriveFileInfoWithHash : WebDriveFileInfoBase
    {
        [DataMember] public byte[] Hash { get; set; }
    }

    /// <summary>
    /// The dictation's XML file with the id of the dictation it describes.
    /// </summary>
    [DataContract(Namespace = ServiceNamespaces.Service)]
    public class WebDriveFileInfoWithDictationId : WebDriveFileInfoWithHash
    {
        [DataMember] public Guid DictationId { get; set; }
    }

    /// <summary>
    /// A dictation XML file the client holds, sent when a folder's changes are asked for.
    /// </summary>
    [DataContract(Namespace = ServiceNamespaces.Service)]
    public class XmlFileInfoWithHash : WebDriveFileInfoBase
    {
        [DataMember] public byte[] Hash { get; set; }
    }

    /// <summary>
    /// A file whose content the client must send, with the token to send it with.
    /// </summary>
    [DataContract(Namespace = ServiceNamespaces.Service)]
    public class BeginUploadResult : WebDriveFileInfoBase
    {
        [DataMember] public FileTransferToken UploadToken { get; set; }
    }

    /// <summary>
    /// Access to one blob: "container/blob" id, shared access signature, storage account and the
    /// version of the content.
    /// </summary>
    [DataContract(Namespace = ServiceNamespaces.Service)]
    public class FileTransferToken
    {
        [DataMember] public string TransferId { get; set; }
        [DataMember] public string AccessSignature { get; set; }
        [DataMember] public string StorageAccount { get; set; }
        [DataMember] public string BlobReference { get; set; }
    }

    /// <summary>
    /// A file as the client last got it from the server (OriginalFile) and as it is now
    /// (CurrentFile). A null original means new, a null current means deleted.
    /// </summary>
    [DataContract(Namespace = ServiceNamespaces.Service)]
    [KnownType(typeof(WebDriveFileClientStatusForUploadWithToken))]
    public class WebDriveFileClientStatusForUpload
    {
        [DataMember] public WebDriveFileInfoWithHash OriginalFile { get; set; }
        [DataMember] public WebDriveFileInfoWithHash CurrentFile { get; set; }
    }

    /// <summary>
    /// A file's upload state with the token its content was sent with.
    /// </summary>
    [DataContract(Namespace = ServiceNamespaces.Service)]
    public class WebDriveFileClientStatusForUploadWithToken : WebDriveFileClientStatusForUpload
    {
        [DataMember] public FileTransferToken UploadToken { get; set; }
    }

    /// <summary>
    /// What the client must fetch and what it must remove to match the server.
    /// </summary>
    [DataContract(Namespace = ServiceNamespaces.Service)]
    public class DictationChangesResult
    {
        [DataMember] public WebDriveFileInfoWithDictationId[] FilesToDownload { get; set; }
        [DataMember] public WebDriveFileInfoWithHash[] FilesToDelete { get; set; }
    }

    /// <summary>
    /// A folder the user may see, with its type for the owner and for other users.
    /// </summary>
    [DataContract(Namespace = ServiceNamespaces.Service)]
    [KnownType(typeof(WebDriveFolder))]
    public class UserFolderContext
    {
        [DataMember] public Guid FolderId { get; set; }
        [DataMember] public int FolderType { get; set; }
        [DataMember] public int FolderTypeByOther { get; set; }
        [DataMember] public bool IsOwnedByMe { get; set; }
        [DataMember] public string OtherOwnerName { get; set; }
    }

    /// <summary>
    /// A cloud drive folder of the user's configuration.
    /// </summary>
    [DataContract(Namespace = ServiceNamespaces.Service)]
    public class WebDriveFolder : UserFolderContext
    {
    }

    /// <summary>
    /// The folders configured for a user.
    /// </summary>
    [DataContract(Namespace = ServiceNamespaces.Service)]
    public class FolderConfiguration
    {
        [DataMember] public WebDriveFolder[] Folders { get; set; }
    }

    /// <summary>
    /// A user's settings on the service.
    /// </summary>
    [DataContract(Namespace = ServiceNamespaces.Service)]
    public class UserSettingsContext
    {
        [DataMember] public FolderConfiguration FolderConfiguration { get; set; }
    }

    /// <summary>
    /// Whether the subscription may send dictations to the transcription service.
    /// </summary>
    [DataContract(Namespace = ServiceNamespaces.Service)]
    public class TranscriptionServiceAccountSettingsContext
    {
        [DataMember] public bool IsTranscriptionServiceEnabled { get; set; }
        [DataMember] public bool IsMultiSpeakerTranscriptionEnabled { get; set; }
    }

    /// <summary>
    /// Speech recognition on the server: whether it is on and its languages (";"-separated codes).
    /// </summary>
    [DataContract(Namespace = ServiceNamespaces.Service)]
    public class NdevSrSettingsContext
    {
        [DataMember] public bool IsNdevSrEnabled { get; set; }
        [DataMember] public string SupportedNdevLanguageCodes { get; set; }
        [DataMember] public string PreferredNdevLanguageCodes { get; set; }
    }

    /// <summary>
    /// A subscription a user belongs to, with the regional service that holds it.
    /// </summary>
    [DataContract(Namespace = ServiceNamespaces.Broker)]
    public class SubscriptionContext
    {
        [DataMember] public int SubscriptionId { get; set; }
        [DataMember] public string SubscriptionName { get; set; }
        [DataMember] public bool IsSuspended { get; set; }
        [DataMember] public string SessionInfo { get; set; }
        [DataMember] public string RegionalServiceBaseUrl { get; set; }
    }

    /// <summary>
    /// The subscriptions found for a user's e-mail and password.
    /// </summary>
    [DataContract(Namespace = ServiceNamespaces.Broker)]
    public class SubscriptionListContext
    {
        [DataMember] public SubscriptionContext[] AssociatedSubscriptions { get; set; }
    }

    /// <summary>
    /// The subscription an activation id belongs to, before the activation.
    /// </summary>
    [DataContract(Namespace = ServiceNamespaces.Broker)]
    public class PreActivationDetailsContext
    {
        [DataMember] public int SubscriptionId { get; set; }
        [DataMember] public string SubscriptionName { get; set; }
        [DataMember] public string Email { get; set; }
        [DataMember] public bool IsSuspended { get; set; }
        [DataMember] public string RegionalServiceBaseUrl { get; set; }
    }

    /// <summary>
    /// The result of an activation.
    /// </summary>
    [DataContract(Namespace = ServiceNamespaces.Service)]
    public class PostActivationDetailsContext
    {
        [DataMember] public int SubscriptionId { get; set; }
        [DataMember] public string Email { get; set; }
        [DataMember] public string SessionInfo { get; set; }
    }

    /// <summary>
    /// The login names associated with a user.
    /// </summary>
    [DataContract(Namespace = ServiceNamespaces.Service)]
    public class LoginUserListContext
    {
        [DataMember] public string[] LoginUsers { get; set; }
    }

    /// <summary>
    /// Dictations the server knows, by id.
    /// </summary>
    [DataContract(Namespace = ServiceNamespaces.Service)]
    public class DictationsContext
    {
        [DataMember] public WebDriveFileInfoWithDictationId[] Dictations { get; set; }
    }

    /// <summary>
    /// Where the help for an unexpected fault is found.
    /// </summary>
    [DataContract(Namespace = ServiceNamespaces.Service)]
    public enum HelpReference
    {
        [EnumMember] None = 0,
        [EnumMember] ContactSupport = 1,
    }

    /// <summary>
    /// What the client may offer the user after an unexpected fault.
    /// </summary>
    [Flags]
    [DataContract(Namespace = ServiceNamespaces.Service)]
    public enum ActionsToProvide
    {
        [EnumMember] None = 0,
        [EnumMember] Retry = 1,
        [EnumMember] ExportLocally = 2,
    }
}
