/*
 * Resolves a clash between a locally changed dictation and its server copy. The first way,
 * TakeServerVersion, drops the local changes and syncs the dictation's files from the server. The
 * second way, SaveAsNewDictation, does the same and then uploads the local dictation again under a
 * new path. Both use the state captured by the constructor. Each helper and the controller are
 * fetched from ObjectFactory on every call.
 */
using System;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Core;
using SpExec.WebDrive.Client.Controllers;
using SpExec.WebDrive.Client.Helpers;
using SpExec.WebDrive.Client.Interfaces;
using SpExec.WebDrive.LocalCache.Model;

namespace SpExec.WebDrive.Client.ErrorHandling
{
    public class DictationConflictResolver
    {
        #region Fields

        /// <summary>
        /// Dictation cache items with pending local operations. TakeServerVersion undoes these
        /// items, and SaveAsNewDictation passes them on to build the new upload.
        /// </summary>
        private CacheItemInfoWithHash[] _pendingDictationCacheItems;
        private Guid _webFolderId;
        /// <summary>
        /// These two server file lists are handed unchanged to SynchronizeDictationFilesFromServer.
        /// </summary>
        private WebDriveServer.WebDriveFileInfoWithDictationId[] _filesToDownload;
        private WebDriveServer.WebDriveFileInfoWithHash[] _filesToDelete;
        private IWebDriveViewBase _commonWebDriveView;

        #endregion // Fields

        #region .ctor

        public DictationConflictResolver(CacheItemInfoWithHash[] pendingDictationCacheItems, Guid webFolderId, WebDriveServer.WebDriveFileInfoWithDictationId[] filesToDownload, WebDriveServer.WebDriveFileInfoWithHash[] filesToDelete, IWebDriveViewBase commonWebDriveView)
        {
            Trace.LogEnter("DictationConflictResolver", "DictationConflictResolver");

            _pendingDictationCacheItems = pendingDictationCacheItems;
            _webFolderId = webFolderId;
            _filesToDownload = filesToDownload;
            _filesToDelete = filesToDelete;
            _commonWebDriveView = commonWebDriveView;
        }

        #endregion // .ctor

        #region Methods

        /// <summary>
        /// When renameExistingDictation is true, the upload goes through
        /// UploadDictationWithNewName, keyed by the original dictation id. Otherwise it goes
        /// through a plain UploadDictation.
        /// </summary>
        public virtual void SaveAsNewDictation(string newDictationFilePath, bool renameExistingDictation = false)
        {
            Trace.LogEnter("DictationConflictResolver", "SaveAsNewDictation");

            // Runs first, so the pending local operations are undone and the server files are
            // synced before the new cache items are built and uploaded.
            TakeServerVersion();

            var mainController = ObjectFactory.GetInstance<MainController>();

            var webDriveUtility = ObjectFactory.GetInstance<WebDriveUtility>();
            // The new path and the pending items go to WebDriveUtility, and its result, not the
            // raw pending items, is what the cache items are built from.
            var pendingDictationCacheItemsWithThePreferedCasing = webDriveUtility.GetProperlyCasedDictationFilePath(newDictationFilePath, _pendingDictationCacheItems, _commonWebDriveView);

            // Create updated cache items
            var cacheItems = mainController.CreateCacheItemsOfDictation(pendingDictationCacheItemsWithThePreferedCasing, _commonWebDriveView, RecalculateHashFileTypes.Xml | RecalculateHashFileTypes.Audio | RecalculateHashFileTypes.Document);

            // Upload the updated cache items
            if (renameExistingDictation)
            {
                // The dictation id is read from the original pending items, not from the newly
                // created cache items.
                mainController.UploadDictationWithNewName(_pendingDictationCacheItems.GetDictationId(), cacheItems, _commonWebDriveView, false);
            }
            else
            {
                mainController.UploadDictation(cacheItems, _commonWebDriveView, false);
            }
        }

        /// <summary>
        /// Reverts the local pending cache operations, then pulls the server's files for this
        /// dictation into the local cache.
        /// </summary>
        public virtual void TakeServerVersion()
        {
            Trace.LogEnter("DictationConflictResolver", "TakeServerVersion");

            var localCacheHelper = ObjectFactory.GetInstance<LocalCacheHelper>();
            var synchronizationHelper = ObjectFactory.GetInstance<SynchronizationHelper>();

            // Undo local changes of dictation
            localCacheHelper.UndoPendingCacheOperationOfDictation(_pendingDictationCacheItems);

            // Refresh dictation cache items from SE Live Server
            var webDriveFileTypes = GetWebDriveFileTypes.Xml | GetWebDriveFileTypes.Audio | GetWebDriveFileTypes.Document;
            // Only XML, audio and document files are requested, which matches the hash types
            // recalculated in SaveAsNewDictation.
            synchronizationHelper.SynchronizeDictationFilesFromServer(_filesToDownload, _filesToDelete, _webFolderId, _commonWebDriveView, webDriveFileTypes);
        }

        #endregion // Methods
    }
}
