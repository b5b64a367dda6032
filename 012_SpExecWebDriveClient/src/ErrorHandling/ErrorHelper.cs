namespace SpExec.WebDrive.Client.ErrorHandling
{
    using Zentevik.GALNENIA.SpeechExec;
    using Zentevik.GALNENIA.SpeechExec.Common.Constants;
    using Zentevik.GALNENIA.SpeechExec.Common.Utility;
    using Zentevik.GALNENIA.SpeechExec.Core;
    using System;
    using System.IO;
    using System.Linq;
    using System.ServiceModel;
    using SpExec.WebDrive.Client;
    using SpExec.WebDrive.Client.Controllers;
    using SpExec.WebDrive.Client.Exceptions;
    using SpExec.WebDrive.Client.Helpers;
    using SpExec.WebDrive.Client.Interfaces;
    using SpExec.WebDrive.Client.Properties;
    using SpExec.WebDrive.Client.WebDriveServer;
    using SpExec.WebDrive.LocalCache.Interfaces;
    using SpExec.WebDrive.LocalCache.Model;
    using SpExec.WebDrive.LocalCache.Repositories;

    /// <summary>
    /// Turns a failed client-to-server sync of one dictation into local cache and view actions,
    /// chosen by the type of the WCF fault wrapped inside a SynchronizeFromClientException. Each
    /// handler receives every cache item of that dictation, and exactly one of those items is
    /// expected to be the .xml main file.
    /// </summary>
    public class ErrorHelper
    {
        /// <summary>
        /// Handles the fault without asking the user and then rethrows. The only normal return is
        /// the already-exists case that is not a server-side copy. Any other exception type, or a
        /// wrapper with no inner fault, is rethrown untouched.
        /// </summary>
        public virtual void TakeServerVersion(Exception ex, IWebDriveViewBase commonWebDriveView)
        {
            Trace.LogEnter("ErrorHelper", "TakeServerVersion");
            if (ex is SynchronizeFromClientException && ex.InnerException != null)
            {
                CacheItemChangeInfo[] dictionCacheItemChanges = ((SynchronizeFromClientException)ex).DictationCacheItemChanges;

                CacheItemInfoWithHash[] dictationCacheItemsForChangedDictation = 
                    dictionCacheItemChanges.Select(dictCacheItem => dictCacheItem.CacheItemInfoWithHash).ToArray<CacheItemInfoWithHash>(); 

                // Changed and deleted on server share one path. The server state is collected from
                // the fault and applied locally, which overwrites the local edits.
                if (ex.InnerException is FaultException<DictationChangedOnServerFault> ||
                    ex.InnerException is FaultException<DictationDeletedOnServerFault>)
                {
                    this.CollectDictationConflictResolveInfoAndTakeServerVersion(ex, dictationCacheItemsForChangedDictation, commonWebDriveView);
                }
                else if (ex.InnerException is FaultException<DictationFileAlreadyExistsFault>)
                {
                    FaultException<DictationFileAlreadyExistsFault> fulFaultException = (FaultException<DictationFileAlreadyExistsFault>)ex.InnerException;
                    
                    // If the server made the copy itself, only the pending local operation is
                    // undone. Otherwise the user is asked, and the exception is not rethrown.
                    if (fulFaultException.Detail.IsServerSideCopy)
                    {
                        ObjectFactory.GetInstance<LocalCacheHelper>().UndoPendingCacheOperationOfDictation(dictationCacheItemsForChangedDictation);                        
                    }
                    else
                    {
                        this.HandleAlreadyExistingDictationError(dictationCacheItemsForChangedDictation, commonWebDriveView, false);
                          return;
                    }
                }
                else if (ex.InnerException is FaultException<SubscriptionSuspendedFault> ||
                         ex.InnerException is FaultException<AccountSuspendedTooManyDevicesFault>)
                {
                    // Pending local operations are finalised first, so the following full download
                    // of Xml, Audio and Document replaces the local files with the server copy.
                    ObjectFactory.GetInstance<LocalCacheHelper>().FinalizeCachedOperations(dictationCacheItemsForChangedDictation);
                    ObjectFactory.GetInstance<SynchronizationHelper>().SynchronizeDictationFromServer(dictationCacheItemsForChangedDictation, commonWebDriveView, GetWebDriveFileTypes.Xml | GetWebDriveFileTypes.Audio | GetWebDriveFileTypes.Document);                    
                }
                else if (ex.InnerException is FaultException<FolderNotFoundFault> ||
                         ex.InnerException is FaultException<DictationFileNotFoundFault>)
                {
                    ObjectFactory.GetInstance<LocalCacheHelper>().FinalizeCachedOperations(dictationCacheItemsForChangedDictation);
                }
                else if (ex.InnerException is FaultException<MainDocumentNotFoundFault>)
                {
                    this.HandleMainDocumentNotFoundFault(ex, dictationCacheItemsForChangedDictation, commonWebDriveView);
                }
            }
            // Reached for every fault type not matched above, and also after each handled one, so
            // the caller always sees the exception.
            throw ex;
        }

        /// <summary>
        /// Same dispatch as TakeServerVersion, but the user can choose an outcome. Returns only
        /// when the already-exists branch returns; all other paths rethrow. Branches that set
        /// IsSilent have already informed the user, and the flag lets the caller skip another
        /// message.
        /// </summary>
        public virtual bool HandleUploadDictationError(Exception ex, IWebDriveViewBase commonWebDriveView, bool canExportLocally, bool canAbortAlreadyExistsConflict = false)
        {
            Trace.LogEnter("ErrorHelper", "HandleUploadDictationError");
            if (ex is SynchronizeFromClientException && ex.InnerException != null)
            {
                try
                {
                    CacheItemChangeInfo[] dictionCacheItemChanges = ((SynchronizeFromClientException)ex).DictationCacheItemChanges;

                    CacheItemInfoWithHash[] dictationCacheItemsForChangedDictation =
                        dictionCacheItemChanges.Select(dictCacheItem => dictCacheItem.CacheItemInfoWithHash).ToArray<CacheItemInfoWithHash>(); ;  

                    if (ex.InnerException is FaultException<DictationChangedOnServerFault> ||
                        ex.InnerException is FaultException<DictationDeletedOnServerFault>)
                    {
                        Guid webFolderId = Guid.Empty;
                        WebDriveFileInfoWithDictationId[] filesToDownload = null;
                        WebDriveFileInfoWithHash[] filesToDelete = null;
                        // The inner fault is passed here, not the wrapper.
                        // CheckForCorruptedDictation may throw, and then no resolver is built and
                        // nothing is shown to the user.
                        this.CollectDictationConflictResolveInfo(ex.InnerException, dictationCacheItemsForChangedDictation, out webFolderId, out filesToDownload, out filesToDelete);
                        this.CheckForCorruptedDictation(dictationCacheItemsForChangedDictation, filesToDownload, filesToDelete, commonWebDriveView);

                        DictationConflictResolver dictionConflictResolver =
                            ObjectFactory.GetInstance<DictationConflictResolver>(false, dictationCacheItemsForChangedDictation,
                            webFolderId, filesToDownload, filesToDelete, commonWebDriveView);

                        string dictationFilePath = this.GetDictationFilePathFromCacheItems(dictationCacheItemsForChangedDictation, commonWebDriveView);
                        DictationConflictResolveType resolveType = commonWebDriveView.EventManager.FireDictationChangedErrorOccuredEvent(dictationFilePath, canExportLocally);

                        switch (resolveType)
                        {
                            case DictationConflictResolveType.SaveAsNewDictation:
                                dictionConflictResolver.SaveAsNewDictation(commonWebDriveView.DictationFileSpec, false);
                                break;

                            // Exporting locally takes the same path as taking the server version.
                            // Any other value from the event throws.
                            case DictationConflictResolveType.TakeServerVersion:
                            case DictationConflictResolveType.ExportDictationLocally:
                                dictionConflictResolver.TakeServerVersion();
                                break;

                            default: throw new Exception("Unknown DictationConflictResolveType");
                        }

                        ((SynchronizeFromClientException)ex).IsSilent = true;
                    }
                    else if (ex.InnerException is FaultException<DictationFileAlreadyExistsFault>)
                    {
                        FaultException<DictationFileAlreadyExistsFault> fulFaultException = (FaultException<DictationFileAlreadyExistsFault>)ex.InnerException;
                        if (fulFaultException.Detail.IsServerSideCopy)
                        {
                            ObjectFactory.GetInstance<LocalCacheHelper>().UndoPendingCacheOperationOfDictation(dictationCacheItemsForChangedDictation);
                        }
                        else
                        {
                            return this.HandleAlreadyExistingDictationError(dictationCacheItemsForChangedDictation, commonWebDriveView, canAbortAlreadyExistsConflict);
                        }
                    }
                    else if (ex.InnerException is FaultException<SubscriptionSuspendedFault> ||
                        ex.InnerException is FaultException<AccountSuspendedTooManyDevicesFault>)
                    {
                        string dictationFilePath = this.GetDictationFilePathFromCacheItems(dictationCacheItemsForChangedDictation, commonWebDriveView);
                        // A false result means the dictation is brought back to the server state.
                        // A true result switches WebDrive off and leaves the local cache
                        // untouched.
                        bool fireResult = commonWebDriveView.EventManager.FireSubscriptionSuspendedErrorOccuredEvent(dictationFilePath);

                        if (!fireResult)
                        {
                            ObjectFactory.GetInstance<LocalCacheHelper>().FinalizeCachedOperations(dictationCacheItemsForChangedDictation);
                            ObjectFactory.GetInstance<SynchronizationHelper>().SynchronizeDictationFromServer(dictationCacheItemsForChangedDictation, commonWebDriveView, GetWebDriveFileTypes.Xml | GetWebDriveFileTypes.Audio | GetWebDriveFileTypes.Document);
                        }
                        else
                        {
                            commonWebDriveView.SwitchOffWebDrive();
                        }

                        //To prevent repetitive error messages to user because StartUploadQueue call is repetitive at the end of SynchronizeDictationFilesToServerCaller
                        ((SynchronizeFromClientException)ex).IsSilent = true;
                    }
                    else if (ex.InnerException is FaultException<SubscriptionCanceledFault>)
                    {
                        // Runs before the cancel event is raised, so the user is notified after
                        // settings are reset and the queue is restarted.
                        commonWebDriveView.DeleteNonProxySettingsAndRestartUploadQueue();

                        string dictationFilePath = this.GetDictationFilePathFromCacheItems(dictationCacheItemsForChangedDictation, commonWebDriveView);
                        commonWebDriveView.EventManager.FireSubscriptionCanceledErrorOccuredEvent(dictationFilePath, ((FaultException<SubscriptionCanceledFault>)ex.InnerException).Detail.AccountID);

                        ObjectFactory.GetInstance<LocalCacheHelper>().FinalizeCachedOperations(dictationCacheItemsForChangedDictation);
                        //To prevent repetitive error messages to user because StartUploadQueue call is repetitive at the end of SynchronizeDictationFilesToServerCaller
                        ((SynchronizeFromClientException)ex).IsSilent = true;
                    }
                    else if (ex.InnerException is FaultException<FolderNotFoundFault> ||
                             ex.InnerException is FaultException<DictationFileNotFoundFault>)
                    {
                        ObjectFactory.GetInstance<LocalCacheHelper>().FinalizeCachedOperations(dictationCacheItemsForChangedDictation);

                        // Without local export, the exception stays non-silent and is shown to the
                        // user after the rethrow.
                        if (canExportLocally)
                        {
                            commonWebDriveView.ExportDictationLocally();
                            //To prevent repetitive error messages to user because StartUploadQueue call is repetitive at the end of SynchronizeDictationFilesToServerCaller
                            ((SynchronizeFromClientException)ex).IsSilent = true;
                        }
                    }
                    else if (ex.InnerException is FaultException<MainDocumentNotFoundFault>)
                    {
                        this.HandleMainDocumentNotFoundFault(ex, dictationCacheItemsForChangedDictation, commonWebDriveView);
                    }
                    else if (ex.InnerException is FaultException<UnexpectedFault>)
                    {
                        // The user is told about the unexpected fault first. Afterwards the server
                        // version is taken with no download or delete lists, because
                        // CollectDictationConflictResolveInfo fills neither list for this fault
                        // type.
                        GenericFaultDetail fault = this.CollectGenericFaultDetail(ex.InnerException);
                        fault.DictationFilePath = this.GetDictationFilePathFromCacheItems(dictationCacheItemsForChangedDictation, commonWebDriveView);
                        commonWebDriveView.EventManager.FireGenericErrorOccuredEvent(fault);

                        this.CollectDictationConflictResolveInfoAndTakeServerVersion(ex, dictationCacheItemsForChangedDictation, commonWebDriveView);

                        ((SynchronizeFromClientException)ex).IsSilent = true;
                    }
                }
                catch (EndpointNotFoundException)
                {
                    throw new EndpointNotFoundException("Lost connection during refreshing the dictation file from SpeechDrive.", ex.InnerException);
                }
                catch (TimeoutException)
                {
                    throw new TimeoutException("Lost connection during refreshing the dictation file from SpeechDrive.", ex.InnerException);
                }
            }

            throw ex;
        }

        /// <summary>
        /// Returns local dictation file path which is corresponding to specified dictation cache items.
        /// </summary>
        /// <param name="dictationCacheItems">Dictation cache items</param>
        /// <param name="commonWebDriveView">WebDrive view (Outlook or Word) instance</param>
        /// <returns>Dictation file path</returns>
        public virtual string GetDictationFilePathFromCacheItems(CacheItemInfo[] dictationCacheItems, IWebDriveViewBase commonWebDriveView)
        {
            Trace.LogEnter("ErrorHelper", "GetDictationFilePathFromCacheItems");
            Guid webfolderId = ObjectFactory.GetInstance<LocalCacheHelper>().GetWebfolderIdForDictation(dictationCacheItems);
            string webfolderLocalPath = ObjectFactory.GetInstance<WebDriveUtility>().GetLocalPathForWebfolderId(commonWebDriveView.SubscriptionId, webfolderId);

            // The .xml item is matched case-insensitively. SingleOrDefault throws if there are two
            // such items, and the next line fails if there is none.
            CacheItemInfo dictationCacheItem = dictationCacheItems.SingleOrDefault(item => string.Compare(Path.GetExtension(item.FileName), ".xml", true) == 0);
            // The path without extension is tried first. For example, Hierarchy "A" and FileName
            // "rec1.xml" give "…\A\rec1". If that file does not exist, the result is
            // "…\A\rec1.xml".
            string dictationFilePath = Path.Combine(webfolderLocalPath, dictationCacheItem.Hierarchy, Path.GetFileNameWithoutExtension(dictationCacheItem.FileName));

            if (!ObjectFactory.GetInstance<IOOperation>().FileExists(dictationFilePath))
            {
                dictationFilePath = Path.Combine(webfolderLocalPath, dictationCacheItem.Hierarchy, dictationCacheItem.FileName);
            }

            return dictationFilePath;
        }

        /// <summary>
        /// Handles a error is happened while uploading a new dictation.
        /// </summary>
        /// <param name="dictationCacheItems">Dictation cache items</param>
        /// <param name="commonWebDriveView">WebDrive view (Outlook or Word) instance</param>
        public virtual bool HandleAlreadyExistingDictationError(CacheItemInfo[] dictationCacheItems, IWebDriveViewBase commonWebDriveView, bool canAbort)
        {
            Trace.LogEnter("ErrorHelper", "HandleAlreadyExistingDictationError");
            string dictationFilePath = this.GetDictationFilePathFromCacheItems(dictationCacheItems, commonWebDriveView);
            // The event returns true to go ahead, so false means abort. The caller then gets false
            // and does not upload.
            bool abort = !commonWebDriveView.EventManager.FirePreviewDictationAlreadyExistsErrorOccuredEvent(dictationFilePath, canAbort);
            if(abort)
            {
                return false; //Do not Upload the Dictation
            }

            Guid webfolderId = ObjectFactory.GetInstance<LocalCacheHelper>().GetWebfolderIdForDictation(dictationCacheItems);
            // No server files to download or delete are passed, because the local dictation is
            // kept and stored under a new identity.
            ObjectFactory.GetInstance<DictationConflictResolver>(false, dictationCacheItems, webfolderId, null, null, commonWebDriveView).SaveAsNewDictation(commonWebDriveView.DictationFileSpec, true);
            return true; //Upload the Dictation
        }

        /// <summary>
        /// Deletes dictation files.
        /// </summary>
        /// <param name="dictationCacheItems">Dictation cache items to delete</param>
        /// <param name="commonWebDriveView">WebDrive view (Outlook or Word) instance</param>
        public virtual void DeleteDictationFiles(CacheItemInfoWithHash[] dictationCacheItems, IWebDriveViewBase commonWebDriveView)
        {
            // Every given cache item becomes a delete entry, keeping its hash.
            WebDriveFileInfoWithHash[] filesToDelete = dictationCacheItems.Select(dictCacheItem => new WebDriveFileInfoWithHash
            {
                Name = dictCacheItem.FileName,
                Hierarchy = dictCacheItem.Hierarchy,
                Hash = dictCacheItem.Hash
            }).ToArray();

            Guid webFolderId = ObjectFactory.GetInstance<LocalCacheHelper>().GetWebfolderIdForDictation(dictationCacheItems);
            // Passing null for downloads means this sync only removes the listed files.
            ObjectFactory.GetInstance<SynchronizationHelper>().SynchronizeDictationFilesFromServer(null, filesToDelete, webFolderId, commonWebDriveView, GetWebDriveFileTypes.Xml | GetWebDriveFileTypes.Audio | GetWebDriveFileTypes.Document);
        }

        /// <summary>
        /// Collects dictation conflict resolve info from fault exception
        /// </summary>        
        /// <param name="ex">Exception</param>
        /// <param name="dictationCacheItems">Dictation cache items</param>
        /// <param name="webFolderId">(out parameter) Webfolder Id</param>
        /// <param name="filesToDownload">(out parameter) Files to download</param>
        /// <param name="filesToDelete">(out parameter) Files to delete</param>
        public virtual void CollectDictationConflictResolveInfo(
            Exception ex,
            CacheItemInfoWithHash[] dictationCacheItems,
            out Guid webFolderId,
            out WebDriveFileInfoWithDictationId[] filesToDownload,
            out WebDriveFileInfoWithHash[] filesToDelete)
            
        {
            // The local cache folder id is the default. Only a DictationChangedOnServerFault that
            // has a Detail replaces it with the server's FolderId.
            webFolderId = ObjectFactory.GetInstance<LocalCacheHelper>().GetWebfolderIdForDictation(dictationCacheItems);
            filesToDownload = null;
            filesToDelete = null;

            if (ex is FaultException<DictationChangedOnServerFault>)
            {
                FaultException<DictationChangedOnServerFault> faultEx = (FaultException<DictationChangedOnServerFault>)ex;
                if (faultEx != null && faultEx.Detail != null)
                {
                    WebDriveFileInfoWithHash[] changedFilesOnServer = faultEx.Detail.FilesChangedOnServer;
                    // Only the .xml file keeps the server's dictation id, and every other file
                    // gets a new Guid. EndsWith here is case-sensitive, so a name ending in ".XML"
                    // also gets a new Guid.
                    filesToDownload = changedFilesOnServer.Select(fileToDownload => new WebDriveFileInfoWithDictationId
                            {
                                Name = fileToDownload.Name,
                                Hierarchy = fileToDownload.Hierarchy,
                                Hash = fileToDownload.Hash,
                                DictationId = fileToDownload.Name.EndsWith(".xml") ? faultEx.Detail.DictationId : Guid.NewGuid()
                            }).ToArray();

                    filesToDelete = faultEx.Detail.FilesDeletedOnServer;
                    webFolderId = faultEx.Detail.FolderId;
                }
            }
            else if (ex is FaultException<DictationDeletedOnServerFault>)
            {
                // The whole local dictation is marked for deletion, and no downloads are set.
                filesToDelete = dictationCacheItems.Select(dictCacheItem => new WebDriveFileInfoWithHash
                {
                    Name = dictCacheItem.FileName,
                    Hierarchy = dictCacheItem.Hierarchy,
                    Hash = dictCacheItem.Hash
                }).ToArray();
            }
            else if (ex is FaultException<MainDocumentNotFoundFault>)
            {
                // Only downloads are set, and the folder id stays the local one. Fault types not
                // listed here leave both arrays null.
                FaultException<MainDocumentNotFoundFault> faultEx = (FaultException<MainDocumentNotFoundFault>)ex;
                if (faultEx != null && faultEx.Detail != null)
                {
                    WebDriveFileInfoWithHash[] changedFilesOnServer = faultEx.Detail.FilesChangedOnServer;
                    filesToDownload = changedFilesOnServer.Select(fileToDownload => new WebDriveFileInfoWithDictationId
                                      {
                                          Name = fileToDownload.Name,
                                          Hierarchy = fileToDownload.Hierarchy,
                                          Hash = fileToDownload.Hash,
                                          DictationId = fileToDownload.Name.EndsWith(".xml") ? faultEx.Detail.DictationId : Guid.NewGuid()
                                      }).ToArray();
                }
            }
        }

        /// <summary>
        /// Collects dictation conflict resolve info from fault exception and downloads the server version.
        /// </summary>        
        /// <param name="ex">Exception</param>
        /// <param name="dictationCacheItems">Dictation cache items</param>
        /// <param name="commonWebDriveView">WebDrive view (Outlook or Word) instance</param>
        public virtual void CollectDictationConflictResolveInfoAndTakeServerVersion(Exception ex, CacheItemInfoWithHash[] dictationCacheItems, IWebDriveViewBase commonWebDriveView)
        {
            // Expects the SynchronizeFromClientException wrapper, because it reads the fault from
            // ex.InnerException.
            Trace.LogEnter("ErrorHelper", "CollectDictationConflictResolveInfoAndTakeServerVersion");
            Guid folderId = Guid.Empty;
            WebDriveFileInfoWithDictationId[] filesToDownload = null;
            WebDriveFileInfoWithHash[] filesToDelete = null;
            this.CollectDictationConflictResolveInfo(ex.InnerException, dictationCacheItems, out folderId, out filesToDownload, out filesToDelete);
            this.CheckForCorruptedDictation(dictationCacheItems, filesToDownload, filesToDelete, commonWebDriveView);
            ObjectFactory.GetInstance<DictationConflictResolver>(false, dictationCacheItems, folderId, filesToDownload, filesToDelete, commonWebDriveView).TakeServerVersion();
        }

        /// <summary>
        /// Returns normally only when the dictation is not corrupt or has no .xml item. Otherwise
        /// both branches start an upload and then always throw. The catch below logs every
        /// exception, including those from IsDictationCorrupt, and rethrows it unchanged.
        /// </summary>
        public virtual void CheckForCorruptedDictation(CacheItemInfoWithHash[] dictationCacheItems, WebDriveFileInfoWithDictationId[] filesToDownload,
                                                                           WebDriveFileInfoWithHash[] filesToDelete, IWebDriveViewBase commonWebDriveView)
        {
            try
            {
                //If it is a rename operation (NOT dictation save as new case!) and server conflict from another station arises,
                //and user's station renames the file to the name that is used by other station on server side,
                //dictation on user's station will be uploaded to server as separate dictation (save as new) and
                //it will get upload error conflict. Server does rename first. There may be conflict apprears as in the following.
                //(Station1) -->file1--->rename-->file2
                //(Station2) -->file1--->rename-->file3
                //Station1 may was first to rename and it cannot do any other operation on Station2.

                //If client handler can identify that this case, it will save a copy specific for such case and continue uploading.
                bool isDictationCorrupt = ObjectFactory.GetInstance<WebDriveUtility>().IsDictationCorrupt(filesToDownload, filesToDelete);

                if (isDictationCorrupt)
                {
                    //We need to identify:
                    //1) original name of the file when its lastly uploaded to server (Get old cache item object before update --> OldCacheItem)
                    //2) last name of the file after lastly upload oparetion from station1 (--> CacheItem)

                    CacheItemInfoWithHash mainCacheItemFromClient = dictationCacheItems.SingleOrDefault(x => x.FileName.EndsWith(".xml"));
                    if (mainCacheItemFromClient != null)
                    {
                        CacheItemInfoWithHash oldMainCacheItemFromClient = null;
                        try
                        {
                            // A failed lookup is treated the same as having no old item, which
                            // leads to the undo branch below.
                            oldMainCacheItemFromClient = ObjectFactory.GetInstance<ILocalCacheRepository, LocalCacheRepository>().GetOldCacheItemBeforeUpdate(dictationCacheItems.GetDictationId());
                        }
                        catch { }

                        //If its renamed before sync (with server) based on this old cache item operation, take the server version and
                        //recover the file with the new cache item made from client, and keep the upload operation from client.
                        if (oldMainCacheItemFromClient != null && !StringHelper.compare(oldMainCacheItemFromClient.FileName, mainCacheItemFromClient.FileName, true))
                        {
                            //Finalize last cached operation (even rename operation) from client.
                            ObjectFactory.GetInstance<LocalCacheHelper>().FinalizeCachedOperations(dictationCacheItems);

                            //Set a new dictation id to make this operation become save as new. It is not needed to create a dictation set at local to use with upload
                            dictationCacheItems.ToList().ForEach(x => x.DictationId = Guid.NewGuid());
                            //Start upload from client side. This operation will be saved as a new dictation to the server.
                            ObjectFactory.GetInstance<MainController>().UploadDictation(dictationCacheItems, commonWebDriveView, false);

                            // The message shows both names without extension, for example "file1"
                            // and "file2".
                            string oldFileName = Path.GetFileNameWithoutExtension(oldMainCacheItemFromClient.FileName);
                            string newFileName = Path.GetFileNameWithoutExtension(mainCacheItemFromClient.FileName);
                            throw new Exception(string.Format(Resources.ErrorRenameWasNotDoneProperly, oldFileName, newFileName)); 

                        }
                        else //Otherwise (if the rename operation is the first operation for this dictation).
                        {
                            //Undo client operations (even rename operation will be undone) and backup user's files as a new dictation to the server. 
                            //Create dictation set at local to handle dictation at local and use with upload.
                            ObjectFactory.GetInstance<LocalCacheHelper>().UndoPendingCacheOperationOfDictation(dictationCacheItems);

                            //Because at this point, dictation is corrupt at local, need to delete and create again, or try rename operation again,
                            //it is needed to remove the rename operation from local db.
                            CacheItemInfoWithHash attachmentCacheItemFromClient = dictationCacheItems.SingleOrDefault(x => !x.FileName.EndsWith(".xml") && !ExtensionConstants.fileHasMediaExtension(x.FileName));
                            ObjectFactory.GetInstance<ILocalCacheRepository, LocalCacheRepository>().DeleteCacheItem(dictationCacheItems.GetDictationId(), attachmentCacheItemFromClient);

                            //Start upload from client side. This operation will be saved as a new dictation to the server.
                            ObjectFactory.GetInstance<MainController>().UploadDictation(dictationCacheItems, commonWebDriveView, false);
                            throw new Exception(Resources.ErrorUnknownError);
                        }
                    }
                }
            }
            catch
            {
                Trace.LogError("Corrupt dictation was found on server, but SE resolved it.");
                throw;
            }
        }

        /// <summary>
        /// Handles MainDocumentNotFound fault exception and remove attached document
        /// </summary>        
        /// <param name="ex">Exception</param>
        /// <param name="dictationCacheItems">Dictation cache items</param>
        /// <param name="commonWebDriveView">WebDrive view (Outlook or Word) instance</param>
        public virtual void HandleMainDocumentNotFoundFault(Exception ex, CacheItemInfoWithHash[] dictationCacheItems, IWebDriveViewBase commonWebDriveView)
        {
            // The server version is applied before anything else. The cache items are then read
            // again by the fault's dictation id, because the array passed in may no longer match
            // the cache.
            Trace.LogEnter("ErrorHelper", "HandleMainDocumentNotFoundFault");
            this.CollectDictationConflictResolveInfoAndTakeServerVersion(ex, dictationCacheItems, commonWebDriveView);

            // Callers use this only when the inner fault is MainDocumentNotFoundFault. Any other
            // inner fault type makes this cast throw.
            FaultException<MainDocumentNotFoundFault> faultEx = (FaultException<MainDocumentNotFoundFault>)ex.InnerException;
            if (faultEx != null && faultEx.Detail != null)
            {
                Guid dictationId = faultEx.Detail.DictationId;
                CacheItemChangeInfo[] dictCacheItems = ObjectFactory.GetInstance<LocalCacheHelper>().GetCacheItemsOfDictation(dictationId);
                dictationCacheItems = dictCacheItems.Select(dictCacheItem => dictCacheItem.CacheItemInfoWithHash).ToArray();
                string dictationFilePath = this.GetDictationFilePathFromCacheItems(dictationCacheItems, commonWebDriveView);
                // The attached document is cleared from the view before the re-upload, so the
                // server copy no longer expects a main document.
                commonWebDriveView.ClearAttachedDocument(dictationFilePath);
                ObjectFactory.GetInstance<MainController>().UploadDictation(dictationCacheItems, commonWebDriveView, false);
            }
        }

        /// <summary>
        /// Collects generic fault detail from fault exception.
        /// </summary>        
        /// <param name="ex">Exception</param>
        public virtual GenericFaultDetail CollectGenericFaultDetail(Exception ex)
        {
            // Any other exception type gives an empty GenericFaultDetail instead of null.
            if (ex is FaultException<UnexpectedFault>)
            {
                FaultException<UnexpectedFault> commonFaultException = (FaultException<UnexpectedFault>)ex;

                return new GenericFaultDetail()
                {
                    Exception = commonFaultException,
                    HelpReference = commonFaultException.Detail.HelpReference,
                    ActionsToProvide = commonFaultException.Detail.ActionsToProvide
                };
            }

            return new GenericFaultDetail();
        }
    }
}
