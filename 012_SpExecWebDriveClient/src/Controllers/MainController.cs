/*
 * Coordinates a dictation's work between the local cache database and the web drive server. Most
 * write operations first record the dictation's cache items through LocalCacheHelper, then either
 * queue the dictation for upload or run SynchronizationHelper.SynchronizeFromClient, and hand any
 * failure to ErrorHelper, which either keeps local work or takes the server version. The
 * cache-item builders produce hashed items for a dictation's XML, audio and attached document,
 * preferring the cache database and otherwise reading the dictation XML. TryGoOnline fetches
 * settings from the service, raises UserSettingsRetrieved, repairs dirty cache entries, optionally
 * synchronizes, and maps failures onto ConnectionManager's offline flag and error dialogs. Every
 * collaborator is resolved from ObjectFactory inside each call rather than held in fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;

using SpExec.WebDrive.LocalCache.Model;
using SpExec.WebDrive.Client.Helpers;
using SpExec.WebDrive.LocalCache.Interfaces;
using LocalCacheRepository = SpExec.WebDrive.LocalCache.Repositories.LocalCacheRepository;
using SpExec.WebDrive.LocalCache.Repositories;
using SpExec.WebDrive.Client.ErrorHandling;
using SpExec.WebDrive.Client.Exceptions;
using SpExec.WebDrive.Client.WebDriveServer;
using SpExec.WebDrive.Client.Interfaces;
using SpExec.WebDrive.LocalCache;
using Zentevik.GALNENIA.SpeechExec;

namespace SpExec.WebDrive.Client.Controllers
{
    /// <summary>
    /// Holds no state of its own apart from the event, and all public members are virtual.
    /// </summary>
    public class MainController
    {
        /// <summary>
        /// Raised synchronously by TryGoOnlineInner right after the three settings objects arrive
        /// and before any cache cleanup or synchronization; the int is the view's subscription id.
        /// An exception thrown by a handler ends up in TryGoOnline's catch blocks.
        /// </summary>
        public virtual event Action<int, UserSettingsContext, TranscriptionServiceAccountSettingsContext, NdevSrSettingsContext> UserSettingsRetrieved;

        /// <summary>
        /// Only updates the local cache and queues the dictation; nothing is sent to the server
        /// here, so the upload happens whenever the queue is processed.
        /// </summary>
        public virtual void AddDictationToUploadQueue(CacheItemInfoWithHash[] dictationCacheItems, string accountName,
            UploadPriority priority, bool setNewlyArrivedFlag = false, bool isBackgroundProcessed = false)
        {
            Trace.LogEnter("MainController", "UploadDictation");

            LocalCacheHelper localCacheHelper = ObjectFactory.GetInstance<LocalCacheHelper>();

            // The id is derived from the items themselves and keys both the cache update and the
            // queue entry, so they refer to the same dictation.
            Guid dictationId = dictationCacheItems.GetDictationId();
            localCacheHelper.UpdateDictationInLocalCache(dictationId, dictationCacheItems, setNewlyArrivedFlag,
                isBackgroundProcessed);

            localCacheHelper.AddDictationToUploadQueue(dictationId, accountName, priority);
        }

        /// <summary>
        /// The target items are stored under the source dictation's id, so the renamed files
        /// replace the existing dictation's entries; the newly-arrived and background flags are
        /// always cleared.
        /// </summary>
        public virtual void AddDictationToUploadQueueWithNewName(Guid sourceDictationId, string accountName,
            CacheItemInfoWithHash[] targetDictationCacheItems, UploadPriority priority)
        {
            Trace.LogEnter("MainController", "AddDictationToUploadQueueWithNewName");

            LocalCacheHelper localCacheHelper = ObjectFactory.GetInstance<LocalCacheHelper>();
            localCacheHelper.UpdateDictationInLocalCache(sourceDictationId, targetDictationCacheItems, false, false);
            localCacheHelper.AddDictationToUploadQueue(sourceDictationId, accountName, priority);
        }

        /// <summary>
        /// Uploads immediately, unlike AddDictationToUploadQueue. Items are marked
        /// background-processed exactly when the view does not exclude background-processed items,
        /// and sync errors go to HandleUploadDictationError with its flag set to true.
        /// </summary>
        public virtual void UploadDictation(CacheItemInfoWithHash[] dictationCacheItems, IWebDriveViewBase commonWebDriveView, bool setNewlyArrivedFlag = false)
        {
            Trace.LogEnter("MainController", "UploadDictation");

            LocalCacheHelper localCacheHelper = ObjectFactory.GetInstance<LocalCacheHelper>();
            localCacheHelper.UpdateDictationInLocalCache(dictationCacheItems.GetDictationId(), dictationCacheItems, setNewlyArrivedFlag, !commonWebDriveView.ExcludeBackgroundProcessedItems);

            try
            {
                // Takes only the view, not this dictation, so it relies on the cache update above
                // having happened first.
                ObjectFactory.GetInstance<SynchronizationHelper>().SynchronizeFromClient(commonWebDriveView);
            }
            catch (Exception ex)
            {
                ObjectFactory.GetInstance<ErrorHelper>().HandleUploadDictationError(ex, commonWebDriveView, true);
            }
        }

        /// <summary>
        /// needToSaveWork selects how a sync failure is handled: true passes it to
        /// HandleUploadDictationError, false passes it to TakeServerVersion. A failure in the cache
        /// update itself is not caught.
        /// </summary>
        public virtual void UploadDictationWithNewName(Guid sourceDictationId, CacheItemInfoWithHash[] targetDictationCacheItems,
            IWebDriveViewBase commonWebDriveView, bool needToSaveWork = false)
        {
            Trace.LogEnter("MainController", "UploadDictationWithNewName");

            ErrorHelper errorHelper = ObjectFactory.GetInstance<ErrorHelper>();

            LocalCacheHelper localCacheHelper = ObjectFactory.GetInstance<LocalCacheHelper>();
            // As in AddDictationToUploadQueueWithNewName, the target items are stored under the
            // source id with both flags false.
            localCacheHelper.UpdateDictationInLocalCache(sourceDictationId, targetDictationCacheItems, false, false);

            try
            {
                ObjectFactory.GetInstance<SynchronizationHelper>().SynchronizeFromClient(commonWebDriveView);
            }
            catch (Exception ex)
            {
                if (needToSaveWork)
                {
                    errorHelper.HandleUploadDictationError(ex, commonWebDriveView, true);
                }
                else
                {
                    errorHelper.TakeServerVersion(ex, commonWebDriveView);
                }
            }
        }

        /// <summary>
        /// Same failure routing as UploadDictationWithNewName. The cache update uses the
        /// two-argument overload, so the flags take that overload's defaults.
        /// </summary>
        public virtual void UploadModifiedXML(CacheItemInfoWithHash[] dictationCacheItems, IWebDriveViewBase commonWebDriveView,
            bool needToSaveWork = false)
        {
            Trace.LogEnter("MainController", "UploadModifiedXML");

            LocalCacheHelper localCacheHelper = ObjectFactory.GetInstance<LocalCacheHelper>();
            localCacheHelper.UpdateDictationInLocalCache(dictationCacheItems.GetDictationId(), dictationCacheItems);

            try
            {
                ObjectFactory.GetInstance<SynchronizationHelper>().SynchronizeFromClient(commonWebDriveView);
            }
            catch (Exception ex)
            {
                ErrorHelper errorHelper = ObjectFactory.GetInstance<ErrorHelper>();
                if (needToSaveWork)
                {
                    errorHelper.HandleUploadDictationError(ex, commonWebDriveView, true);
                }
                else
                {
                    errorHelper.TakeServerVersion(ex, commonWebDriveView);
                }
            }
        }

        /// <summary>
        /// The source items passed in are replaced by a fresh read from the cache, found through
        /// their XML item. The target is registered locally, copied on the server, and finalized
        /// only if both steps succeed.
        /// </summary>
        public virtual void CopyDictation(CacheItemInfoWithHash[] sourceDictationCacheItems,
            CacheItemInfoWithHash[] targetDictationCacheItems, IWebDriveViewBase commonWebDriveView)
        {
            Trace.LogEnter("MainController", "CopyDictation");

            LocalCacheHelper localCacheHelper = ObjectFactory.GetInstance<LocalCacheHelper>(false);

            // Case-insensitive, so ".XML" also matches; SingleOrDefault throws if two items have
            // an XML extension. This lookup and the source cache reads are outside the try, so
            // their failures reach the caller unhandled.
            var sourceXMLCacheItem = sourceDictationCacheItems.SingleOrDefault(item => string.Compare(Path.GetExtension(item.FileName), ".xml", true) == 0);
            sourceDictationCacheItems = localCacheHelper.GetCacheItemsOfDictation(sourceXMLCacheItem);
            Guid sourceWebfolderId = localCacheHelper.GetWebfolderIdForDictation(sourceDictationCacheItems);

            CacheItemInfoWithHash targetXMLCacheItem = targetDictationCacheItems.SingleOrDefault(item => string.Compare(Path.GetExtension(item.FileName), ".xml", true) == 0);

            try
            {
                localCacheHelper.UpdateDictationInLocalCache(targetDictationCacheItems.GetDictationId(),
                    targetDictationCacheItems);
                ObjectFactory.GetInstance<FileTransferController>(false)
                    .CopyDictation(sourceWebfolderId, sourceDictationCacheItems, targetXMLCacheItem);

                // Skipped when the copy throws, leaving the target's cached operations
                // unfinalized.
                localCacheHelper.FinalizeCachedOperations(targetDictationCacheItems);
            }
            catch (Exception ex)
            {
                // Wraps each target item in a CacheItemChangeInfo inside a
                // SynchronizeFromClientException, so TakeServerVersion receives the same exception
                // shape that synchronization failures produce.
                CacheItemChangeInfo[] changedItems = targetDictationCacheItems.Select(
                    cacheItem => new CacheItemChangeInfo { CacheItemInfoWithHash = cacheItem }).ToArray();

                ObjectFactory.GetInstance<ErrorHelper>().TakeServerVersion(
                    new SynchronizeFromClientException(changedItems, ex), commonWebDriveView);
            }
        }

        /// <summary>
        /// Marks the dictation deleted in the cache, then synchronizes; every sync failure falls
        /// back to the server version.
        /// </summary>
        public virtual void DeleteDictation(CacheItemInfo[] dictationCacheItems, IWebDriveViewBase commonWebDriveView)
        {
            Trace.LogEnter("MainController", "DeleteDictation");

            LocalCacheHelper localCacheHelper = ObjectFactory.GetInstance<LocalCacheHelper>();
            localCacheHelper.SetDictationDeleteWithCacheRegistration(dictationCacheItems);

            try
            {
                ObjectFactory.GetInstance<SynchronizationHelper>().SynchronizeFromClient(commonWebDriveView);
            }
            catch (Exception ex)
            {
                ObjectFactory.GetInstance<ErrorHelper>().TakeServerVersion(ex, commonWebDriveView);
            }
        }

        /// <summary>
        /// Three routes: if the cache already knows the XML item, hashes are refreshed from the
        /// cache database; if the XML file is missing, properties are built from the dictation file
        /// and saved; otherwise they are loaded from the existing XML. recalculateHashFileTypes
        /// only affects the first route.
        /// </summary>
        public virtual CacheItemInfoWithHash[] CreateCacheItemsOfDictation(string dictationFilePath, IWebDriveViewBase webDriveViewBase,
            RecalculateHashFileTypes recalculateHashFileTypes = RecalculateHashFileTypes.Xml | RecalculateHashFileTypes.Audio |
            RecalculateHashFileTypes.Document)
        {
            Trace.LogEnter("MainController", "CreateCacheItemsOfDictation", "{0}", dictationFilePath);

            WebDriveUtility utility = ObjectFactory.GetInstance<WebDriveUtility>();

            string xmlFileName = utility.GetXMLFileNameForDictation(dictationFilePath);
            CacheItemInfoWithoutId xmlCacheItem = utility.ConstructDictationCacheItem(xmlFileName, webDriveViewBase);
            if (ObjectFactory.GetInstance<ILocalCacheRepository, LocalCacheRepository>(false).DoesCacheItemExist(xmlCacheItem))
            {
                //dictation in database
                return GetCacheItemsOfDictationFromCacheDB(xmlCacheItem, Path.GetDirectoryName(xmlFileName), recalculateHashFileTypes);
            }

            IDictationProperty dictProp = null;
            // Example: for a new recording with no XML file yet, SaveDictationProperties writes
            // the XML, and the later XML route then hashes that newly written file.
            if (!ObjectFactory.GetInstance<IOOperation>(false).FileExists(xmlFileName))
            {
                dictProp = webDriveViewBase.GetDictationPropertyObject(dictationFilePath);
                dictProp.SaveDictationProperties();
            }
            else
                dictProp = webDriveViewBase.CreateWebDriveDictationFromXml(xmlFileName);

            // This route hashes every file it finds, whatever recalculateHashFileTypes asks for.
            return GetCacheItemsOfDictationFromXMLFile(dictProp, webDriveViewBase);
        }

        /// <summary>
        /// Always goes to the cache database with all three hash types and does not first check
        /// that the XML item exists there.
        /// </summary>
        public virtual CacheItemInfoWithHash[] CreateCacheItemsOfDictation(IDictationProperty dictProp, IWebDriveViewBase webDriveViewBase)
        {
            Trace.LogEnter("MainController", "CreateCacheItemsOfDictation", "{0}", dictProp.XMLFileName);

            CacheItemInfoWithoutId xmlCacheItem = ObjectFactory.GetInstance<WebDriveUtility>().ConstructDictationCacheItem(dictProp.XMLFileName, webDriveViewBase);
            return GetCacheItemsOfDictationFromCacheDB(xmlCacheItem, Path.GetDirectoryName(dictProp.XMLFileName),
                RecalculateHashFileTypes.Xml | RecalculateHashFileTypes.Audio | RecalculateHashFileTypes.Document);
        }

        /// <summary>
        /// Reads the dictation's items from the cache and recomputes the hash of each requested
        /// file type from the copy under localFolder. Each category uses SingleOrDefault, so two
        /// items of one category throw. A missing audio or document file removes that item from the
        /// cache and the result; the XML hash has no such handling, so its failures propagate.
        /// </summary>
        public virtual CacheItemInfoWithHash[] GetCacheItemsOfDictationFromCacheDB(CacheItemInfoWithoutId xmlCacheItemInfo, string localFolder,
            RecalculateHashFileTypes recalculateHashFileTypes = RecalculateHashFileTypes.Xml | RecalculateHashFileTypes.Audio |
            RecalculateHashFileTypes.Document)
        {
            Trace.LogEnter("MainController", "GetCacheItemsOfDictationFromCacheDB", "{0}", xmlCacheItemInfo.FileName);

            LocalCacheHelper localCacheHelper = ObjectFactory.GetInstance<LocalCacheHelper>(false);

            CacheItemInfoWithHash[] cacheItems = localCacheHelper.GetCacheItemsOfDictation(xmlCacheItemInfo);

            // Case-sensitive match, unlike the XML lookup in CopyDictation, so "a.XML" is not
            // treated as the XML item here.
            var xmlCacheItem = cacheItems.SingleOrDefault(x => x.FileName.EndsWith(".xml"));
            if (xmlCacheItem != null && recalculateHashFileTypes.IsXmlNeeded())
            {
                xmlCacheItem.Hash = ObjectFactory.GetInstance<WebDriveUtility>().ComputeHash(Path.Combine(localFolder, xmlCacheItem.FileName));
            }

            var mediaCacheItem = cacheItems.SingleOrDefault(x => x.FileName.fileHasMediaExtension());
            if (mediaCacheItem != null && recalculateHashFileTypes.IsAudioNeeded())
            {
                try
                {
                    mediaCacheItem.Hash = ObjectFactory.GetInstance<WebDriveUtility>().ComputeHash(Path.Combine(localFolder, mediaCacheItem.FileName));
                }
                catch (FileNotFoundException)
                {
                    cacheItems = RemoveCacheItemFromCacheDB(cacheItems, mediaCacheItem);
                }
            }

            // The document is whatever is neither XML nor media, searched in the possibly
            // shortened array, so a media item removed above is not picked up again.
            var documentCacheItem = cacheItems.SingleOrDefault(x => !x.FileName.EndsWith(".xml") && !x.FileName.fileHasMediaExtension());
            if (documentCacheItem != null && recalculateHashFileTypes.IsDocumentNeeded())
            {
                try
                {
                    documentCacheItem.Hash = ObjectFactory.GetInstance<WebDriveUtility>().ComputeHash(Path.Combine(localFolder, documentCacheItem.FileName));
                }
                catch (FileNotFoundException)
                {
                    cacheItems = RemoveCacheItemFromCacheDB(cacheItems, documentCacheItem);
                }
            }

            return cacheItems;
        }

        /// <summary>
        /// Deletes the item's cache row and returns a new array without it; List.Remove matches the
        /// instance taken from the same array.
        /// </summary>
        private CacheItemInfoWithHash[] RemoveCacheItemFromCacheDB(CacheItemInfoWithHash[] dictCacheItems, CacheItemInfoWithHash cacheItemToRemove)
        {
            ObjectFactory.GetInstance<ILocalCacheRepository, LocalCacheRepository>(false).DeleteCacheItem(null, cacheItemToRemove);

            List<CacheItemInfoWithHash> cacheItemList = dictCacheItems.ToList();
            cacheItemList.Remove(cacheItemToRemove);

            return cacheItemList.ToArray();
        }

        /// <summary>
        /// Builds items only from files on disk, each with a newly generated Guid, so no ids are
        /// taken from the cache. The XML item always comes first and its file must exist to be
        /// hashed; the audio and document items are added only when their files exist.
        /// </summary>
        public virtual CacheItemInfoWithHash[] GetCacheItemsOfDictationFromXMLFile(IDictationProperty dictProp, IWebDriveViewBase webDriveViewBase)
        {
            Trace.LogEnter("MainController", "GetCacheItemsOfDictationFromXMLFile", "{0}", dictProp.XMLFileName);

            string fileName = dictProp.XMLFileName;

            WebDriveUtility utility = ObjectFactory.GetInstance<WebDriveUtility>();
            int subscriptionId = webDriveViewBase.SubscriptionId;
            // The web folder and subfolder hierarchy are derived once from the XML path and shared
            // by all returned items.
            Guid webFolderId = utility.GetWebfolderId(fileName);
            string subfolderHierarchy = utility.ConstructSubfolderHierarchy(subscriptionId,
                webFolderId, fileName);

            CacheItemInfoWithHash xmlCacheItem = new CacheItemInfoWithHash(Path.GetFileName(fileName), subfolderHierarchy, webFolderId, subscriptionId, utility.ComputeHash(fileName), Guid.NewGuid());

            var retList = new List<CacheItemInfoWithHash> { xmlCacheItem };

            //compute hash of main dictation file if it exists
            var ioOperation = ObjectFactory.GetInstance<IOOperation>(false);
            if (!string.IsNullOrEmpty(dictProp.DictationFileName) && ioOperation.FileExists(dictProp.DictationFileName))
            {
                CacheItemInfoWithHash dictationCacheItem = new CacheItemInfoWithHash(Path.GetFileName(dictProp.DictationFileName), subfolderHierarchy, webFolderId,
                    subscriptionId, utility.ComputeHash(dictProp.DictationFileName), Guid.NewGuid());
                retList.Add(dictationCacheItem);
            }

            //compute hash of main attached document if it exists
            CacheItemInfoWithHash documentCacheItem = GetCacheItemOfAttachedDocument(dictProp,
                string.IsNullOrEmpty(dictProp.DictationFileName) ? fileName : dictProp.DictationFileName, subscriptionId, webFolderId, subfolderHierarchy);

            if (documentCacheItem != null)
                retList.Add(documentCacheItem);

            return retList.ToArray();
        }

        /// <summary>
        /// Takes the dictation file path, derives its XML name, loads properties from that XML, and
        /// resolves the document relative to the dictation file's folder.
        /// </summary>
        public virtual CacheItemInfoWithHash GetCacheItemOfAttachedDocumentFromXMLFile(string dictationFilePath, IWebDriveViewBase webDriveViewBase)
        {
            Trace.LogEnter("MainController", "GetCacheItemOfAttachedDocumentFromXMLFile", "{0}", dictationFilePath);

            WebDriveUtility utility = ObjectFactory.GetInstance<WebDriveUtility>();
            int subscriptionId = webDriveViewBase.SubscriptionId;
            Guid webFolderId = utility.GetWebfolderId(dictationFilePath);
            string subfolderHierarchy = utility.ConstructSubfolderHierarchy(subscriptionId,
                webFolderId, dictationFilePath);

            IDictationProperty dictProp = webDriveViewBase.CreateWebDriveDictationFromXml(utility.GetXMLFileNameForDictation(dictationFilePath));

            return GetCacheItemOfAttachedDocument(dictProp, dictationFilePath, subscriptionId, webFolderId, subfolderHierarchy);
        }

        /// <summary>
        /// Returns null when the properties name no document or the named file is absent. Example:
        /// dictation C:\D\a.wav with document a.docx gives path C:\D\a.docx, while the item keeps
        /// only the bare name a.docx.
        /// </summary>
        public virtual CacheItemInfoWithHash GetCacheItemOfAttachedDocument(IDictationProperty dictProp,
            string dictationFilePath, int subscriptionId, Guid webFolderId, string subfolderHierarchy)
        {
            Trace.LogEnter("MainController", "GetCacheItemOfAttachedDocument", "{0}", dictationFilePath);
            if (string.IsNullOrEmpty(dictProp.MainDocumentFileName))
            {
                return null;
            }

            string attachedDocumentFilePath = Path.Combine(Path.GetDirectoryName(dictationFilePath), dictProp.MainDocumentFileName);

            if (!ObjectFactory.GetInstance<IOOperation>(false).FileExists(attachedDocumentFilePath))
            {
                return null;
            }

            CacheItemInfoWithHash cacheItem = new CacheItemInfoWithHash(dictProp.MainDocumentFileName, subfolderHierarchy, webFolderId,
                    subscriptionId, ObjectFactory.GetInstance<WebDriveUtility>(false).ComputeHash(attachedDocumentFilePath), Guid.NewGuid());

            return cacheItem;
        }

        /// <summary>
        /// Returns the user settings on success and null whenever an exception was handled here.
        /// Endpoint-not-found, timeouts and receive failures count as connection errors; a canceled
        /// subscription goes to the view; anything else may be rethrown depending on
        /// errorHandlingType.
        /// </summary>
        public virtual UserSettingsContext TryGoOnline(IWebDriveViewBase commonWebDriveView,
            ErrorHandlingType errorHandlingType = ErrorHandlingType.ShowOnlyConnectionErrors, bool synchronizeFromClient = true)
        {
            Trace.Log("TryGoOnline");

            try
            {
                return TryGoOnlineInner(commonWebDriveView, synchronizeFromClient);
            }
            catch (System.ServiceModel.EndpointNotFoundException ex)
            {
                ThrowConnectionException(ex, commonWebDriveView, errorHandlingType);
            }
            catch (TimeoutException ex)
            {
                ThrowConnectionException(ex, commonWebDriveView, errorHandlingType);
            }
            catch (System.ServiceModel.FaultException<SubscriptionCanceledFault> ex)
            {
                commonWebDriveView.HandleExceptions(ex);
            }
            catch (Exception ex)
            {
                // Only a CommunicationException whose inner WebException has status ReceiveFailure
                // is treated as a connection drop; every other exception takes the generic path.
                if (ex is System.ServiceModel.CommunicationException
                    && ex.InnerException != null
                    && ex.InnerException is System.Net.WebException
                    && ((System.Net.WebException)ex.InnerException).Status == System.Net.WebExceptionStatus.ReceiveFailure)
                {
                    ThrowConnectionException(ex, commonWebDriveView, errorHandlingType);
                }
                else
                {
                    ThrowOtherExceptionIfNeeded(ex, errorHandlingType);
                }
            }

            return null;
        }

        /// <summary>
        /// The three service calls come first, so a network failure there stops the method before
        /// the local cache is touched. IsOffline is cleared only at the end, after cleanup and the
        /// optional sync.
        /// </summary>
        internal virtual UserSettingsContext TryGoOnlineInner(IWebDriveViewBase commonWebDriveView, bool synchronizeFromClient)
        {
            var azureController = ObjectFactory.GetInstance<AzureController>(false);
            // The requested role follows whether the application runs as author; any other
            // application type asks for the transcriptionist role.
            var userSettingsContext = azureController.SELiveServiceClient.GetUserSettings(commonWebDriveView.UserName,
                AppType.I.IsAuthor ? UserRole.Author : UserRole.Transcriptionist);
            var transcriptionServiceAccountSettings = azureController.SELiveServiceClient.GetTranscriptionServiceAccountSettings();
            var ndevSrSettings = azureController.SELiveServiceClient.GetNdevSrSettings();
            this.UserSettingsRetrieved?.Invoke(commonWebDriveView.SubscriptionId, userSettingsContext, transcriptionServiceAccountSettings, ndevSrSettings);

            SynchronizationHelper synchronizationHelper = ObjectFactory.GetInstance<SynchronizationHelper>(false);

            var localCacheRepository = ObjectFactory.GetInstance<ILocalCacheRepository, LocalCacheRepository>(false);
            localCacheRepository.DeleteOrphanedOldCacheItems();
            // Only one dirty item is handled per call.
            CacheItemInfoWithHash dirtyCacheItem = localCacheRepository.GetDirtyCacheItem();
            if (dirtyCacheItem != null)
            {
                // The local row is deleted before all three file types are fetched from the
                // server, so the server copy replaces the dirty entry.
                localCacheRepository.DeleteCacheItem(null, dirtyCacheItem);

                synchronizationHelper.SynchronizeDictationFromServer(new CacheItemInfo[] { dirtyCacheItem }, commonWebDriveView,
                    GetWebDriveFileTypes.Xml | GetWebDriveFileTypes.Audio | GetWebDriveFileTypes.Document);
            }

            if (synchronizeFromClient)
            {
                try
                {
                    // Its failures are handled here and never reach TryGoOnline, so they do not
                    // stop going online.
                    synchronizationHelper.SynchronizeFromClient(commonWebDriveView);
                }
                catch (Exception ex)
                {
                    ObjectFactory.GetInstance<ErrorHelper>().HandleUploadDictationError(ex, commonWebDriveView, true);
                }
            }

            ObjectFactory.GetInstance<ConnectionManager>(false).IsOffline = false;

            return userSettingsContext;
        }

        internal virtual void ThrowConnectionException(Exception ex, IWebDriveViewBase webDriveViewBase,
            ErrorHandlingType errorHandlingType)
        {
            // In ignore mode the offline flag is left unchanged and nothing is shown.
            if (errorHandlingType == ErrorHandlingType.DoNotShowErrorsAndIgnoreConnectionErrors)
            {
                return;
            }

            ConnectionManager connectionManager = ObjectFactory.GetInstance<ConnectionManager>(false);
            // With AlwaysShowErrors the dialog appears on every failure; in the other modes it
            // appears only on the switch from online to offline, so repeated failures while
            // already offline are silent.
            if (errorHandlingType == ErrorHandlingType.AlwaysShowErrors ||
                !connectionManager.IsOffline)
            {
                connectionManager.IsOffline = true;
                webDriveViewBase.ShowErrorDialog(Properties.Resources.ErrorCouldNotConnectToSELiveServerSpecificError);
            }
        }

        /// <summary>
        /// Marks the connection offline except in ignore mode, and rethrows only for
        /// AlwaysShowErrors; otherwise the exception is dropped and TryGoOnline returns null.
        /// </summary>
        internal virtual void ThrowOtherExceptionIfNeeded(Exception ex, ErrorHandlingType errorHandlingType)
        {
            if (errorHandlingType != ErrorHandlingType.DoNotShowErrorsAndIgnoreConnectionErrors)
            {
                ObjectFactory.GetInstance<ConnectionManager>(false).IsOffline = true;
            }

            if (errorHandlingType == ErrorHandlingType.AlwaysShowErrors)
            {
                throw ex;
            }
        }
    }
}
