namespace SpExec.WebDrive.Client.ViewModels.SingleDictationOperations
{
    using System;
    using System.Linq;
    using Zentevik.GALNENIA.SpeechExec;
    using Zentevik.GALNENIA.SpeechExec.Core;
    using SpExec.WebDrive.Client.Controllers;
    using SpExec.WebDrive.Client.Exceptions;
    using SpExec.WebDrive.Client.Helpers;
    using SpExec.WebDrive.Client.Interfaces;
    using SpExec.WebDrive.LocalCache.Model;

    /// <summary>
    /// Class AttachDetachDocumentVM
    /// </summary>
    public class AttachDetachDocumentVM : SingleDictationOperationVMBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AttachDetachDocumentVM"/> class.
        /// </summary>
        public AttachDetachDocumentVM(IAttachDetachDocumentView attachDetachDocumentView)
            : base(attachDetachDocumentView)
        {
           Trace.LogEnter();
        }

        /// <summary>
        /// Does the operation.
        /// </summary>
        /// <param name="dictationFilePath">The dictation Path.</param>
        /// <param name="operationType">Type of the operation.</param>
        /// <returns></returns>
        public bool DoAttachDetach(string dictationFilePath, DocumentOperationType operationType)
        {
            Trace.LogEnter(dictationFilePath);
            // Each operation type maps to an offline and an online handler, and both are handed to
            // DoOperation together. Only Attach, Detach and Synchronize assign them.
            Func<string, bool> offlineOperation = null;
            Func<string, bool> onlineOperation = null;

            switch (operationType)
            {
                case DocumentOperationType.Attach:
                    offlineOperation = this.OfflineAttachFunction;
                    onlineOperation = this.OnlineAttachFunction;
                    break;

                case DocumentOperationType.Detach:
                    offlineOperation = this.OfflineDetachFunction;
                    onlineOperation = this.OnlineDetachFunction;
                    break;

                case DocumentOperationType.Synchronize:
                    offlineOperation = this.OfflineSynchronizeFunction;
                    onlineOperation = this.OnlineSynchronizeFunction;
                    break;
            }

            return this.DoOperation(dictationFilePath, offlineOperation, onlineOperation);
        }

        /// <summary>
        /// Attach document offlinely.
        /// </summary>
        /// <param name="dictationFilePath">The dictation Path.</param>
        /// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
        public bool OfflineAttachFunction(string dictationFilePath)
        {
            Trace.LogEnter(dictationFilePath);
            LocalCacheHelper localCacheHelper = ObjectFactory.GetInstance<LocalCacheHelper>(true);
            MainController controller = ObjectFactory.GetInstance<MainController>();

            // Calculate hash of XML and Audio file.
            var cacheItemsRecalculated = controller.CreateCacheItemsOfDictation(
                dictationFilePath, this._webDriveViewBase, RecalculateHashFileTypes.Xml | RecalculateHashFileTypes.Audio);

            // Only attach document to a newly created dictation that is not uploaded to cloud yet.
            if (localCacheHelper.IsNewlyCreatedDictation(cacheItemsRecalculated))
            {
                // The attach runs only after the newly-created check, so a dictation already in
                // the cloud is never changed offline. The XML and audio hashes above were taken
                // before this attach.
                bool result = (this._webDriveViewBase as IAttachDetachDocumentView).AttachDocument(dictationFilePath);
                if (!result)
                {
                    // When the view reports that nothing was attached, nothing is queued.
                    return false;
                }

                // Calculate hash of document file to be uploaded.
                WebDriveUtility webDriveUtility = ObjectFactory.GetInstance<WebDriveUtility>();
                // This path is derived from the recalculated items, and the document item below is
                // read from the XML at this path.
                string dictationFilePathToUpload = webDriveUtility.GetProperlyCasedDictationFilePath(
                    dictationFilePath, cacheItemsRecalculated, this._webDriveViewBase);

                var cacheItemOfDocument = controller.GetCacheItemOfAttachedDocumentFromXMLFile(
                    dictationFilePathToUpload, this._webDriveViewBase);

                if (cacheItemOfDocument == null)
                {
                    // A successful attach must leave a document reference in the XML. Without one,
                    // the dictation is not queued and the call throws.
                    throw new InvalidOperationException(Properties.Resources.ErrorAttachedDocumentMissing);
                }

                CacheItemInfoWithHash[] newCacheItems = null;

                // If the cache item of document is already changed in XML file or both XML and document are hashed, update it.
                if (cacheItemsRecalculated.Contains(cacheItemOfDocument, new CacheItemInfoWithHashEqualityComparer()))
                {
                    // If an equal document item is already in the set, the set is queued
                    // unchanged. Otherwise the document item is added or replaces the old one.
                    newCacheItems = cacheItemsRecalculated;
                }
                else
                {
                    newCacheItems = webDriveUtility.AddNewOrReplaceExistingAttachedDocCacheItem(cacheItemsRecalculated, cacheItemOfDocument);
                }

                // Offline, the change is only queued and never uploaded here.
                controller.AddDictationToUploadQueue(newCacheItems, this._webDriveViewBase.UserName, UploadPriority.Medium);
                return true;
            }

            // A dictation that is no longer newly created cannot be changed offline.
            throw new OfflineModeException();
        }

        /// <summary>
        /// Attach document online.
        /// </summary>
        /// <param name="dictationFilePath">The dictation Path.</param>
        /// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
        public bool OnlineAttachFunction(string dictationFilePath)
        {
            Trace.LogEnter(dictationFilePath);
            WebDriveUtility webDriveUtility = ObjectFactory.GetInstance<WebDriveUtility>();

            this._webDriveViewBase.UpdateProgressText(
                    string.Format(
                        Properties.Resources.ApplyingChangesOnDictation,
                        System.IO.Path.GetFileName(dictationFilePath)));

            var controller = ObjectFactory.GetInstance<MainController>();
            // Online, the attach runs before hashing, so the XML hash covers the XML as changed by
            // the attach.
            bool result = (this._webDriveViewBase as IAttachDetachDocumentView).AttachDocument(dictationFilePath);
            if (!result)
            {
                return false;
            }

            var cacheItemsRecalculated = controller.CreateCacheItemsOfDictation(
                dictationFilePath, this._webDriveViewBase, RecalculateHashFileTypes.Xml | RecalculateHashFileTypes.Audio);

            // Calculate hash of document file to be uploaded.
            string dictationFilePathToUpload = webDriveUtility.GetProperlyCasedDictationFilePath(
                dictationFilePath, cacheItemsRecalculated, this._webDriveViewBase);

            var cacheItemOfDocument = controller.GetCacheItemOfAttachedDocumentFromXMLFile(
                dictationFilePathToUpload, this._webDriveViewBase);

            if (cacheItemOfDocument == null)
            {
                throw new InvalidOperationException(Properties.Resources.ErrorAttachedDocumentMissing);
            }

            CacheItemInfoWithHash[] newCacheItems = null;

            // If the cache item of document is already changed in XML file or both XML and document are hashed, update it.
            if (cacheItemsRecalculated.Contains(cacheItemOfDocument, new CacheItemInfoWithHashEqualityComparer()))
            {
                newCacheItems = cacheItemsRecalculated;
            }
            else
            {
                newCacheItems = webDriveUtility.AddNewOrReplaceExistingAttachedDocCacheItem(cacheItemsRecalculated, cacheItemOfDocument);
            }

            // Online attach also queues the upload instead of uploading directly, unlike online
            // detach.
            controller.AddDictationToUploadQueue(newCacheItems, this._webDriveViewBase.UserName, UploadPriority.Medium);
            return true;
        }

        /// <summary>
        /// Detach document offlinely.
        /// </summary>
        /// <param name="dictationFilePath">The dictation Path.</param>
        /// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
        public bool OfflineDetachFunction(string dictationFilePath)
        {
            Trace.LogEnter(dictationFilePath);
            LocalCacheHelper localCacheHelper = ObjectFactory.GetInstance<LocalCacheHelper>(true);
            var controller = ObjectFactory.GetInstance<MainController>();
            // The document hash is included here, unlike attach, because the document is still
            // present before the detach.
            var cacheItemsRecalculated = controller.CreateCacheItemsOfDictation(
                dictationFilePath, this._webDriveViewBase, RecalculateHashFileTypes.Xml | RecalculateHashFileTypes.Audio | RecalculateHashFileTypes.Document);

            // Only detach document to a newly created dictation that is not uploaded to cloud yet.
            if (localCacheHelper.IsNewlyCreatedDictation(cacheItemsRecalculated))
            {
                (this._webDriveViewBase as IAttachDetachDocumentView).DetachDocument(dictationFilePath);
                cacheItemsRecalculated = controller.CreateCacheItemsOfDictation(
                    dictationFilePath, this._webDriveViewBase, RecalculateHashFileTypes.Xml | RecalculateHashFileTypes.Audio);
                // The change is written only to the local cache under the dictation id; no upload
                // is queued.
                localCacheHelper.UpdateDictationInLocalCache(cacheItemsRecalculated.GetDictationId(), cacheItemsRecalculated);
                return true;
            }

            throw new OfflineModeException();
        }

        /// <summary>
        /// Detach document online.
        /// </summary>
        /// <param name="dictationFilePath">The dictation Path.</param>
        /// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
        public bool OnlineDetachFunction(string dictationFilePath)
        {
            Trace.LogEnter(dictationFilePath);

            this._webDriveViewBase.UpdateProgressText(
                    string.Format(
                        Properties.Resources.ApplyingChangesOnDictation,
                        System.IO.Path.GetFileName(dictationFilePath)));

            (this._webDriveViewBase as IAttachDetachDocumentView).DetachDocument(dictationFilePath);
            // The detach runs before the cache items are built, so the items describe the
            // dictation without its document.
            var controller = ObjectFactory.GetInstance<MainController>();

            // No need to recalculate xml and audio hashes.
            var cacheItemsRecalculated = controller.CreateCacheItemsOfDictation(
                dictationFilePath, this._webDriveViewBase, RecalculateHashFileTypes.None);

            // Online detach uploads directly rather than through the upload queue.
            controller.UploadDictation(cacheItemsRecalculated, this._webDriveViewBase);
            return true;
        }

        /// <summary>
        /// Synchronize document offlinely.
        /// </summary>
        /// <param name="dictationFilePath">The dictation Path.</param>
        /// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
        public bool OfflineSynchronizeFunction(string dictationFilePath)
        {
            Trace.LogEnter(dictationFilePath);
            LocalCacheHelper localCacheHelper = ObjectFactory.GetInstance<LocalCacheHelper>();

            // Synchronize document offlinely will succeed if and only if document is complete.
            if (localCacheHelper.IsAttachedDocumentProperlyDownloaded(dictationFilePath, this._webDriveViewBase))
            {
                // Offline synchronize fetches nothing. It succeeds only when the document is
                // already fully present locally.
                return true;
            }

            throw new OfflineModeException();
        }

        /// <summary>
        /// Synchronize document online.
        /// </summary>
        /// <param name="dictationFilePath">The dictation Path.</param>
        /// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
        public bool OnlineSynchronizeFunction(string dictationFilePath)
        {
            Trace.LogEnter(dictationFilePath);
            WebDriveUtility webDriveUtility = ObjectFactory.GetInstance<WebDriveUtility>();

            // Only the document file type is requested.
            string obtainedFileName = webDriveUtility.ObtainMissingDictationFiles(
                dictationFilePath, this._webDriveViewBase, true, GetWebDriveFileTypes.Document);

            // A null or empty file name is treated as the dictation having been deleted. This is
            // reported to the user and returns false rather than throwing.
            if (string.IsNullOrEmpty(obtainedFileName))
            {
                this._webDriveViewBase.ShowErrorDialog(Properties.Resources.ErrorDictationDeleted);
                return false;
            }

            return true;
        }
    }
}
