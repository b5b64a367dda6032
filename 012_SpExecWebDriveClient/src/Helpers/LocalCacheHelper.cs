using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec;
using SpExec.WebDrive.Client.Properties;
using SpExec.WebDrive.LocalCache.Exceptions;
using SpExec.WebDrive.LocalCache.Interfaces;
using SpExec.WebDrive.LocalCache.Model;
using SpExec.WebDrive.LocalCache.Repositories;
using Zentevik.GALNENIA.SpeechExec.DictController;
using SpExec.WebDrive.Client.Interfaces;
using SpExec.WebDrive.Client.Controllers;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.IO;

namespace SpExec.WebDrive.Client.Helpers
{
    /// <summary>
    /// This class is a helper class for local cache related work. 
    /// This class shall encapsulate and provide any functionalities related to local cache operation.
    /// </summary>
    public class LocalCacheHelper
    {
        #region Virtual Methods

        /// <summary>
        /// Finalizes cached operations (after successful synchronization point)
        /// </summary>
        /// <param name="dictationCacheItems"> The dictation cache items.</param>
        public virtual void FinalizeCachedOperations(CacheItemInfo[] dictationCacheItems)
        {
            Trace.LogEnter("LocalCacheHelper", "FinalizeCachedOperations");

            Guid? dicationId = null;

            // An ArgumentException from GetDictationId is not an error here. The operations are
            // still finalized, with a null dictation id.
            try
            {
                dicationId = dictationCacheItems.GetDictationId();
            }
            catch (ArgumentException)
            {
            }

            ILocalCacheRepository localCacheRepository = ObjectFactory.GetInstance<ILocalCacheRepository, LocalCacheRepository>();
            localCacheRepository.ExecuteCacheItemOperation(dicationId, dictationCacheItems);
        }

        /// <summary>
        /// Determines whether given dictation is newly created dictation.
        /// </summary>
        /// <param name="dictationCacheItems">The dictation cache items.</param>
        /// <returns>
        /// 	<c>true</c> if dictation is newly created; otherwise, <c>false</c>.
        /// </returns>
        public virtual bool IsNewlyCreatedDictation(CacheItemInfo[] dictationCacheItems)
        {
            Trace.LogEnter("LocalCacheHelper", "IsNewlyCreatedDictation");

            ILocalCacheRepository localCacheRepository = ObjectFactory.GetInstance<ILocalCacheRepository, LocalCacheRepository>();

            // Starts true, so an empty array, or one whose items are all unknown to the cache,
            // counts as newly created.
            bool isNewlyCreatedDictation = true;

            foreach (CacheItemInfo cacheItemInfo in dictationCacheItems)
            {
                CacheItemChangeInfo storedCacheItemChangeInfo = null;

                try
                {
                    storedCacheItemChangeInfo = localCacheRepository.GetCacheItem(cacheItemInfo);
                }
                catch (CacheItemNotFoundException)
                {
                    // Items not yet in the cache do not count against the dictation.
                    continue;
                }

                // Any stored item with another operation, including none, means the dictation
                // already existed.
                if (storedCacheItemChangeInfo.Operation != LocalCacheOperation.New)
                {
                    isNewlyCreatedDictation = false;
                    break;
                }
            }

            return isNewlyCreatedDictation;
        }

        /// <summary>
        /// Determines whether given dictation is set for deleting.
        /// </summary>
        /// <param name="dictationCacheItems">The dictation cache items.</param>
        /// <returns>
        /// 	<c>true</c> if dictation is set for deleting; otherwise, <c>false</c>.
        /// </returns>
        public virtual bool IsDictationSetForDelete(CacheItemInfo[] dictationCacheItems)
        {
            Trace.LogEnter("LocalCacheHelper", "IsDictationSetForDelete");
            ILocalCacheRepository localCacheRepository = ObjectFactory.GetInstance<ILocalCacheRepository, LocalCacheRepository>();

            bool isDictationSetForDelete = true;

            // Returns true only when every item is marked Delete; an empty array returns true. The
            // exception GetCacheItem raises for a missing item is not caught here.
            foreach (CacheItemInfo cacheItemInfo in dictationCacheItems)
            {
                LocalCacheOperation? opOfCacheItem = localCacheRepository.GetCacheItem(cacheItemInfo).Operation;
                if (opOfCacheItem != LocalCacheOperation.Delete)
                {
                    isDictationSetForDelete = false;
                    break;
                }
            }

            return isDictationSetForDelete;
        }

        /// <summary>
        /// Gets the webfolder id for the given dictation. This method shall ensure that all the cacheitem belongs to same webfolder.
        /// </summary>
        /// <param name="dictationCacheItems">The dictation cache items.</param>
        /// <returns>Webfolder Id of dictation.</returns>
        /// <exception cref="InvalidOperationException">Thrown when dictation has cache items belongs to different webfolder.</exception>
        public virtual Guid GetWebfolderIdForDictation(CacheItemInfo[] dictationCacheItems)
        {
            Trace.LogEnter("LocalCacheHelper", "GetWebfolderIdForDictation");
            ILocalCacheRepository localCacheRepository = ObjectFactory.GetInstance<ILocalCacheRepository, LocalCacheRepository>();

            // A null or empty set, and items spread over more than one webfolder, both raise
            // InvalidOperationException.
            if (dictationCacheItems == null || dictationCacheItems.Length == 0)
            {
                throw new InvalidOperationException();
            }

            Guid firstWebfolderId = Guid.Empty;
            // If any item is missing from the cache, the folder ids carried by the items
            // themselves are compared. The stored folder ids are used only when every item is in
            // the cache.
            if (!dictationCacheItems.All(p => localCacheRepository.DoesCacheItemExist(p)))
            {

                firstWebfolderId = dictationCacheItems[0].WebDriveFolderId;

                //Check whether all the cacheitems of dictation point to same webfolderid.
                if (!dictationCacheItems.All(p => p.WebDriveFolderId == firstWebfolderId))
                {
                    throw new InvalidOperationException();
                }
            }
            else
            {
                firstWebfolderId = localCacheRepository.GetCacheItem(dictationCacheItems[0]).CacheItemInfoWithHash.WebDriveFolderId;

                //Check whether all the cacheitems of dictation point to same webfolderid.
                if (!dictationCacheItems.All(p => localCacheRepository.GetCacheItem(p).CacheItemInfoWithHash.WebDriveFolderId == firstWebfolderId))
                {
                    throw new InvalidOperationException();
                }
            }
            return firstWebfolderId;
        }


        /// <summary>
        /// Applies the same rule to change infos, using the folder ids they carry without a
        /// repository lookup. A null or empty set, or mixed folder ids, raise
        /// InvalidOperationException.
        /// </summary>
        public virtual System.Guid GetWebfolderIdForDictation(CacheItemChangeInfo[] dictationCacheItemChangeInfos)
        {
            Trace.LogEnter("LocalCacheHelper", "GetWebfolderIdForDictation");

            if (dictationCacheItemChangeInfos == null || dictationCacheItemChangeInfos.Length == 0)
            {
                throw new InvalidOperationException();
            }

            Guid firstWebfolderId = Guid.Empty;

            firstWebfolderId = dictationCacheItemChangeInfos[0].CacheItemInfoWithHash.WebDriveFolderId;

            //Check whether all the cacheitems of dictation point to same webfolderid.
            if (!dictationCacheItemChangeInfos.All(p => p.CacheItemInfoWithHash.WebDriveFolderId == firstWebfolderId))
            {
                throw new InvalidOperationException();
            }

            return firstWebfolderId;
        }

        /// <summary>
        /// Gets the Dictation Id for the given dictation. The cache items set must contains at least the xml file entry for the dictation.
        /// </summary>
        /// <param name="dictationCacheItemChangeInfos">The dictation cache item change infos.</param>
        /// <returns>
        /// Dictation Id, if it is successfully get from the cache items; otherwise null.
        /// </returns>
        /// <exception cref="ArgumentException">Thrown when failed to read Dictation Id from xml item.</exception>
        public virtual Guid? GetDictationIdForDictation(CacheItemChangeInfo[] dictationCacheItemChangeInfos)
        {
            Trace.LogEnter("LocalCacheHelper", "GetDictationIdForDictation");

            if (dictationCacheItemChangeInfos == null || dictationCacheItemChangeInfos.Length == 0)
            {
                return null;
            }

            // SingleOrDefault throws InvalidOperationException when more than one item ends in
            // ".xml". The suffix test is case-sensitive, so a name ending in ".XML" is not found
            // and null is returned.
            CacheItemChangeInfo xmlItem = dictationCacheItemChangeInfos.SingleOrDefault(x => x.CacheItemInfoWithHash.FileName.EndsWith(".xml"));

            if (xmlItem == null)
            {
                return null;
            }

            // The id is read from the xml item only; the other items are not consulted.
            Guid dictationId = xmlItem.CacheItemInfoWithHash.DictationId;

            if (dictationId == Guid.Empty)
            {
                throw new ArgumentException("The Dictation Id cannot be an empty Guid.");
            }

            return dictationId;
        }

        /// <summary>
        /// Checks, if the xml item has any operation.
        /// </summary>
        /// <param name="dictationCacheItemChangeInfos">The cache items of the dictation.</param>
        /// <returns>
        /// True, if xml item has any operation, else returns false.
        /// </returns>
        public virtual bool XmlCacheItemHasOperation(CacheItemChangeInfo[] dictationCacheItemChangeInfos)
        {
            Trace.LogEnter("LocalCacheHelper", "XmlCacheItemHasOperation");

            if (dictationCacheItemChangeInfos == null || dictationCacheItemChangeInfos.Length == 0)
            {
                return false;
            }

            // Uses the same lookup as GetDictationIdForDictation, so more than one ".xml" item
            // throws here as well.
            CacheItemChangeInfo xmlItem = dictationCacheItemChangeInfos.SingleOrDefault(x => x.CacheItemInfoWithHash.FileName.EndsWith(".xml"));

            if (xmlItem == null)
            {
                return false;
            }

            // A null Operation means the xml item has no pending local change.
            return xmlItem.Operation != null;
        }

        /// <summary>
        /// Downloads a file, updates the local cache, if file is downloaded properly and if it has no locally cache operation.
        /// If it contains operations, nothing is done and does not update the local cache.
        /// </summary>
        /// <param name="cacheItemInfo">CacheItemInfo instance.</param>
        /// <param name="localFolderPathWithHierarchy">The local path of folder with hierarchy.</param>
        /// <param name="webDriveView">The web drive view.</param>
        /// <param name="fileTransferController">The file transfer controller.</param>
        public virtual void DownloadFileWithCacheRegistrationIfLocalFileHasNoOperation(CacheItemInfo cacheItemInfo, string localFolderPathWithHierarchy, IWebDriveViewBase webDriveView, FileTransferController fileTransferController)
        {
            Trace.LogEnter("LocalCacheHelper", "DownloadFileWithCacheRegistrationIfLocalFileHasNoOperation", "{0}", cacheItemInfo.FileName);

            ILocalCacheRepository localCacheRepository = ObjectFactory.GetInstance<ILocalCacheRepository, LocalCacheRepository>();

            // Nothing is downloaded when the cache item already has a pending local operation, so
            // an unsynced local change is not overwritten by the server copy.
            if (localCacheRepository.StartAddOrUpdateCacheItemIfItHasNoOperation(cacheItemInfo))
            {
                try
                {
                    fileTransferController.DownloadFile(cacheItemInfo, localFolderPathWithHierarchy, webDriveView);

                    WebDriveUtility webDriveUtility = ObjectFactory.GetInstance<WebDriveUtility>(true);
                    // The hash stored in the cache is taken from the file as written on disk.
                    byte[] downloadedFileHash = webDriveUtility.ComputeHash(Path.Combine(localFolderPathWithHierarchy, cacheItemInfo.FileName));

                    localCacheRepository.FinishAddOrUpdateCacheItem(cacheItemInfo, downloadedFileHash);
                }
                catch (PathTooLongException exception)
                {
                    Trace.LogError(exception);
                    // A path too long for the file system undoes the entry started above, so the
                    // cache does not list a file that was never written. Other exceptions
                    // propagate to the caller.
                    localCacheRepository.DeleteCacheItem(cacheItemInfo.DictationId, cacheItemInfo);
                }
            }

        }

        /// <summary>
        /// Deletes a file from disk and update local cache, if local cache doesn't have any operation.
        /// </summary>
        /// <param name="dictationId">The dictation identity.</param>
        /// <param name="cacheItemInfo">The cache item information.</param>
        /// <param name="dictationFilePath">The dictation full file path.</param>
        /// <param name="webDriveView">The web drive view.</param>
        public virtual void DeleteFileWithCacheRegistration(Guid? dictationId, CacheItemInfoWithoutId cacheItemInfo, string dictationFilePath, IWebDriveViewBase webDriveView)
        {
            Trace.LogEnter("LocalCacheHelper", "DeleteFileWithCacheRegistration", "{0}", cacheItemInfo.FileName);

            webDriveView.UpdateProgressText(string.Format(Resources.DeletingFile, cacheItemInfo.FileName));

            // delete from localcache
            try
            {
                ILocalCacheRepository localCacheRepository = ObjectFactory.GetInstance<ILocalCacheRepository, LocalCacheRepository>();
                // The cache entry is removed first. An entry that is already gone is ignored, so
                // the file on disk is still deleted.
                localCacheRepository.DeleteCacheItem(dictationId, cacheItemInfo);
            }
            catch (CacheItemNotFoundException)
            {
            }

            // delete from disk
            IOOperation ioOperation = ObjectFactory.GetInstance<IOOperation>();
            if (ioOperation.FileExists(dictationFilePath))
            {
                ioOperation.DeleteFile(dictationFilePath);
                // The view entry is removed only when a file was actually deleted.
                webDriveView.DeleteDictationEntryFromFolder(dictationFilePath);
            }

            // With no hierarchy the file sat directly in the webfolder's root, which is never
            // removed.
            if (!string.IsNullOrEmpty(cacheItemInfo.Hierarchy))
            {
                string localPath = ObjectFactory.GetInstance<WebDriveUtility>().GetLocalPathForWebfolderId(cacheItemInfo.SubscriptionId, cacheItemInfo.WebDriveFolderId);
                DeleteSubfolderIfEmpty(localPath, cacheItemInfo.Hierarchy);
            }
        }

        /// <summary>
        /// Deletes the subfolder if empty.
        /// </summary>
        /// <param name="localFolderPath">The local folder path.</param>
        /// <param name="subfolderHierarchy">The subfolder hierarchy.</param>
        public virtual void DeleteSubfolderIfEmpty(string localFolderPath, string subfolderHierarchy)
        {
            // Removes the subfolder, then walks up its hierarchy and removes each parent that is
            // also empty, but never localFolderPath itself. For the hierarchy "a\b\c" it tries
            // "a\b\c", then "a\b", then "a", and stops at the first level that still holds files.
            IOOperation ioOperation = ObjectFactory.GetInstance<IOOperation>();
            string subfolderPath = Path.Combine(localFolderPath, subfolderHierarchy);
            if (!ioOperation.DirectoryExists(subfolderPath))
            {
                return;
            }

            string[] fileList = null;
            try
            {
                fileList = ioOperation.GetFilesInDirectory(subfolderPath);
            }
            catch
            {
            }

            // A folder whose file list cannot be read is treated as empty, so deletion is
            // attempted anyway. Only files are counted here, not subfolders.
            if (fileList == null || fileList.Length == 0)
            {
                // delete dir
                ioOperation.DeleteDirectory(subfolderPath);

                // Only a backslash separates hierarchy levels. A hierarchy without one is a single
                // level, and the walk stops after it.
                if (subfolderHierarchy.Contains('\\'))
                {
                    // try deleting the parent
                    DeleteSubfolderIfEmpty(localFolderPath, subfolderHierarchy.Remove(subfolderHierarchy.LastIndexOf('\\')));
                }
            }
        }

        /// <summary>
        /// Deletes a dictation and all its related files from disk and removes corresponding cacheItems from local cache, if it has no pending local operation.
        ///  If the dictation has an operation pending, nothing is done.
        /// </summary>
        /// <param name="xmlCacheItem">Cacheitem of xml file, used to get the dictation files.</param>
        /// <param name="localFolderPath">The local folder path.</param>
        /// <param name="webDriveView">The web drive view.</param>
        public virtual void DeleteDictationWithCacheRegistrationIfItHasNoOperation(CacheItemInfoWithoutId xmlCacheItem, string localFolderPath, IWebDriveViewBase webDriveView)
        {
            Trace.LogEnter("LocalCacheHelper", "DeleteDictationWithCacheRegistrationIfItHasNoOperation", "{0}", xmlCacheItem.FileName);

            ILocalCacheRepository localCacheRepository = ObjectFactory.GetInstance<ILocalCacheRepository, LocalCacheRepository>();

            CacheItemChangeInfo[] cacheItems = localCacheRepository.GetCacheItemsOfDictation(xmlCacheItem);

            // Only the xml item's pending operation is checked, and it stands for the whole
            // dictation. Pending operations on the other files do not stop the delete.
            if (cacheItems == null || XmlCacheItemHasOperation(cacheItems))
            {
                return;
            }

            // get dict id from xml
            Guid? dictationId = this.GetDictationIdForDictation(cacheItems);

            foreach (CacheItemChangeInfo cacheItemChangeInfo in cacheItems)
            {
                CacheItemInfo cacheItem = cacheItemChangeInfo.CacheItemInfoWithHash;
                // Each file lies under the local folder plus its own hierarchy.
                string dictationFilePath = Path.Combine(localFolderPath, cacheItem.Hierarchy, cacheItem.FileName);
                this.DeleteFileWithCacheRegistration(dictationId, cacheItem, dictationFilePath, webDriveView);
            }
        }

        /// <summary>
        /// Updates a dictation in local cache.
        /// </summary>
        /// <param name="dictationId">The dictation id.</param>
        /// <param name="currentDictCacheItems">CacheItemInfo instance for files of the dictation.</param>
        /// <param name="setNewlyArrivedFlag">if set to <c>true</c>, then newly added operation or xml update operation would be flagged with newly added indication effectively preventing the upload of dictations.</param>
        /// <param name="isBackgroundProcessed">if set to <c>true</c>then the dictation is being processed in background will be set HasOperation flag to false.</param>
        public virtual void UpdateDictationInLocalCache(Guid dictationId, CacheItemInfoWithHash[] currentDictCacheItems, bool setNewlyArrivedFlag = false, bool isBackgroundProcessed = false)
        {
            Trace.LogEnter("LocalCacheHelper", "UpdateDictationInLocalCache");

            // Without this check an empty set would send every stored file of the dictation to a
            // delete operation in the second loop.
            if (currentDictCacheItems == null || currentDictCacheItems.Length == 0)
            {
                throw new ArgumentException("LocalCacheHelper.UpdateDictationInLocalCache() : dictationCacheItems array cannot be null or empty!");
            }

            ILocalCacheRepository localCacheRepository = ObjectFactory.GetInstance<ILocalCacheRepository, LocalCacheRepository>();

            // A null result from the repository means nothing is stored yet for this dictation, so
            // every current file is treated as an add below.
            CacheItemChangeInfo[] storedCacheItemChangeInfosOfDictation = localCacheRepository.GetCacheItemsOfDictation(dictationId) ?? new CacheItemChangeInfo[0];
            var storedCachedItemsOfDictation = storedCacheItemChangeInfosOfDictation.Select(storedCacheItemChangeInfo => storedCacheItemChangeInfo.CacheItemInfoWithHash).ToArray();

            WebDriveUtility webDriveUtility = ObjectFactory.GetInstance<WebDriveUtility>();

            //Scenario1: value of currentDictCacheItems != corresponding cacheitem value.
            foreach (CacheItemInfoWithHash currentDictCacheItem in currentDictCacheItems)
            {
                try
                {
                    // The hash passed in by the caller is always overwritten with one computed
                    // from the file on disk, under the webfolder's local path, hierarchy and file
                    // name. A missing file leaves the hash null.
                    currentDictCacheItem.Hash = webDriveUtility.ComputeHash(Path.Combine(webDriveUtility.GetLocalPathForWebfolderId(currentDictCacheItem.SubscriptionId, currentDictCacheItem.WebDriveFolderId), currentDictCacheItem.Hierarchy, currentDictCacheItem.FileName));
                }
                catch (FileNotFoundException)
                {
                    currentDictCacheItem.Hash = null;
                }

                // A file that is gone from disk gets a delete operation and takes no part in the
                // add or update checks below.
                if (currentDictCacheItem.Hash == null)
                {
                    localCacheRepository.SetDeleteOperation(currentDictCacheItem);
                    continue;
                }

                // Matching is by extension only, so a stored item stands for the current file of
                // the same type even when its name or hierarchy has changed. Such a change is
                // recorded below as an update, not as a delete plus an add.
                CacheItemInfoWithHash matchingStoredDictCacheItem = localCacheRepository.GetMatchingCacheItemByExtension(storedCachedItemsOfDictation, currentDictCacheItem.FileName);

                // filename case matching is not done here, since filesystem operations are not case sensitive

                if (matchingStoredDictCacheItem == null) // new file - Add case
                {
                    // No stored item with this extension means the file is new.
                    // setNewlyArrivedFlag and isBackgroundProcessed are passed through unchanged
                    // to the add.
                    localCacheRepository.AddCacheItemWithNewOperation(currentDictCacheItem, currentDictCacheItem.Hash, setNewlyArrivedFlag, isBackgroundProcessed);
                }
                else
                {
                    if (currentDictCacheItem.Hash == null)
                    {
                        localCacheRepository.SetDeleteOperation(currentDictCacheItem);
                    }
                    else if (string.Compare(currentDictCacheItem.FileName, matchingStoredDictCacheItem.FileName, true) != 0
                          || string.Compare(currentDictCacheItem.Hierarchy, matchingStoredDictCacheItem.Hierarchy, true) != 0
                          || currentDictCacheItem.WebDriveFolderId != matchingStoredDictCacheItem.WebDriveFolderId
                          || !currentDictCacheItem.Hash.SequenceEqual(matchingStoredDictCacheItem.Hash))
                    {
                        // An update is recorded when the file name or hierarchy differ ignoring
                        // case, the webfolder differs, or the content hash differs byte for byte.
                        // Otherwise the stored item is left as it is.
                        localCacheRepository.SetUpdateOperation(matchingStoredDictCacheItem, currentDictCacheItem, isBackgroundProcessed);
                    }
                }
            }

            //Scenario-2 : value of currentDictCacheItems == null.
            foreach (CacheItemInfoWithHash storedDictCacheItem in storedCachedItemsOfDictation)
            {
                // Stored files whose extension no longer appears among the current files get a
                // delete operation. Files missing from disk still match here, because they stay in
                // currentDictCacheItems, so they are not given a second delete.
                CacheItemInfoWithHash matchingCacheItemFromCurrentDictCacheItems = localCacheRepository.GetMatchingCacheItemByExtension(currentDictCacheItems, storedDictCacheItem.FileName);
                if (matchingCacheItemFromCurrentDictCacheItems == null)
                {
                    localCacheRepository.SetDeleteOperation(storedDictCacheItem);
                }
            }
        }

        /// <summary>
        /// Sets all the cacheitems of given dictation to delete and deletes existing files with registration in local cache.
        /// </summary>
        /// <param name="dictationCacheItems">Cacheitems of the dictation.</param>
        public virtual void SetDictationDeleteWithCacheRegistration(CacheItemInfo[] dictationCacheItems)
        {
            Trace.LogEnter("LocalCacheHelper", "SetDictationDeleteWithCacheRegistration");
            ILocalCacheRepository localCacheRepository = ObjectFactory.GetInstance<ILocalCacheRepository, LocalCacheRepository>();

            foreach (CacheItemInfo cacheItem in dictationCacheItems)
            {
                localCacheRepository.SetDeleteOperation(cacheItem);
            }

            // Only the first item's hierarchy is pruned, so all items are taken to share one
            // subfolder. Files themselves are only marked for delete in the cache, not removed
            // here. An empty array sets nothing and prunes nothing.
            CacheItemInfo masterItem = dictationCacheItems.FirstOrDefault();
            if (masterItem != null && !string.IsNullOrEmpty(masterItem.Hierarchy))
            {
                string localPath = ObjectFactory.GetInstance<WebDriveUtility>().GetLocalPathForWebfolderId(masterItem.SubscriptionId, masterItem.WebDriveFolderId);
                this.DeleteSubfolderIfEmpty(localPath, masterItem.Hierarchy);
            }
        }

        /// <summary>
        /// Undo all the pending operations of a dictation in local cache.
        /// </summary>
        /// <param name="dictationCacheItems">The dictation cache items.</param>
        public virtual void UndoPendingCacheOperationOfDictation(CacheItemInfo[] dictationCacheItems)
        {
            Trace.LogEnter("LocalCacheHelper", "UndoPendingCacheOperationOfDictation");
            ILocalCacheRepository localCacheRepository = ObjectFactory.GetInstance<ILocalCacheRepository, LocalCacheRepository>();
            // Unlike FinalizeCachedOperations, an ArgumentException from GetDictationId is not
            // caught here and reaches the caller.
            localCacheRepository.UndoCacheItemOperations(dictationCacheItems.GetDictationId(), dictationCacheItems);
        }

        /// <summary>
        /// Gets the cache items of dictation, for a given caheitem.
        /// </summary>
        /// <param name="cacheItem">cacheitem used to get all other cacheitems related to same dictation based on same dictation id.</param>
        /// <returns>
        /// List of cacheitems of the dictation.
        /// </returns>
        /// <exception cref="CacheItemNotFoundException">Thrown, when no matching cacheitem found in cache.</exception>
        public virtual CacheItemInfoWithHash[] GetCacheItemsOfDictation(CacheItemInfoWithoutId cacheItem)
        {
            Trace.LogEnter("LocalCacheHelper", "GetCacheItemsOfDictation", "{0}", cacheItem.FileName);

            ILocalCacheRepository localCacheRepository = ObjectFactory.GetInstance<ILocalCacheRepository, LocalCacheRepository>();

            var cachedItemsInfoOfDictation = localCacheRepository.GetCacheItemsOfDictation(cacheItem);

            // A null result from the repository becomes CacheItemNotFoundException, so this
            // overload never returns null.
            if (cachedItemsInfoOfDictation == null)
            {
                throw new CacheItemNotFoundException(cacheItem);
            }

            IEnumerable<CacheItemInfoWithHash> cacheItems = cachedItemsInfoOfDictation.Select(cacheItemChangeInfo => cacheItemChangeInfo.CacheItemInfoWithHash);
            return cacheItems.ToArray();
        }

        /// <summary>
        /// Gets the cache items of dictation, for a given dictation id.
        /// </summary>
        /// <param name="dictationId">cacheitem used to get all other cacheitems related to same dictation based on same dictation id.</param>
        /// <returns>
        /// List of cacheitems of the dictation.
        /// </returns>
        /// <exception cref="CacheItemNotFoundException">Thrown, when no matching cacheitem found in cache.</exception>
        public virtual CacheItemChangeInfo[] GetCacheItemsOfDictation(Guid dictationId)
        {
            Trace.LogEnter("LocalCacheHelper", "GetCacheItemsOfDictation", "{0}", dictationId);

            ILocalCacheRepository localCacheRepository = ObjectFactory.GetInstance<ILocalCacheRepository, LocalCacheRepository>();
            // Unlike the overload above, a null result from the repository is passed straight to
            // the caller.
            return localCacheRepository.GetCacheItemsOfDictation(dictationId);
        }

        /// <summary>
        /// Checks whether the given audio file exist in local or not.
        /// </summary>
        /// <param name="dictationFilePath">The dictation file path.</param>
        /// <param name="webDriveViewBase">The web drive view base.</param>
        /// <returns>True, if the audio file is found in local and it is same as the one it is supposed to be.</returns>
        public virtual bool IsAudioFileProperlyDownloaded(string dictationFilePath, IWebDriveViewBase webDriveViewBase)
        {
            Trace.LogEnter("LocalCacheHelper", "CheckIfAudioFileDownloadedAndResolveCacheConflict", "{0}", dictationFilePath);

            WebDriveUtility webDriveUtility = ObjectFactory.GetInstance<WebDriveUtility>(true);
            // The given path may name any file of the dictation. It is replaced by the audio
            // file's path before both the cache lookup and the disk check.
            dictationFilePath = webDriveUtility.GetAudioFileNameForDictation(dictationFilePath);
            return this.IsDictationFileProperlyDownloaded(dictationFilePath,
                webDriveUtility.ConstructDictationCacheItem(dictationFilePath, webDriveViewBase));
        }

        /// <summary>
        /// Checks whether the given document file exist in local or not.
        /// </summary>
        /// <param name="dictationFilePath">The dictation file path.</param>
        /// <param name="webDriveViewBase">The web drive view base.</param>
        /// <returns>True, of doc file is found in local and it is same as the one it is supposeto be, or else false.</returns>
        public virtual bool IsAttachedDocumentProperlyDownloaded(string dictationFilePath, IWebDriveViewBase webDriveViewBase)
        {
            Trace.LogEnter("LocalCacheHelper", "CheckIfAttachedDocumentDownloadedAndResolveCacheConflict", "{0}", dictationFilePath);

            WebDriveUtility webDriveUtility = ObjectFactory.GetInstance<WebDriveUtility>(true);
            string xmlFile = webDriveUtility.GetXMLFileNameForDictation(dictationFilePath);

            IDictationProperty xmlDocument = webDriveViewBase.CreateWebDriveDictationFromXml(xmlFile);
            // A dictation with no main document has nothing to download and counts as downloaded.
            if (!string.IsNullOrEmpty(xmlDocument.MainDocumentFileName))
            {
                ILocalCacheRepository localCacheRepository = ObjectFactory.GetInstance<ILocalCacheRepository, LocalCacheRepository>();
                // The document is expected in the same folder as the dictation file named in the
                // xml.
                string documentFilepath = Path.Combine(Path.GetDirectoryName(xmlDocument.DictationFileName), xmlDocument.MainDocumentFileName);
                return this.IsDictationFileProperlyDownloaded(documentFilepath, webDriveUtility.ConstructDictationCacheItem(documentFilepath, webDriveViewBase));
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is dictation document downloaded given dictation file path] [the specified dictation cache item].
        /// </summary>
        /// <param name="dictationFilePath">The dictation file path.</param>
        /// <param name="dictationCacheItem">The dictation cache item.</param>
        /// <returns>
        ///   <c>true</c> if [is dictation document downloaded given dictation file path] [the specified dictation cache item]; otherwise, <c>false</c>.
        /// </returns>
        public virtual bool IsDictationFileProperlyDownloaded(string dictationFilePath, CacheItemInfoWithoutId dictationCacheItem)
        {
            ILocalCacheRepository localCacheRepository = ObjectFactory.GetInstance<ILocalCacheRepository, LocalCacheRepository>();
            // A file on disk with no cache entry still returns false.
            if (localCacheRepository.DoesCacheItemExist(dictationCacheItem))
            {
                IOOperation ioOperation = ObjectFactory.GetInstance<IOOperation>();
                if (ioOperation.FileExists(dictationFilePath))
                {
                    return true;
                }
                else
                {
                    // A cache entry whose file is missing is removed, so the file counts as never
                    // downloaded. The method still returns false.
                    localCacheRepository.DeleteCacheItem(null, dictationCacheItem);
                }
            }

            return false;
        }

        /// <summary>
        /// Gets the dictation id of cache item.
        /// </summary>
        /// <param name="cacheItemId">The cache item id.</param>
        /// <returns>
        /// reference id of cache item.
        /// </returns>
        public Guid GetDictationIdOfCacheItem(CacheItemInfoWithoutId cacheItemId)
        {
            Trace.LogEnter("UIHelper", "GetDictationIdOfCacheItem");
            ILocalCacheRepository localCacheRepo = ObjectFactory.GetInstance<ILocalCacheRepository, LocalCacheRepository>();
            return localCacheRepo.GetDictationIdOfCacheItem(cacheItemId);
        }

        /// <summary>
        /// Adds the dictation to upload queue.
        /// </summary>
        /// <param name="dictationId">The dictation id.</param>
        /// <param name="accountName">The name of the account.</param>
        /// <param name="priority">The dictation upload priority.</param>
        public virtual void AddDictationToUploadQueue(Guid dictationId, string accountName, UploadPriority priority)
        {
            Trace.LogEnter("LocalCacheHelper", "AddDictationToUploadQueue", "dictationId = {0}, accountName = {1}, priority = {2}", dictationId, accountName, priority);
            // An empty id is rejected before the repository is touched.
            if (dictationId == Guid.Empty)
            {
                throw new ArgumentException("LocalCacheHelper.AddDictationToUploadQueue() : dictationId cannot be empty!");
            }

            ILocalCacheRepository localcacheRepository = ObjectFactory.GetInstance<ILocalCacheRepository, LocalCacheRepository>();
            // The queue time is local time, while SetBeginUploadStartedOfDictation stamps UTC. The
            // priority is stored as a byte, so UploadPriority values must fit in 0 to 255.
            localcacheRepository.AddCacheItemOfDictationToUploadQueue(dictationId, accountName, DateTime.Now, (byte)priority);
        }

        /// <summary>
        /// Removes the given dictation and all of its files from upload queue.
        /// </summary>
        /// <param name="dictationId">The dictation id.</param>
        public virtual void RemoveDictationFromUploadQueue(Guid dictationId)
        {
            Trace.LogEnter("LocalCacheHelper", "RemoveDictationFromUploadQueue", "{0}", dictationId);
            if (dictationId == Guid.Empty)
            {
                throw new ArgumentException("LocalCacheHelper.RemoveDictationFromUploadQueue() : dictationId cannot be empty!");
            }

            ILocalCacheRepository localcacheRepository = ObjectFactory.GetInstance<ILocalCacheRepository, LocalCacheRepository>();
            localcacheRepository.RemoveCacheItemOfDictationFromUploadQueue(dictationId);
        }

        /// <summary>
        /// Removes the given dictation and all of its files from upload queue, if the dictation attributes exists locally only
        /// </summary>
        /// <param name="dictationPath">The dictation path.</param>
        /// <param name="webDriveViewBase">The web drive view base.</param>
        public virtual void RemoveDictationFromUploadQueueIfExistsOnlyLocally(string dictationPath, IWebDriveViewBase webDriveViewBase)
        {
            Trace.LogEnter("LocalCacheHelper", "RemoveDictationFromUploadQueue", "{0}", dictationPath);

            ILocalCacheRepository localcacheRepository = ObjectFactory.GetInstance<ILocalCacheRepository, LocalCacheRepository>();

            WebDriveUtility webDriveUtility = ObjectFactory.GetInstance<WebDriveUtility>(true);
            // The dictation is identified by the cache item of its xml file, whichever of its
            // files dictationPath names.
            CacheItemInfoWithoutId cacheItemInfo = webDriveUtility.ConstructDictationCacheItem(webDriveUtility.GetXMLFileNameForDictation(dictationPath), webDriveViewBase);
            ILocalCacheRepository localCacheRepo = ObjectFactory.GetInstance<ILocalCacheRepository, LocalCacheRepository>();
            localCacheRepo.RemoveDictationFromUploadQueueIfExistsOnlyLocally(cacheItemInfo);
        }

        /// <summary>
        /// Gets the state of CacheItem in upload queue.
        /// </summary>
        /// <param name="dictationPath">The dictation path.</param>
        /// <param name="webDriveViewBase">The web drive view base.</param>
        /// <returns>State of cacheitem.</returns>
        public virtual CacheItemStateInUploadQueue GetCacheItemStateInUploadQueue(string dictationPath, IWebDriveViewBase webDriveViewBase)
        {
            Trace.LogEnter("LocalCacheHelper", "GetCacheItemStateInUploadQueue", "{0}", dictationPath);

            ILocalCacheRepository localCacheRepository = ObjectFactory.GetInstance<ILocalCacheRepository, LocalCacheRepository>();
            WebDriveUtility webDriveUtility = ObjectFactory.GetInstance<WebDriveUtility>(true);
            // The upload queue state is looked up through the xml file's cache item, whichever
            // file of the dictation dictationPath names.
            CacheItemInfoWithoutId cacheItemInfo = webDriveUtility.ConstructDictationCacheItem(webDriveUtility.GetXMLFileNameForDictation(dictationPath), webDriveViewBase);
            return localCacheRepository.GetCacheItemStateInUploadQueue(cacheItemInfo);
        }

        /// <summary>
        /// Determines whether the dictation in given dictation file path is already in upload queue.
        /// </summary>
        /// <param name="dictationPath">The dictation file path which is to be checked, if already in the upload queue.</param>
        /// <param name="webDriveViewBase">The web drive view base.</param>
        /// <returns>True, if the dictation is already in upload queue, else returns false.</returns>
        public virtual bool IsDictationInUploadQueue(string dictationPath, IWebDriveViewBase webDriveViewBase)
        {
            Trace.LogEnter("LocalCacheHelper", "IsDictationInUploadQueue", "{0}", dictationPath);

            return (this.GetCacheItemStateInUploadQueue(dictationPath, webDriveViewBase) != CacheItemStateInUploadQueue.NotInUploadQueue);
        }

        /// <summary>
        /// Determines whether the dictation in given dictation file path is already in upload queue.
        /// </summary>
        /// <param name="cacheItemInfo">Cacheitem of file, whose state in upload queue should be determined.</param>
        /// <returns>True, if the dictation is already in upload queue, else returns false.</returns>
        public virtual bool IsDictationInUploadQueue(CacheItemInfoWithoutId cacheItemInfo)
        {
            Trace.LogEnter("LocalCacheHelper", "IsDictationInUploadQueue");

            ILocalCacheRepository localCacheRepository = ObjectFactory.GetInstance<ILocalCacheRepository, LocalCacheRepository>();
            return (localCacheRepository.GetCacheItemStateInUploadQueue(cacheItemInfo) != CacheItemStateInUploadQueue.NotInUploadQueue);
        }

        /// <summary>
        /// Determines whether downloadable file path exceeding the length of max string length of Windows 7 OS, if it is download to application.
        /// </summary>
        /// <param name="cacheItemInfo">The cache item information.</param>
        /// <param name="localFolderPathWithHierarchy">The local folder path with hierarchy.</param>
        /// <returns>True, if file path is more than 260 characters, or else false.</returns>
        public virtual bool IsFilePathTooLongForDownload(CacheItemInfo cacheItemInfo, string localFolderPathWithHierarchy)
        {
            string localFilePath = Path.Combine(localFolderPathWithHierarchy, cacheItemInfo.FileName);
            // The check uses the path with ".tmp" appended, which is four characters longer than
            // the final path. Against the 260-character Windows limit, a final path of 257
            // characters gives 261 and is rejected, while 256 gives 260 and passes.
            string tempLocalFilePath = localFilePath + ".tmp";

            return tempLocalFilePath.Length > 260;
        }

        /// <summary>
        /// Resets cacheitems of a dictation, when upload started..
        /// </summary>
        /// <param name="dictationCacheItems">Cacheitems, to be resetted.</param>
        public virtual void SetBeginUploadStartedOfDictation(CacheItemInfo[] dictationCacheItems)
        {
            Trace.LogEnter("LocalCacheHelper", "SetBeginUploadStartedOfDictation");
            ILocalCacheRepository localCacheRepository = ObjectFactory.GetInstance<ILocalCacheRepository, LocalCacheRepository>();

            // One UTC timestamp is shared by all items, so every file of the dictation records the
            // same upload start.
            DateTime startUploadDateTime = DateTime.UtcNow;

            foreach (CacheItemInfo itemInfo in dictationCacheItems)
            {
                localCacheRepository.SetBeginUploadStartedOfCacheItem(itemInfo, startUploadDateTime);
            }
        }

        #endregion
    }
}
