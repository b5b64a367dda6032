using System;
using System.Runtime.Serialization;

namespace SpExec.WebDrive.Client.WebDriveServer
{
    /// <summary>Files of the dictation were changed or deleted on the server since the client got them.</summary>
    [DataContract(Namespace = ServiceNamespaces.Service)]
    public class DictationChangedOnServerFault
    {
        [DataMember] public WebDriveFileInfoWithHash[] FilesChangedOnServer { get; set; }
        [DataMember] public WebDriveFileInfoWithHash[] FilesDeletedOnServer { get; set; }
        [DataMember] public Guid DictationId { get; set; }
        [DataMember] public Guid FolderId { get; set; }
    }

    /// <summary>The dictation was deleted on the server.</summary>
    [DataContract(Namespace = ServiceNamespaces.Service)]
    public class DictationDeletedOnServerFault
    {
        [DataMember] public Guid DictationId { get; set; }
    }

    /// <summary>The dictation names a main document that the server does not hold.</summary>
    [DataContract(Namespace = ServiceNamespaces.Service)]
    public class MainDocumentNotFoundFault
    {
        [DataMember] public WebDriveFileInfoWithHash[] FilesChangedOnServer { get; set; }
        [DataMember] public Guid DictationId { get; set; }
    }

    /// <summary>A dictation file of that name already exists in the target folder.</summary>
    [DataContract(Namespace = ServiceNamespaces.Service)]
    public class DictationFileAlreadyExistsFault
    {
        [DataMember] public bool IsServerSideCopy { get; set; }
    }

    /// <summary>The subscription was canceled.</summary>
    [DataContract(Namespace = ServiceNamespaces.Service)]
    public class SubscriptionCanceledFault
    {
        [DataMember] public int AccountID { get; set; }
    }

    /// <summary>The subscription is suspended.</summary>
    [DataContract(Namespace = ServiceNamespaces.Service)]
    public class SubscriptionSuspendedFault
    {
    }

    /// <summary>The account is suspended because too many devices use it.</summary>
    [DataContract(Namespace = ServiceNamespaces.Service)]
    public class AccountSuspendedTooManyDevicesFault
    {
    }

    /// <summary>The folder does not exist or the user may not use it.</summary>
    [DataContract(Namespace = ServiceNamespaces.Service)]
    public class FolderNotFoundFault
    {
    }

    /// <summary>The file asked for is not on the server.</summary>
    [DataContract(Namespace = ServiceNamespaces.Service)]
    public class DictationFileNotFoundFault
    {
    }

    /// <summary>The server is too busy; the call may be repeated.</summary>
    [DataContract(Namespace = ServiceNamespaces.Service)]
    public class ServerOverloadedFault
    {
    }

    /// <summary>The user name or the password is wrong.</summary>
    [DataContract(Namespace = ServiceNamespaces.Service)]
    public class UserDoesNotExistOrPasswordIsInvalidFault
    {
    }

    /// <summary>Any other failure on the server, with what the client may offer the user.</summary>
    [DataContract(Namespace = ServiceNamespaces.Service)]
    public class UnexpectedFault
    {
        [DataMember] public HelpReference HelpReference { get; set; }
        [DataMember] public ActionsToProvide ActionsToProvide { get; set; }
    }
}
