/*
 * Renames a dictation and brings the local cache and the server in step with the new name. With
 * addToUploadQueueAfterRename, Rename goes straight to OnlineFunction and queues the upload
 * without trying to connect; otherwise it tries to go online and then renames offline or online
 * depending on ConnectionManager.IsOffline. Offline, only a dictation that LocalCacheHelper
 * reports as newly created may be renamed, with its cache entry updated in place; any other
 * dictation raises OfflineModeException. Every exception reaches Rename, which passes it to the
 * view's HandleExceptions and returns false, while success returns true.
 */
using System;
using System.IO;
using System.Linq;
using Zentevik.GALNENIA.SpeechExec.Core;
using SpExec.WebDrive.Client.Controllers;
using SpExec.WebDrive.Client.Exceptions;
using SpExec.WebDrive.Client.Helpers;
using SpExec.WebDrive.Client.Interfaces;
using SpExec.WebDrive.Client.WebDriveServer;
using SpExec.WebDrive.LocalCache.Model;
using Trace = Zentevik.GALNENIA.SpeechExec.Trace;
using SpExec.WebDrive.Client.Properties;

namespace SpExec.WebDrive.Client.ViewModels.SingleDictationOperations
{
    public class RenameDictationVM : SingleDictationOperationVMBase
    {
        public RenameDictationVM(IWebDriveViewBase renameDictationView)
            : base(renameDictationView)
        {
            Trace.LogEnter("RenameDictationVM", "RenameDictationVM");
        }

        public bool Rename(string dictationFilePath, string newDictationFilePath, bool addToUploadQueueAfterRename)
        {
            Trace.LogEnter("RenameDictationVM", "Rename", "{0}, {1}", dictationFilePath, newDictationFilePath, addToUploadQueueAfterRename);
            try
            {
                // The queueing path skips the connect attempt entirely and never takes the offline
                // branch.
                if (addToUploadQueueAfterRename)
                    return OnlineFunction(dictationFilePath, newDictationFilePath, true);

                _webDriveViewBase.UpdateProgressText(Resources.ConnectingToWebDrive);
                MainController mainController = ObjectFactory.GetInstance<MainController>();
                mainController.TryGoOnline(_webDriveViewBase, ErrorHandlingType.ShowOnlyConnectionErrors, true);
                // The offline state is read after TryGoOnline, so a failed connect leads to the
                // offline rename rather than straight to an error.
                if (ObjectFactory.GetInstance<ConnectionManager>(false).IsOffline)
                    return OfflineFunction(dictationFilePath, newDictationFilePath);
                else
                    return OnlineFunction(dictationFilePath, newDictationFilePath, false);
            }
            catch (Exception ex)
            {
                _webDriveViewBase.HandleExceptions(ex);
                return false;
            }
        }

        /// <summary>
        /// Cache items are built from the old path, with XML, audio and document hashes
        /// recalculated, before the files are renamed; they supply the dictation id and the input
        /// for the newly-created test.
        /// </summary>
        public virtual bool OfflineFunction(string dictationFilePath, string newDictationFilePath)
        {
            Trace.LogEnter("RenameDictationVM", "OfflineFunction", "{0}", dictationFilePath);
            LocalCacheHelper localCacheHelper = ObjectFactory.GetInstance<LocalCacheHelper>(false);
            MainController mainController = ObjectFactory.GetInstance<MainController>(false);
            CacheItemInfoWithHash[] cacheFilesOfDictation = mainController.CreateCacheItemsOfDictation(dictationFilePath, _webDriveViewBase,
                RecalculateHashFileTypes.Xml | RecalculateHashFileTypes.Audio | RecalculateHashFileTypes.Document);
            if (localCacheHelper.IsNewlyCreatedDictation(cacheFilesOfDictation))
            {
                //Rename dictation (and check if hash was changed, because files only existed in the XML destination folder)
                _webDriveViewBase.RenameDictation(dictationFilePath, newDictationFilePath);

                // After the rename, the target path is derived from newDictationFilePath and the
                // old items, and the cache update items are built from it with all three hashes
                // recalculated again; RefreshTargetDictationIfNeeded may replace that array
                // through its ref parameter.
                string properTargetFilePath = ObjectFactory.GetInstance<WebDriveUtility>(false).GetProperlyCasedDictationFilePath(newDictationFilePath, cacheFilesOfDictation, _webDriveViewBase);
                CacheItemInfoWithHash[] itemsToUpdateInCache = mainController.CreateCacheItemsOfDictation(properTargetFilePath, _webDriveViewBase,
                    RecalculateHashFileTypes.Xml | RecalculateHashFileTypes.Audio | RecalculateHashFileTypes.Document);
                ObjectFactory.GetInstance<WebDriveUtility>(false).RefreshTargetDictationIfNeeded(cacheFilesOfDictation, newDictationFilePath, ref itemsToUpdateInCache, _webDriveViewBase);

                // The cache entry keeps the dictation id taken from the old items, so the renamed
                // files stay under the same dictation.
                localCacheHelper.UpdateDictationInLocalCache(cacheFilesOfDictation.GetDictationId(), itemsToUpdateInCache, false, false);
                return true;
            }
            throw new OfflineModeException();
        }

        /// <summary>
        /// Renames the files through the view first, then builds items for the old path without any
        /// hash recalculation; these give the dictation id and are passed to the casing and refresh
        /// helpers, while the items for the new path get all three hashes recalculated.
        /// </summary>
        public virtual bool OnlineFunction(string dictationFilePath, string newDictationFilePath, bool addToUploadQueueAfterRename)
        {
            Trace.LogEnter("RenameDictationVM", "OnlineFunction", "{0}", dictationFilePath);
            _webDriveViewBase.UpdateProgressText(string.Format(Resources.RenamingDictation, Path.GetFileName(dictationFilePath), Path.GetFileName(newDictationFilePath)));
            _webDriveViewBase.RenameDictation(dictationFilePath, newDictationFilePath);
            MainController mainController = ObjectFactory.GetInstance<MainController>(false);
            CacheItemInfoWithHash[] cacheFilesOfDictation = mainController.CreateCacheItemsOfDictation(dictationFilePath, _webDriveViewBase,
                RecalculateHashFileTypes.None);
            string properTargetFilePath = ObjectFactory.GetInstance<WebDriveUtility>(false).GetProperlyCasedDictationFilePath(newDictationFilePath, cacheFilesOfDictation, _webDriveViewBase);
            CacheItemInfoWithHash[] itemsToUpdateInCache = mainController.CreateCacheItemsOfDictation(properTargetFilePath, _webDriveViewBase, RecalculateHashFileTypes.Xml | RecalculateHashFileTypes.Audio | RecalculateHashFileTypes.Document);
            ObjectFactory.GetInstance<WebDriveUtility>(false).RefreshTargetDictationIfNeeded(cacheFilesOfDictation, newDictationFilePath, ref itemsToUpdateInCache, _webDriveViewBase);
            // When queueing, the upload is added with High priority under the view's user name;
            // otherwise MainController uploads the renamed dictation directly. Exceptions from
            // either call reach Rename.
            if (addToUploadQueueAfterRename)
            {
                //this will submit the files from cache
                mainController.AddDictationToUploadQueueWithNewName(cacheFilesOfDictation.GetDictationId(), _webDriveViewBase.UserName, itemsToUpdateInCache,
                    LocalCache.Model.UploadPriority.High);
            }
            else
            {
                mainController.UploadDictationWithNewName(cacheFilesOfDictation.GetDictationId(), itemsToUpdateInCache, _webDriveViewBase, false);
            }
            return true;
        }
    }
}
