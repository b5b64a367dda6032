/*
 * Runs the WebDrive side of upload, rename, copy and synchronize steps for one dictation, and
 * reports each as true or false instead of throwing. Each public method first returns true at once
 * when the path is not a WebDrive path, then gets WebDriveUtility and MainController from
 * ObjectFactory and builds cache item arrays for the dictation. Most methods then branch on
 * ConnectionManager.IsOffline: offline, only dictations that LocalCacheHelper reports as newly
 * created are handled, and any other dictation raises OfflineModeException. Every exception goes
 * to the view's HandleExceptions and becomes a false result. The inherited _webDriveViewBase
 * supplies progress text, error dialogs and the user name to all methods.
 */
using System;
using System.Linq;
using Zentevik.GALNENIA.SpeechExec;
using SpExec.WebDrive.Client.Controllers;
using SpExec.WebDrive.Client.Exceptions;
using SpExec.WebDrive.Client.Properties;
using SpExec.WebDrive.Controller;
using SpExec.WebDrive.LocalCache.Model;
using Zentevik.GALNENIA.SpeechExec.Core;
using System.IO;
using SpExec.WebDrive.Client.Helpers;

namespace SpExec.WebDrive.Client.ViewModels.MultipleDictationOperations
{
    /// <summary>
    /// Common dictation upload viewmodel class.
    /// </summary>
    public class CommonDictationUploadVM : MultipleDictationOperationVMBase
    {
        /// <summary>
        /// File types that SynchronizeSourceDictation asks ObtainMissingDictationFiles to fetch;
        /// the constructor default combines the Xml, Audio and Document flags.
        /// </summary>
        private GetWebDriveFileTypes _synchronizingFileTypes;

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonDictationUploadVM"/> class.
        /// </summary>
        /// <param name="commonWebDriveView">The common web drive view.</param>
        /// <param name="synchronizingFileTypes">The file types which are synchronized in case of missing dictation files.</param>
        public CommonDictationUploadVM(SpExec.WebDrive.Client.Interfaces.IWebDriveViewBase commonWebDriveView, GetWebDriveFileTypes synchronizingFileTypes = GetWebDriveFileTypes.Xml | GetWebDriveFileTypes.Audio | GetWebDriveFileTypes.Document)
            : base(commonWebDriveView)
        {
            Trace.LogEnter("CommonDictationUploadVM", "CommonDictationUploadVM");
            // Only SynchronizeSourceDictation reads this value; the other methods pass their own
            // fixed RecalculateHashFileTypes flags.
            _synchronizingFileTypes = synchronizingFileTypes;
        }

        /// <summary>
        /// Synchronizes the dictation with missing files from WebDrive.
        /// </summary>
        /// <param name="dictationFilePath">The dictation file path.</param>
        /// <returns>True when synchronisation was ok.</returns>
        public virtual bool SynchronizeSourceDictation(string dictationFilePath)
        {
            Trace.LogEnter("CommonDictationUploadVM", "SynchronizeSourceDictation", "{0}", dictationFilePath);

            // The whole body sits inside the try, so the OfflineModeException thrown below also
            // reaches HandleExceptions and yields false.
            try
            {
                WebDriveUtility webDriveUtil = ObjectFactory.GetInstance<WebDriveUtility>();
                
                //if it's not a WebDrive dictation, we don't have to do anything
                if (!webDriveUtil.IsWebDrivePath(dictationFilePath))
                    return true;

                //going online
                MainController mainController = ObjectFactory.GetInstance<MainController>();
                // The result of the connection attempt is not checked here; the IsOffline test
                // that follows decides which branch runs.
                mainController.TryGoOnline(_webDriveViewBase, ErrorHandlingType.ShowOnlyConnectionErrors, true);

                //synchronizing dictation
                if (ObjectFactory.GetInstance<ConnectionManager>(false).IsOffline)
                {
                    LocalCacheHelper localCacheHelper = ObjectFactory.GetInstance<LocalCacheHelper>();

                    // Offline, the dictation can only be used if its audio file is already in the
                    // local cache; otherwise the method stops with an OfflineModeException.
                    if (!localCacheHelper.IsAudioFileProperlyDownloaded(dictationFilePath, _webDriveViewBase))
                    {
                        throw new OfflineModeException();
                    }

                    //generating cache items of newly arrived dictation
                    CacheItemInfoWithHash[] cacheItemsOfNewlyArrivedDictation = mainController.CreateCacheItemsOfDictation(dictationFilePath, _webDriveViewBase, RecalculateHashFileTypes.Xml | RecalculateHashFileTypes.Audio | RecalculateHashFileTypes.Document);

                    //this must not be a newly arrived dictation partially downloaded in the past
                    if (!localCacheHelper.IsNewlyCreatedDictation(cacheItemsOfNewlyArrivedDictation))
                    {
                        // A dictation whose audio is cached but which is not newly created cannot
                        // be synchronized without a connection.
                        throw new OfflineModeException();
                    }
                }
                else
                {
                    _webDriveViewBase.UpdateProgressText(Resources.ConnectingToWebDrive);

                    // Fetches the files of the types in _synchronizingFileTypes; the returned
                    // reference is used only to test for success.
                    string downloadedCachedFileRef = webDriveUtil.ObtainMissingDictationFiles(dictationFilePath, _webDriveViewBase, true, _synchronizingFileTypes);
                    if (String.IsNullOrEmpty(downloadedCachedFileRef))
                    {
                        // A null or empty reference is taken to mean the dictation was deleted on
                        // WebDrive: the user sees an error dialog and false is returned without
                        // calling HandleExceptions.
                        _webDriveViewBase.ShowErrorDialog(Resources.ErrorDictationDeleted);
                        return false;
                    }
                }

            }
            catch (Exception ex)
            {
                _webDriveViewBase.HandleExceptions(ex);
                return false;
            }

            // Reached after a successful online fetch, or offline once both cache checks pass; the
            // offline path downloads nothing.
            return true;
        }

        /// <summary>
        /// Adds the dictation to the upload queue.
        /// </summary>
        /// <param name="dictationFilePath">The dictation file path.</param>
        /// <param name="setNewlyArrivedFlag">if set to <c>true</c> [set newly arrived flag].</param>
        /// <returns>True if succeeded.</returns>
        public virtual bool AddDictationToUploadQueue(string dictationFilePath, bool setNewlyArrivedFlag = false)
        {
            Trace.LogEnter("CommonDictationUploadVM", "AddDictationToUploadQueue", "{0}", dictationFilePath);

            try
            {
                WebDriveUtility webDriveUtil = ObjectFactory.GetInstance<WebDriveUtility>();

                //if it's not a WebDrive dictation, we don't have to do anything
                if (!webDriveUtil.IsWebDrivePath(dictationFilePath))
                    return true;

                MainController mainController = ObjectFactory.GetInstance<MainController>();

                // No connection check is made in this method: the dictation is queued with hashes
                // recalculated for XML, audio and document files, under the view's user name at
                // normal priority, and setNewlyArrivedFlag is passed through unchanged.
                CacheItemInfoWithHash[] cacheItemsOfUploadingDictation = mainController.CreateCacheItemsOfDictation(
                    dictationFilePath, _webDriveViewBase, RecalculateHashFileTypes.Xml | RecalculateHashFileTypes.Audio | RecalculateHashFileTypes.Document);

                _webDriveViewBase.UpdateProgressText(string.Format(Resources.AddToUploadQueue, Path.GetFileName(dictationFilePath)));
                mainController.AddDictationToUploadQueue(cacheItemsOfUploadingDictation, _webDriveViewBase.UserName, UploadPriority.Normal, setNewlyArrivedFlag, false);
            }
            catch (Exception ex)
            {
                _webDriveViewBase.HandleExceptions(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Adds the dictation to the upload queue with new name.
        /// </summary>
        /// <param name="sourceDictationFilePath">The source dictation file path.</param>
        /// <param name="targetDictationFilePath">The target dictation file path.</param>
        /// <returns>True if succeeded.</returns>
        public virtual bool AddDictationToUploadQueueWithNewName(string sourceDictationFilePath, string targetDictationFilePath)
        {
            Trace.LogEnter("CommonDictationUploadVM", "AddDictationToUploadQueueWithNewName", "source: {0}, target: {1}", sourceDictationFilePath, targetDictationFilePath);

            try
            {
                WebDriveUtility webDriveUtil = ObjectFactory.GetInstance<WebDriveUtility>();

                //if it's not a WebDrive dictation, we don't have to do anything
                if (!webDriveUtil.IsWebDrivePath(sourceDictationFilePath))
                    return true;

                MainController mainController = ObjectFactory.GetInstance<MainController>();

                // Source items are built without recalculating any hash; they supply the dictation
                // id and act as the reference for re-casing and refreshing the target.
                CacheItemInfoWithHash[] sourceCacheItems = mainController.CreateCacheItemsOfDictation(sourceDictationFilePath, _webDriveViewBase, RecalculateHashFileTypes.None);

                //properly casing target dictation path
                string properlyCasedTargetDictationFile = (String.Compare(Path.GetDirectoryName(sourceDictationFilePath),
                        Path.GetDirectoryName(targetDictationFilePath), true) == 0) ?
                    webDriveUtil.GetProperlyCasedDictationFilePath(targetDictationFilePath, sourceCacheItems, _webDriveViewBase) : targetDictationFilePath;

                // The target path is re-cased from the source items only when source and target
                // share a directory (compared case-insensitively). For example, a rename inside
                // one folder is re-cased, while a move to another folder keeps the target path as
                // given.
                CacheItemInfoWithHash[] cacheItemsOfUploadingDictation = mainController.CreateCacheItemsOfDictation(
                        properlyCasedTargetDictationFile, _webDriveViewBase, RecalculateHashFileTypes.Xml | RecalculateHashFileTypes.Audio | RecalculateHashFileTypes.Document);

                //refreshing target dictation if needed
                ObjectFactory.GetInstance<WebDriveUtility>(false).RefreshTargetDictationIfNeeded(sourceCacheItems, targetDictationFilePath, ref cacheItemsOfUploadingDictation, _webDriveViewBase);

                // cacheItemsOfUploadingDictation may have been replaced by
                // RefreshTargetDictationIfNeeded through its ref parameter, so it is only read
                // after that call.
                _webDriveViewBase.UpdateProgressText(string.Format(Resources.AddToUploadQueue, Path.GetFileName(sourceDictationFilePath)));
                // The queue entry combines the source dictation's id with the target's cache
                // items.
                mainController.AddDictationToUploadQueueWithNewName(sourceCacheItems.GetDictationId(), _webDriveViewBase.UserName, cacheItemsOfUploadingDictation, UploadPriority.Normal);
            }
            catch (Exception ex)
            {
                _webDriveViewBase.HandleExceptions(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Uploads the changed dictation.
        /// </summary>
        /// <param name="dictationFilePath">The dictation file path.</param>
        /// <param name="setNewlyArrivedFlag">if set to <c>true</c> [set newly arrived flag].</param>
        /// <returns>True if succeeded.</returns>
        public virtual bool UploadChangedDictation(string dictationFilePath, bool setNewlyArrivedFlag = false)
        {
            Trace.LogEnter("CommonDictationUploadVM", "UploadChangedDictation", "{0}", dictationFilePath);

            try
            {
                WebDriveUtility webDriveUtil = ObjectFactory.GetInstance<WebDriveUtility>();
                
                //if it's not a WebDrive dictation, we don't have to do anything
                if (!webDriveUtil.IsWebDrivePath(dictationFilePath))
                    return true;

                MainController mainController = ObjectFactory.GetInstance<MainController>();

                // Hashes are recalculated for XML and audio only; the attached document is taken
                // from the dictation's XML file in the next step.
                CacheItemInfoWithHash[] cacheItemsOfUploadingDictation = mainController.CreateCacheItemsOfDictation(
                    dictationFilePath, _webDriveViewBase, RecalculateHashFileTypes.Xml | RecalculateHashFileTypes.Audio);

                // Reads the attached-document item that the dictation's XML file references after
                // the change.
                CacheItemInfoWithHash attachedDocumentCacheItemAfterChanging = mainController.GetCacheItemOfAttachedDocumentFromXMLFile(dictationFilePath, _webDriveViewBase);

                CacheItemInfoWithHash[] newCacheItemsAfterAttachingDocument = null;

                //already uploaded document or document removed
                if (attachedDocumentCacheItemAfterChanging == null ||
                    attachedDocumentCacheItemAfterChanging.Hash == null ||
                    cacheItemsOfUploadingDictation.Contains(attachedDocumentCacheItemAfterChanging, new CacheItemInfoWithHashEqualityComparer()))
                {
                    // The array stays as it is when there is no document, when its hash is null,
                    // or when an equal item (per CacheItemInfoWithHashEqualityComparer) is already
                    // in it.
                    newCacheItemsAfterAttachingDocument = cacheItemsOfUploadingDictation;
                }
                else
                {
                    // Otherwise the document item is added, or it replaces the existing
                    // attached-document item, giving a new array.
                    newCacheItemsAfterAttachingDocument = webDriveUtil.AddNewOrReplaceExistingAttachedDocCacheItem(cacheItemsOfUploadingDictation, attachedDocumentCacheItemAfterChanging);
                }

                // Offline, only a newly created dictation is written to the local cache, with
                // setNewlyArrivedFlag passed through; any other dictation throws
                // OfflineModeException, so the method returns false.
                if (ObjectFactory.GetInstance<ConnectionManager>(false).IsOffline)
                {
                    LocalCacheHelper localCacheHelper = ObjectFactory.GetInstance<LocalCacheHelper>();

                    if (localCacheHelper.IsNewlyCreatedDictation(newCacheItemsAfterAttachingDocument))
                    {
                        localCacheHelper.UpdateDictationInLocalCache(newCacheItemsAfterAttachingDocument.GetDictationId(), newCacheItemsAfterAttachingDocument, setNewlyArrivedFlag, false);
                    }
                    else
                    {
                        throw new OfflineModeException();
                    }
                }
                else
                {
                    _webDriveViewBase.UpdateProgressText(string.Format(Resources.PreparingDictationForUpload, Path.GetFileName(dictationFilePath)));
                    // Online, the merged array is uploaded through MainController.UploadDictation
                    // rather than through the upload queue.
                    mainController.UploadDictation(newCacheItemsAfterAttachingDocument, _webDriveViewBase, setNewlyArrivedFlag);
                }

            }
            catch (Exception ex)
            {
                _webDriveViewBase.HandleExceptions(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Uploads the changed dictation with new name.
        /// </summary>
        /// <param name="sourceDictationFilePath">The source dictation file path.</param>
        /// <param name="targetDictationFilePath">The target dictation file path.</param>
        /// <returns>True if succeeded.</returns>
        public virtual bool UploadChangedDictationWithNewName(string sourceDictationFilePath, string targetDictationFilePath)
        {
            Trace.LogEnter("CommonDictationUploadVM", "UploadChangedDictationWithNewName", "source: {0}, target: {1}", sourceDictationFilePath, targetDictationFilePath);

            try
            {
                WebDriveUtility webDriveUtil = ObjectFactory.GetInstance<WebDriveUtility>();
                
                //if it's not a WebDrive dictation, we don't have to do anything
                if (!webDriveUtil.IsWebDrivePath(sourceDictationFilePath))
                    return true;

                MainController mainController = ObjectFactory.GetInstance<MainController>();

                // As in AddDictationToUploadQueueWithNewName, the source items are built without
                // hash recalculation and are used for identity and re-casing.
                CacheItemInfoWithHash[] sourceCacheItems = mainController.CreateCacheItemsOfDictation(sourceDictationFilePath, _webDriveViewBase, RecalculateHashFileTypes.None);

                //properly casing new dictation path
                string properlyCasedDictationPath = (String.Compare(Path.GetDirectoryName(sourceDictationFilePath), 
                        Path.GetDirectoryName(targetDictationFilePath), true) == 0) ? 
                    webDriveUtil.GetProperlyCasedDictationFilePath(targetDictationFilePath, sourceCacheItems, _webDriveViewBase) : targetDictationFilePath;

                // The same-directory rule applies: a rename within one folder uses the re-cased
                // path, and a move uses the target path as given.
                CacheItemInfoWithHash[] cacheItemsOfUploadingDictation = mainController.CreateCacheItemsOfDictation(
                    properlyCasedDictationPath, _webDriveViewBase, RecalculateHashFileTypes.Xml | RecalculateHashFileTypes.Audio | RecalculateHashFileTypes.Document);

                //refreshing target dictation if needed
                ObjectFactory.GetInstance<WebDriveUtility>(false).RefreshTargetDictationIfNeeded(sourceCacheItems, targetDictationFilePath, ref cacheItemsOfUploadingDictation, _webDriveViewBase);

                // The source id addresses the cache update or the upload in both branches below,
                // while the items come from the target.
                Guid dictationId = sourceCacheItems.GetDictationId();

                if (ObjectFactory.GetInstance<ConnectionManager>(false).IsOffline)
                {
                    LocalCacheHelper localCacheHelper = ObjectFactory.GetInstance<LocalCacheHelper>();

                    // Newness is judged on the source items here, whereas UploadChangedDictation
                    // checks its merged array.
                    if (localCacheHelper.IsNewlyCreatedDictation(sourceCacheItems))
                    {
                        // The newly arrived flag is always false on this path.
                        localCacheHelper.UpdateDictationInLocalCache(dictationId, cacheItemsOfUploadingDictation, false, false);
                    }
                    else
                    {
                        throw new OfflineModeException();
                    }
                }
                else
                {
                    _webDriveViewBase.UpdateProgressText(string.Format(Resources.PreparingDictationForUpload, Path.GetFileName(sourceDictationFilePath)));
                    // The final argument is true here; CopyDictation passes false when it renames
                    // through the same call.
                    mainController.UploadDictationWithNewName(dictationId, cacheItemsOfUploadingDictation, _webDriveViewBase, true);
                }
            }
            catch (Exception ex)
            {
                _webDriveViewBase.HandleExceptions(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies the dictation.
        /// </summary>
        /// <param name="sourceDictationFilePath">The source dictation file path.</param>
        /// <param name="targetDictationFilePath">The target dictation file path.</param>
        /// <param name="deleteSourceDictation">if set to <c>true</c> renaming request.</param>
        /// <returns>True if succeeded.</returns>
        public virtual bool CopyDictation(string sourceDictationFilePath, string targetDictationFilePath, bool deleteSourceDictation)
        {
            Trace.LogEnter("CommonDictationUploadVM", "CopyDictation", "sourceDictationFilePath: {0}, targetDictationFilePath: {1}, deleteSourceDictation: {2}", sourceDictationFilePath, targetDictationFilePath, deleteSourceDictation);

            try
            {
                WebDriveUtility webDriveUtil = ObjectFactory.GetInstance<WebDriveUtility>();
                
                //if it's not a WebDrive dictation, we don't have to do anything
                if (!webDriveUtil.IsWebDrivePath(sourceDictationFilePath))
                    return true;

                MainController mainController = ObjectFactory.GetInstance<MainController>();

                CacheItemInfoWithHash[] sourceCacheItems = mainController.CreateCacheItemsOfDictation(sourceDictationFilePath, _webDriveViewBase, RecalculateHashFileTypes.None);
                // Unlike the rename methods, the target items are built from
                // targetDictationFilePath without the same-directory re-casing.
                CacheItemInfoWithHash[] cacheItemsOfUploadingDictation = mainController.CreateCacheItemsOfDictation(targetDictationFilePath, _webDriveViewBase, RecalculateHashFileTypes.Xml | RecalculateHashFileTypes.Audio | RecalculateHashFileTypes.Document); 
                //refreshing target dictation if needed
                ObjectFactory.GetInstance<WebDriveUtility>(false).RefreshTargetDictationIfNeeded(sourceCacheItems, targetDictationFilePath, ref cacheItemsOfUploadingDictation, _webDriveViewBase);

                // The source id is used only for a rename or move; a copy uses the id found in the
                // target items.
                Guid dictationId = sourceCacheItems.GetDictationId();

                if (ObjectFactory.GetInstance<ConnectionManager>(false).IsOffline)
                {
                    LocalCacheHelper localCacheHelper = ObjectFactory.GetInstance<LocalCacheHelper>();

                    if (localCacheHelper.IsNewlyCreatedDictation(sourceCacheItems))
                    {
                        // When deleteSourceDictation is true (rename or move), the cache entry is
                        // updated under the source id. A copy is stored under the target items'
                        // own id.
                        if (deleteSourceDictation)
                        {
                            localCacheHelper.UpdateDictationInLocalCache(dictationId, cacheItemsOfUploadingDictation, false, false);
                        }
                        else
                        {
                            localCacheHelper.UpdateDictationInLocalCache(cacheItemsOfUploadingDictation.GetDictationId(), cacheItemsOfUploadingDictation, false, false);
                        }
                    }
                    else
                    {
                        throw new OfflineModeException();
                    }
                }
                else
                {
                    // The same flag picks the progress text: the rename-or-move resource or the
                    // copy resource.
                    _webDriveViewBase.UpdateProgressText(string.Format((deleteSourceDictation ? Resources.RenamingOrMovingDictation : Resources.CopyingDictationToSELive), Path.GetFileName(sourceDictationFilePath)));

                    if (deleteSourceDictation)
                    {
                        // A rename or move goes through the new-name upload, keyed by the source
                        // id.
                        mainController.UploadDictationWithNewName(dictationId, cacheItemsOfUploadingDictation, _webDriveViewBase, false);
                    }
                    else
                    {
                        // A copy hands both the source and target arrays to
                        // MainController.CopyDictation.
                        mainController.CopyDictation(sourceCacheItems, cacheItemsOfUploadingDictation, _webDriveViewBase);
                    }
                }

            }
            catch (Exception ex)
            {
                _webDriveViewBase.HandleExceptions(ex);
                return false;
            }

            return true;
        }
    }
}
