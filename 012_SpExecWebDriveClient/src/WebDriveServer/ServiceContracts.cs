/*
 * Declares the three WCF service contracts the client calls and the XML namespaces that they and
 * the fault data contracts share. Each operation lists the typed faults the server may send
 * through FaultContract, so a client can catch FaultException<T> for those types. A fault type an
 * operation does not list does not reach the caller in that typed form. The Contract namespace and
 * each ConfigurationName must match the server and the endpoint configuration, or operation
 * actions and endpoint lookup no longer line up. The Service and Broker constants set the
 * data-contract namespaces that serialized types must carry.
 */
using System;
using System.ServiceModel;

namespace SpExec.WebDrive.Client.WebDriveServer
{
    /// <summary>
    /// The regional cloud drive service: user settings, folder and dictation changes, uploads,
    /// downloads, deletes and copies. The faults it may raise are declared per operation.
    /// </summary>
    [ServiceContract(Namespace = ServiceNamespaces.Contract, ConfigurationName = "WebDriveServer.SELiveService")]
    public interface SELiveService
    {
        /// <summary>
        /// Declares nine fault types; DictationChangedOnServerFault carries both the changed and
        /// the deleted file lists, so the caller can see which files differ from its copy.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(DictationChangedOnServerFault))]
        [FaultContract(typeof(DictationDeletedOnServerFault))]
        [FaultContract(typeof(MainDocumentNotFoundFault))]
        [FaultContract(typeof(FolderNotFoundFault))]
        [FaultContract(typeof(SubscriptionCanceledFault))]
        [FaultContract(typeof(SubscriptionSuspendedFault))]
        [FaultContract(typeof(AccountSuspendedTooManyDevicesFault))]
        [FaultContract(typeof(ServerOverloadedFault))]
        [FaultContract(typeof(UnexpectedFault))]
        BeginUploadResult[] BeginUploadDictation(Guid dictationId, Guid sourceFolderId, WebDriveFileClientStatusForUpload[] dictationFileStatus);

        /// <summary>
        /// Lists the same faults as BeginUploadDictation plus DictationFileAlreadyExistsFault, and
        /// also takes a target folder and a separate array of files to delete.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(DictationChangedOnServerFault))]
        [FaultContract(typeof(DictationDeletedOnServerFault))]
        [FaultContract(typeof(DictationFileAlreadyExistsFault))]
        [FaultContract(typeof(MainDocumentNotFoundFault))]
        [FaultContract(typeof(FolderNotFoundFault))]
        [FaultContract(typeof(SubscriptionCanceledFault))]
        [FaultContract(typeof(SubscriptionSuspendedFault))]
        [FaultContract(typeof(AccountSuspendedTooManyDevicesFault))]
        [FaultContract(typeof(ServerOverloadedFault))]
        [FaultContract(typeof(UnexpectedFault))]
        void EndUploadDictation(Guid dictationId, Guid sourceFolderId, Guid targetFolderId, WebDriveFileClientStatusForUploadWithToken[] dictationFileStatus, WebDriveFileClientStatusForUploadWithToken[] filesToDelete);

        /// <summary>
        /// Returns the same DictationChangesResult type as GetDictationXmlChangesForFolder; this
        /// one sends one dictation's XML info and its other files, while that one sends many XML
        /// infos for the folder.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(FolderNotFoundFault))]
        [FaultContract(typeof(SubscriptionCanceledFault))]
        [FaultContract(typeof(SubscriptionSuspendedFault))]
        [FaultContract(typeof(AccountSuspendedTooManyDevicesFault))]
        [FaultContract(typeof(UnexpectedFault))]
        DictationChangesResult GetChangesForDictation(Guid folderId, WebDriveFileInfoWithDictationId clientXmlInfo, WebDriveFileInfoWithHash[] clientOtherFilesInfo);

        [OperationContract]
        [FaultContract(typeof(FolderNotFoundFault))]
        [FaultContract(typeof(SubscriptionCanceledFault))]
        [FaultContract(typeof(SubscriptionSuspendedFault))]
        [FaultContract(typeof(AccountSuspendedTooManyDevicesFault))]
        [FaultContract(typeof(UnexpectedFault))]
        DictationChangesResult GetDictationXmlChangesForFolder(Guid folderId, XmlFileInfoWithHash[] clientXmlInfos);

        /// <summary>
        /// The only operation that declares DictationFileNotFoundFault; neither blob-reference
        /// operation declares SubscriptionSuspendedFault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(DictationFileNotFoundFault))]
        [FaultContract(typeof(FolderNotFoundFault))]
        [FaultContract(typeof(SubscriptionCanceledFault))]
        [FaultContract(typeof(UnexpectedFault))]
        FileTransferToken GetBlobReferenceForDownload(Guid folderId, WebDriveFileInfoBase fileInfo);

        /// <summary>
        /// Takes a transfer id string rather than a file info and returns the same
        /// FileTransferToken type as the download call.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(FolderNotFoundFault))]
        [FaultContract(typeof(SubscriptionCanceledFault))]
        [FaultContract(typeof(UnexpectedFault))]
        FileTransferToken GetBlobReferenceForUpload(Guid folderId, string transferId);

        /// <summary>
        /// Takes the same parameter shape as GetChangesForDictation, but adds the changed-on-server
        /// and deleted-on-server faults.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(DictationChangedOnServerFault))]
        [FaultContract(typeof(DictationDeletedOnServerFault))]
        [FaultContract(typeof(FolderNotFoundFault))]
        [FaultContract(typeof(SubscriptionCanceledFault))]
        [FaultContract(typeof(SubscriptionSuspendedFault))]
        [FaultContract(typeof(UnexpectedFault))]
        void DeleteDictation(Guid folderId, WebDriveFileInfoWithDictationId clientXmlInfo, WebDriveFileInfoWithHash[] clientOtherFilesInfo);

        /// <summary>
        /// One of three operations that declare UserDoesNotExistOrPasswordIsInvalidFault; the other
        /// two are the associated-list calls of SELiveActivation.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(SubscriptionCanceledFault))]
        [FaultContract(typeof(SubscriptionSuspendedFault))]
        [FaultContract(typeof(AccountSuspendedTooManyDevicesFault))]
        [FaultContract(typeof(UserDoesNotExistOrPasswordIsInvalidFault))]
        [FaultContract(typeof(UnexpectedFault))]
        UserSettingsContext GetUserSettings(string userEmail, UserRole userRole);

        /// <summary>
        /// Takes no arguments and declares only the canceled-subscription fault besides
        /// UnexpectedFault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(SubscriptionCanceledFault))]
        [FaultContract(typeof(UnexpectedFault))]
        TranscriptionServiceAccountSettingsContext GetTranscriptionServiceAccountSettings();

        /// <summary>
        /// Sends an XML info for both source and target; DictationFileAlreadyExistsFault carries an
        /// IsServerSideCopy flag.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(DictationChangedOnServerFault))]
        [FaultContract(typeof(DictationDeletedOnServerFault))]
        [FaultContract(typeof(DictationFileAlreadyExistsFault))]
        [FaultContract(typeof(FolderNotFoundFault))]
        [FaultContract(typeof(SubscriptionCanceledFault))]
        [FaultContract(typeof(SubscriptionSuspendedFault))]
        [FaultContract(typeof(UnexpectedFault))]
        void CopyDictation(Guid sourceFolderId, WebDriveFileInfoWithDictationId clientSourceXmlInfo, Guid targetFolderId, WebDriveFileInfoWithDictationId clientTargetXmlInfo);

        /// <summary>
        /// Takes an array of dictation ids and returns a single context, declaring only
        /// UnexpectedFault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        DictationsContext GetDictationsInfo(Guid[] dictationIds);

        /// <summary>
        /// Maps a numeric subscription id to one folder Guid.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        Guid GetCommonArchiveFolderId(int subscriptionId);

        /// <summary>
        /// Like the other settings getters it takes no arguments, but it declares only
        /// UnexpectedFault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        NdevSrSettingsContext GetNdevSrSettings();
    }

    /// <summary>
    /// Activation of a subscription on this client, served beside <see cref="SELiveService"/>.
    /// </summary>
    [ServiceContract(Namespace = ServiceNamespaces.Contract, ConfigurationName = "WebDriveServer.SELiveActivation")]
    public interface SELiveActivation
    {
        /// <summary>
        /// The role is passed as an int here, not as the UserRole type GetUserSettings uses.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        PreActivationDetailsContext GetSubscriptionForActivationWithoutSubscriptionId(Guid activationId, int role);

        /// <summary>
        /// Returns the same PreActivationDetailsContext as the call above, with a subscription id
        /// added.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        PreActivationDetailsContext GetSubscriptionForActivation(int subscriptionId, Guid activationId, int role);

        /// <summary>
        /// Shares subscriptionId and activationId with GetSubscriptionForActivation and adds a
        /// password.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        PostActivationDetailsContext Activate(int subscriptionId, Guid activationId, string password);

        /// <summary>
        /// Sends the user name and password in the call and declares the invalid-credentials fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UserDoesNotExistOrPasswordIsInvalidFault))]
        [FaultContract(typeof(UnexpectedFault))]
        SubscriptionListContext GetAssociatedSubscriptionList(string userName, string password, int role);

        /// <summary>
        /// Takes the same credentials as GetAssociatedSubscriptionList but no role.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UserDoesNotExistOrPasswordIsInvalidFault))]
        [FaultContract(typeof(UnexpectedFault))]
        LoginUserListContext GetAssociatedLoginUserList(string userName, string password);
    }

    /// <summary>
    /// Account administration of the service; the client carries its proxy but calls none of it.
    /// </summary>
    [ServiceContract(Namespace = ServiceNamespaces.Contract, ConfigurationName = "WebDriveServer.SELiveAccountManagement")]
    public interface SELiveAccountManagement
    {
        /// <summary>
        /// No operation of this contract declares a FaultContract, so no server failure here
        /// reaches the client as a typed FaultException&lt;T&gt;.
        /// </summary>
        [OperationContract]
        void CreateAccount(int id, string name, int maxAdminLevel, int maxNumOfWinUsers, string adminEmail, string adminPasswordHash, string deputyEmail, SingleUserAccountInfoData singleUserAccountInfo);

        /// <summary>
        /// Takes a state value that CreateAccount does not, and has no single-user account info.
        /// </summary>
        [OperationContract]
        void UpdateAccount(int id, string name, int maxAdminLevel, int maxNumOfWinUsers, int state, string adminEmail, string adminPasswordHash, string deputyEmail);

        /// <summary>
        /// Looks up an account by the same int id used to create and update it.
        /// </summary>
        [OperationContract]
        AccountInfo GetAccountInfo(int id);

        /// <summary>
        /// Takes no filter and returns an array covering all transcription service accounts.
        /// </summary>
        [OperationContract]
        TranscriptionServiceAccountInfoForAll[] GetAllTranscriptionServiceAccountInfo();
    }

    /// <summary>
    /// The XML namespaces both sides of the service agree on.
    /// </summary>
    public static class ServiceNamespaces
    {
        /// <summary>Namespace of the service contracts (operations and their actions).</summary>
        public const string Contract = "http://tempuri.org/";

        /// <summary>Namespace of the regional service's data contracts.</summary>
        public const string Service = "http://schemas.datacontract.org/2004/07/SpExec.WebDrive.WebRole.Service";

        /// <summary>Namespace of the broker's data contracts.</summary>
        public const string Broker = "http://schemas.datacontract.org/2004/07/SELive.SELiveBroker.Service";
    }
}
