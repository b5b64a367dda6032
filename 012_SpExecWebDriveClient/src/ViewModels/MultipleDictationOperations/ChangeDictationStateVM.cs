namespace SpExec.WebDrive.Client.ViewModels.MultipleDictationOperations
{
    using System;
    using System.IO;
    using Zentevik.GALNENIA.SpeechExec.Core;
    using SpExec.WebDrive.Client.Controllers;
    using SpExec.WebDrive.Client.Exceptions;
    using SpExec.WebDrive.Client.Helpers;
    using SpExec.WebDrive.Client.Interfaces;
    using SpExec.WebDrive.Client.Properties;
    using SpExec.WebDrive.LocalCache.Model;

    /// <summary>
    /// Class ChangeDictationStateVM.
    /// </summary>
    public class ChangeDictationStateVM : MultipleDictationOperationVMBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeDictationStateVM"/> class.
        /// </summary>
        public ChangeDictationStateVM(IChangeDictationStateView changeDictationStateView)
            : base(changeDictationStateView)
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter();
        }

        /// <summary>
        /// Sets the dictation state.
        /// </summary>
        /// <param name="dictationFilePath">The dictation path.</param>
        /// <param name="addToUploadQueue">Whether to add to upload queue or upload directly.</param>
        /// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
        public bool SetDictationState(string dictationFilePath, bool addToUploadQueue)
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter(dictationFilePath, addToUploadQueue);
            try
            {
                IChangeDictationStateView changeDictationStateView = this._webDriveViewBase as IChangeDictationStateView;
                var webDriveUtility = ObjectFactory.GetInstance<WebDriveUtility>(true);

                // if the file is not a webdrive file, we should not try to send it to the backend.
                if (!webDriveUtility.IsWebDrivePath(dictationFilePath))
                {
                    // A path outside WebDrive only has its state changed locally; nothing is
                    // hashed, cached or uploaded.
                    changeDictationStateView.SetDictationState(dictationFilePath);
                    return true;
                }

                var controller = ObjectFactory.GetInstance<MainController>(true);
                CacheItemInfoWithHash[] cacheItemsRecalculated = null;

                // In both the queued and the direct path, the state is written to the XML before
                // hashing, so the hash covers the new state_id and state_text.
                if (addToUploadQueue)
                {
                    this._webDriveViewBase.UpdateProgressText(
                        string.Format(Resources.ChangingStateOfDictation, Path.GetFileName(dictationFilePath)));

                    // Add xml, audio and document to upload queue.
                    // The fields state_id and state_text of XML must be updated before uploading.
                    changeDictationStateView.SetDictationState(dictationFilePath);
                    
                    // Calculate hash of dictation to be uploaded.
                    cacheItemsRecalculated = controller.CreateCacheItemsOfDictation(
                        dictationFilePath, this._webDriveViewBase, RecalculateHashFileTypes.Xml | RecalculateHashFileTypes.Audio | RecalculateHashFileTypes.Document);

                    // The queued path is taken regardless of the connection state.
                    controller.AddDictationToUploadQueue(cacheItemsRecalculated, changeDictationStateView.UserName, UploadPriority.Medium);
                }
                else
                {
                    // If client is online, try to upload XML directly. Otherwise, upload it when client is online.
                    if (ObjectFactory.GetInstance<ConnectionManager>().IsOffline)
                    {
                        // Offline, the newly-created check comes before the XML is touched, so a
                        // dictation already in the cloud keeps its state.
                        LocalCacheHelper localCacheHelper = ObjectFactory.GetInstance<LocalCacheHelper>(true);

                        // Calculate hash of dictation to be uploaded.
                        cacheItemsRecalculated = controller.CreateCacheItemsOfDictation(
                            dictationFilePath, this._webDriveViewBase, RecalculateHashFileTypes.Xml | RecalculateHashFileTypes.Audio | RecalculateHashFileTypes.Document);

                        // Only change dictation state to a newly created dictation that is not uploaded to cloud yet.
                        if (localCacheHelper.IsNewlyCreatedDictation(cacheItemsRecalculated))
                        {
                            // The fields state_id and state_text of XML must be updated before updating local cache.
                            changeDictationStateView.SetDictationState(dictationFilePath);
                            localCacheHelper.UpdateDictationInLocalCache(cacheItemsRecalculated.GetDictationId(), cacheItemsRecalculated);
                            return true;
                        }

                        // This exception is caught below and passed to HandleExceptions, so the
                        // caller sees false.
                        throw new OfflineModeException();
                    }

                    this._webDriveViewBase.UpdateProgressText(
                        string.Format(Resources.ChangingStateOfDictation, Path.GetFileName(dictationFilePath)));

                    // The fields state_id and state_text of XML must be updated before uploading.
                    changeDictationStateView.SetDictationState(dictationFilePath);

                    // Calculate hash of dictation to be uploaded.
                    cacheItemsRecalculated = controller.CreateCacheItemsOfDictation(
                        dictationFilePath, this._webDriveViewBase, RecalculateHashFileTypes.Xml | RecalculateHashFileTypes.Audio | RecalculateHashFileTypes.Document);

                    // Hashes are recalculated for the XML, audio and document, but only the
                    // modified XML is uploaded.
                    controller.UploadModifiedXML(cacheItemsRecalculated, this._webDriveViewBase);
                }
            }
            catch (Exception exp)
            {
                // Any failure, including the offline refusal above, is passed to HandleExceptions
                // here and turns into false.
                this._webDriveViewBase.HandleExceptions(exp);
                return false;
            }

            return true;
        }
    }
}
