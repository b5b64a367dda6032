// Stands in for the cloud drive's regional service (SELiveService): folders and dictation files
// with hashes, and the change, upload, download, delete and copy rules the client relies on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using SpExec.WebDrive.Client.Controllers;
using SpExec.WebDrive.Client.WebDriveServer;

namespace SELiveServer
{
    /// <summary>
    /// The regional service. Over WCF the caller is read from the credential headers the client's
    /// message inspector writes; in-process it is the account given to the constructor.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, IncludeExceptionDetailInFaults = true)]
    public class SELiveServiceStandIn : SELiveService
    {
        private readonly ServerState _state;
        private readonly BlobStore _blobs;
        private readonly UserAccount _caller;

        public SELiveServiceStandIn(ServerState state, BlobStore blobs, UserAccount caller = null)
        {
            _state = state;
            _blobs = blobs;
            _caller = caller;
        }

        public BeginUploadResult[] BeginUploadDictation(Guid dictationId, Guid sourceFolderId, WebDriveFileClientStatusForUpload[] dictationFileStatus)
        {
            lock (_state.SyncRoot)
            {
                Subscription subscription = Authenticate();
                CheckFolder(subscription, sourceFolderId);
                CheckOriginals(dictationId, sourceFolderId, dictationFileStatus);
                return dictationFileStatus
                    .Where(s => s.CurrentFile != null && (s.OriginalFile == null || !SameHash(s.OriginalFile.Hash, s.CurrentFile.Hash)))
                    .Select(s => new BeginUploadResult { Name = s.CurrentFile.Name, Hierarchy = s.CurrentFile.Hierarchy, UploadToken = _blobs.UploadToken(_blobs.NewBlobPath(subscription.Id)) })
                    .ToArray();
            }
        }

        public void EndUploadDictation(Guid dictationId, Guid sourceFolderId, Guid targetFolderId, WebDriveFileClientStatusForUploadWithToken[] dictationFileStatus, WebDriveFileClientStatusForUploadWithToken[] filesToDelete)
        {
            lock (_state.SyncRoot)
            {
                Subscription subscription = Authenticate();
                if (_state.OverloadedEndUploads > 0)
                {
                    _state.OverloadedEndUploads--;
                    throw new FaultException<ServerOverloadedFault>(new ServerOverloadedFault(), "The server is overloaded.");
                }
                CheckFolder(subscription, sourceFolderId);
                CheckFolder(subscription, targetFolderId);
                CheckOriginals(dictationId, sourceFolderId, dictationFileStatus);

                filesToDelete = filesToDelete ?? new WebDriveFileClientStatusForUploadWithToken[0];
                var newFiles = new List<StoredFile>();
                foreach (var status in dictationFileStatus)
                {
                    if (status.CurrentFile == null || filesToDelete.Any(d => d.OriginalFile != null && Same(d.OriginalFile, status.OriginalFile)))
                    {
                        continue;
                    }
                    string blobPath;
                    if (status.UploadToken != null)
                    {
                        blobPath = status.UploadToken.TransferId;
                        if (!_blobs.Exists(blobPath))
                        {
                            throw Unexpected("The content of " + status.CurrentFile.Name + " was not uploaded.");
                        }
                    }
                    else
                    {
                        StoredFile stored = _state.FindFile(sourceFolderId, status.OriginalFile ?? status.CurrentFile);
                        if (stored == null)
                        {
                            throw Unexpected("The content of " + status.CurrentFile.Name + " is missing.");
                        }
                        blobPath = stored.BlobPath;
                    }
                    newFiles.Add(new StoredFile { FolderId = targetFolderId, DictationId = dictationId, Hierarchy = status.CurrentFile.Hierarchy ?? "", Name = status.CurrentFile.Name, Hash = status.CurrentFile.Hash, BlobPath = blobPath });
                }

                if (newFiles.Any(n => _state.FilesOf(targetFolderId).Any(f => f.DictationId != dictationId && f.Matches(new WebDriveFileInfoBase { Name = n.Name, Hierarchy = n.Hierarchy }))))
                {
                    throw new FaultException<DictationFileAlreadyExistsFault>(new DictationFileAlreadyExistsFault { IsServerSideCopy = false }, "A dictation file of that name already exists.");
                }

                // Files the client names are replaced or removed; the others stay with the dictation
                // and move with it to the target folder.
                var named = dictationFileStatus.SelectMany(s => new[] { s.OriginalFile, s.CurrentFile }).Where(f => f != null).ToArray();
                _state.Files.RemoveAll(f => f.DictationId == dictationId && (f.FolderId == sourceFolderId || f.FolderId == targetFolderId) && named.Any(n => f.Matches(n)));
                foreach (StoredFile kept in _state.FilesOf(sourceFolderId).Where(f => f.DictationId == dictationId).ToArray())
                {
                    kept.FolderId = targetFolderId;
                }
                _state.Files.AddRange(newFiles);
            }
        }

        public DictationChangesResult GetChangesForDictation(Guid folderId, WebDriveFileInfoWithDictationId clientXmlInfo, WebDriveFileInfoWithHash[] clientOtherFilesInfo)
        {
            lock (_state.SyncRoot)
            {
                CheckFolder(Authenticate(), folderId);
                var clientFiles = new WebDriveFileInfoWithHash[] { clientXmlInfo }.Concat(clientOtherFilesInfo ?? new WebDriveFileInfoWithHash[0]).ToArray();
                StoredFile serverXml = _state.FindFile(folderId, clientXmlInfo);
                if (serverXml == null)
                {
                    return new DictationChangesResult { FilesToDownload = new WebDriveFileInfoWithDictationId[0], FilesToDelete = clientFiles };
                }
                var serverFiles = _state.FilesOf(folderId).Where(f => f.DictationId == serverXml.DictationId).ToArray();
                return new DictationChangesResult
                {
                    FilesToDownload = serverFiles.Where(f => !clientFiles.Any(c => f.Matches(c) && SameHash(f.Hash, c.Hash))).Select(ToInfo).ToArray(),
                    FilesToDelete = clientFiles.Where(c => !serverFiles.Any(f => f.Matches(c))).ToArray(),
                };
            }
        }

        public DictationChangesResult GetDictationXmlChangesForFolder(Guid folderId, XmlFileInfoWithHash[] clientXmlInfos)
        {
            lock (_state.SyncRoot)
            {
                CheckFolder(Authenticate(), folderId);
                clientXmlInfos = clientXmlInfos ?? new XmlFileInfoWithHash[0];
                var serverXmls = _state.FilesOf(folderId).Where(f => f.IsXml).ToArray();
                return new DictationChangesResult
                {
                    FilesToDownload = serverXmls.Where(f => !clientXmlInfos.Any(c => f.Matches(c) && SameHash(f.Hash, c.Hash))).Select(ToInfo).ToArray(),
                    FilesToDelete = clientXmlInfos.Where(c => !serverXmls.Any(f => f.Matches(c)))
                        .Select(c => new WebDriveFileInfoWithHash { Name = c.Name, Hierarchy = c.Hierarchy, Hash = c.Hash }).ToArray(),
                };
            }
        }

        public FileTransferToken GetBlobReferenceForDownload(Guid folderId, WebDriveFileInfoBase fileInfo)
        {
            lock (_state.SyncRoot)
            {
                CheckFolder(Authenticate(), folderId);
                StoredFile stored = _state.FindFile(folderId, fileInfo);
                if (stored == null)
                {
                    throw new FaultException<DictationFileNotFoundFault>(new DictationFileNotFoundFault(), "The file is not on the server.");
                }
                return _blobs.DownloadToken(stored.BlobPath);
            }
        }

        public FileTransferToken GetBlobReferenceForUpload(Guid folderId, string transferId)
        {
            lock (_state.SyncRoot)
            {
                CheckFolder(Authenticate(), folderId);
                return _blobs.UploadToken(transferId);
            }
        }

        public void DeleteDictation(Guid folderId, WebDriveFileInfoWithDictationId clientXmlInfo, WebDriveFileInfoWithHash[] clientOtherFilesInfo)
        {
            lock (_state.SyncRoot)
            {
                CheckFolder(Authenticate(), folderId);
                StoredFile serverXml = _state.FindFile(folderId, clientXmlInfo);
                if (serverXml == null)
                {
                    throw new FaultException<DictationDeletedOnServerFault>(new DictationDeletedOnServerFault { DictationId = clientXmlInfo.DictationId }, "The dictation was deleted on the server.");
                }
                var originals = new WebDriveFileInfoWithHash[] { clientXmlInfo }.Concat(clientOtherFilesInfo ?? new WebDriveFileInfoWithHash[0])
                    .Select(f => new WebDriveFileClientStatusForUpload { OriginalFile = f, CurrentFile = f }).ToArray();
                CheckOriginals(serverXml.DictationId, folderId, originals);
                _state.Files.RemoveAll(f => f.FolderId == folderId && f.DictationId == serverXml.DictationId);
            }
        }

        public UserSettingsContext GetUserSettings(string userEmail, UserRole userRole)
        {
            lock (_state.SyncRoot)
            {
                Subscription subscription = Authenticate();
                return new UserSettingsContext
                {
                    FolderConfiguration = new FolderConfiguration
                    {
                        Folders = _state.Folders.Where(f => f.SubscriptionId == subscription.Id).Select(f => new WebDriveFolder
                        {
                            FolderId = f.Id,
                            FolderType = f.FolderType,
                            FolderTypeByOther = f.FolderType,
                            IsOwnedByMe = string.Equals(f.OwnerEmail, userEmail, StringComparison.OrdinalIgnoreCase),
                            OtherOwnerName = string.Equals(f.OwnerEmail, userEmail, StringComparison.OrdinalIgnoreCase) ? null : f.OwnerEmail,
                        }).ToArray(),
                    },
                };
            }
        }

        public TranscriptionServiceAccountSettingsContext GetTranscriptionServiceAccountSettings()
        {
            lock (_state.SyncRoot)
            {
                Subscription subscription = Authenticate();
                return new TranscriptionServiceAccountSettingsContext { IsTranscriptionServiceEnabled = subscription.IsTranscriptionServiceEnabled };
            }
        }

        public void CopyDictation(Guid sourceFolderId, WebDriveFileInfoWithDictationId clientSourceXmlInfo, Guid targetFolderId, WebDriveFileInfoWithDictationId clientTargetXmlInfo)
        {
            lock (_state.SyncRoot)
            {
                Subscription subscription = Authenticate();
                CheckFolder(subscription, sourceFolderId);
                CheckFolder(subscription, targetFolderId);
                StoredFile sourceXml = _state.FindFile(sourceFolderId, clientSourceXmlInfo);
                if (sourceXml == null)
                {
                    throw new FaultException<DictationDeletedOnServerFault>(new DictationDeletedOnServerFault { DictationId = clientSourceXmlInfo.DictationId }, "The dictation was deleted on the server.");
                }
                CheckOriginals(sourceXml.DictationId, sourceFolderId, new[] { new WebDriveFileClientStatusForUpload { OriginalFile = clientSourceXmlInfo } });
                if (_state.FindFile(targetFolderId, clientTargetXmlInfo) != null)
                {
                    throw new FaultException<DictationFileAlreadyExistsFault>(new DictationFileAlreadyExistsFault { IsServerSideCopy = true }, "A dictation file of that name already exists.");
                }

                // The audio file is named after the XML file without ".xml"; it follows a new name.
                string sourceAudio = sourceXml.Name.Substring(0, sourceXml.Name.Length - 4);
                string targetAudio = clientTargetXmlInfo.Name.Substring(0, clientTargetXmlInfo.Name.Length - 4);
                foreach (StoredFile file in _state.FilesOf(sourceFolderId).Where(f => f.DictationId == sourceXml.DictationId).ToArray())
                {
                    _state.Files.Add(new StoredFile
                    {
                        FolderId = targetFolderId,
                        DictationId = clientTargetXmlInfo.DictationId,
                        Hierarchy = clientTargetXmlInfo.Hierarchy ?? "",
                        Name = file.IsXml ? clientTargetXmlInfo.Name : string.Equals(file.Name, sourceAudio, StringComparison.OrdinalIgnoreCase) ? targetAudio : file.Name,
                        Hash = file.IsXml && clientTargetXmlInfo.Hash != null ? clientTargetXmlInfo.Hash : file.Hash,
                        BlobPath = file.BlobPath,
                    });
                }
            }
        }

        public DictationsContext GetDictationsInfo(Guid[] dictationIds)
        {
            lock (_state.SyncRoot)
            {
                Authenticate();
                return new DictationsContext { Dictations = _state.Files.Where(f => f.IsXml && dictationIds.Contains(f.DictationId)).Select(ToInfo).ToArray() };
            }
        }

        public Guid GetCommonArchiveFolderId(int subscriptionId)
        {
            lock (_state.SyncRoot)
            {
                Authenticate();
                Folder archive = _state.Folders.FirstOrDefault(f => f.SubscriptionId == subscriptionId && f.FolderType == FolderTypes.Archive);
                return archive != null ? archive.Id : Guid.Empty;
            }
        }

        public NdevSrSettingsContext GetNdevSrSettings()
        {
            lock (_state.SyncRoot)
            {
                Authenticate();
                return new NdevSrSettingsContext { IsNdevSrEnabled = false, SupportedNdevLanguageCodes = "en-US;de-DE", PreferredNdevLanguageCodes = "en-US" };
            }
        }

        /// <summary>
        /// The caller's subscription; faults when the credentials are wrong or the subscription is
        /// canceled or suspended.
        /// </summary>
        private Subscription Authenticate()
        {
            UserAccount caller = _caller ?? ReadCallerFromHeaders();
            Subscription subscription = caller != null ? _state.FindSubscription(caller.SubscriptionId) : null;
            if (subscription == null || !subscription.Users.Any(u => string.Equals(u.Email, caller.UserName, StringComparison.OrdinalIgnoreCase) && u.Password == ReadPassword(caller.EncryptedPassword)))
            {
                throw new FaultException<UserDoesNotExistOrPasswordIsInvalidFault>(new UserDoesNotExistOrPasswordIsInvalidFault(), "The user does not exist or the password is invalid.");
            }
            if (subscription.IsCanceled)
            {
                throw new FaultException<SubscriptionCanceledFault>(new SubscriptionCanceledFault { AccountID = subscription.Id }, "The subscription was canceled.");
            }
            if (subscription.IsSuspended)
            {
                throw new FaultException<SubscriptionSuspendedFault>(new SubscriptionSuspendedFault(), "The subscription is suspended.");
            }
            return subscription;
        }

        /// <summary>
        /// The password the client sent encrypted for its user (Encryption); this stand-in runs as
        /// that user on the same machine, so it reads it. Null when it can't be read.
        /// </summary>
        private static string ReadPassword(string encryptedPassword)
        {
            try
            {
                return Zentevik.GALNENIA.SpeechExec.Common.Utility.Encryption.I.DecryptString(encryptedPassword);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static UserAccount ReadCallerFromHeaders()
        {
            OperationContext context = OperationContext.Current;
            if (context == null)
            {
                return null;
            }
            MessageHeaders headers = context.IncomingMessageHeaders;
            if (headers.FindHeader(UserAccount.SubscriptionIdHeader, UserAccount.HeaderNamespace) < 0)
            {
                return null;
            }
            return new UserAccount(
                headers.GetHeader<int>(UserAccount.SubscriptionIdHeader, UserAccount.HeaderNamespace),
                headers.GetHeader<string>(UserAccount.UserNameHeader, UserAccount.HeaderNamespace),
                headers.GetHeader<string>(UserAccount.PasswordHeader, UserAccount.HeaderNamespace),
                (UserRole)headers.GetHeader<int>(UserAccount.UserRoleHeader, UserAccount.HeaderNamespace));
        }

        private Folder CheckFolder(Subscription subscription, Guid folderId)
        {
            Folder folder = _state.Folders.FirstOrDefault(f => f.Id == folderId && f.SubscriptionId == subscription.Id);
            if (folder == null)
            {
                throw new FaultException<FolderNotFoundFault>(new FolderNotFoundFault(), "The folder was not found.");
            }
            return folder;
        }

        /// <summary>
        /// The files the client last got from the server must still be there unchanged: a missing
        /// dictation faults as deleted, a changed or missing file as changed on the server.
        /// </summary>
        private void CheckOriginals(Guid dictationId, Guid folderId, IEnumerable<WebDriveFileClientStatusForUpload> statuses)
        {
            var originals = statuses.Where(s => s.OriginalFile != null).Select(s => s.OriginalFile).ToArray();
            if (originals.Length == 0)
            {
                return;
            }
            var changed = new List<WebDriveFileInfoWithHash>();
            var deleted = new List<WebDriveFileInfoWithHash>();
            foreach (var original in originals)
            {
                StoredFile stored = _state.FindFile(folderId, original);
                if (stored == null)
                {
                    deleted.Add(original);
                }
                else if (!SameHash(stored.Hash, original.Hash))
                {
                    changed.Add(new WebDriveFileInfoWithHash { Name = stored.Name, Hierarchy = stored.Hierarchy, Hash = stored.Hash });
                }
            }
            if (deleted.Count == originals.Length && !_state.FilesOf(folderId).Any(f => f.DictationId == dictationId))
            {
                throw new FaultException<DictationDeletedOnServerFault>(new DictationDeletedOnServerFault { DictationId = dictationId }, "The dictation was deleted on the server.");
            }
            if (changed.Count > 0 || deleted.Count > 0)
            {
                throw new FaultException<DictationChangedOnServerFault>(new DictationChangedOnServerFault
                {
                    FilesChangedOnServer = changed.ToArray(),
                    FilesDeletedOnServer = deleted.ToArray(),
                    DictationId = dictationId,
                    FolderId = folderId,
                }, "The dictation was changed on the server.");
            }
        }

        private static FaultException<UnexpectedFault> Unexpected(string reason)
        {
            return new FaultException<UnexpectedFault>(new UnexpectedFault { HelpReference = HelpReference.ContactSupport, ActionsToProvide = ActionsToProvide.Retry }, reason);
        }

        /// <summary>Only the XML file carries the dictation id; the client gives the other files ids of their own.</summary>
        private static WebDriveFileInfoWithDictationId ToInfo(StoredFile file)
        {
            var info = file.ToInfo();
            if (!file.IsXml)
            {
                info.DictationId = Guid.Empty;
            }
            return info;
        }

        private static bool Same(WebDriveFileInfoBase a, WebDriveFileInfoBase b)
        {
            return a != null && b != null && string.Equals(a.Name, b.Name, StringComparison.OrdinalIgnoreCase)
                && string.Equals(a.Hierarchy ?? "", b.Hierarchy ?? "", StringComparison.OrdinalIgnoreCase);
        }

        private static bool SameHash(byte[] a, byte[] b)
        {
            return a != null && b != null && a.SequenceEqual(b);
        }
    }

    /// <summary>The folder types the stand-in seeds.</summary>
    public static class FolderTypes
    {
        public const int Suspended = 1;
        public const int Finished = 2;
        public const int Pending = 3;
        public const int General = 4;
        public const int Archive = 5;
    }
}
