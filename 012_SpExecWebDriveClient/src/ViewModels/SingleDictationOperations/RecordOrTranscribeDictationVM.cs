/*
 * Runs the web drive side of recording or transcribing a single dictation, with each public method
 * wrapping one step in a try block that reports errors through the view and returns false.
 * SynchronizeSourceDictation, CheckOut, Delete and Cancel first try to go online and then branch
 * on the connection manager's offline flag. Offline, work is limited to the local cache and may
 * end in OfflineModeException; online, missing files are fetched and changes are sent to the
 * server. FinishOrSuspend and its renaming variant place cache items in the upload queue instead.
 * Delete and Cancel share DoOperation, which carries out only those two operation types.
 */
namespace SpExec.WebDrive.Client.ViewModels.SingleDictationOperations
{
    using System;
    using System.IO;
    using System.Linq;
    using Zentevik.GALNENIA.SpeechExec.Core;
    using SpExec.WebDrive.Client.Controllers;
    using SpExec.WebDrive.Client.Exceptions;
    using SpExec.WebDrive.Client.Helpers;
    using SpExec.WebDrive.Client.Interfaces;
    using SpExec.WebDrive.Client.Properties;
    using SpExec.WebDrive.LocalCache.Model;
    using Model = SpExec.WebDrive.LocalCache.Model;
    using Trace = Zentevik.GALNENIA.SpeechExec.Trace;

    /// <summary>
    /// RecordOrTranscribeDictation input model to operate with the dictation file.
    /// </summary>
    public class RecordOrTranscribeDictationVM
    {
        #region VARIABLES

        /// <summary>
        /// View to interact with view component(RecordOrTranscribeDictation).
        /// </summary>
        private IRecordOrTranscribeDictationView _recordOrTranscribeDictationView;

        #endregion

        /// <summary>
        /// Initializes a new instance of the RecordOrTranscribeDictationVM class.
        /// </summary>
        /// <param name="recordOrTranscribeDictationView">To interact with view component(RecordOrTranscribeDictation).</param>
        public RecordOrTranscribeDictationVM(IRecordOrTranscribeDictationView recordOrTranscribeDictationView)
        {
            Trace.LogEnter("RecordOrTranscribeDictationVM", "RecordOrTranscribeDictationVM");
            // The view is the single channel for progress text, error dialogs, exception handling
            // and flags such as SimplePlayerRequested and IsCheckOutStopped.
            this._recordOrTranscribeDictationView = recordOrTranscribeDictationView;
        }

        /// <summary>
        /// Synchronizes the source dictation with exception handling.
        /// </summary>
        /// <param name="dictationFilePath">The dictation file path.</param>
        /// <returns>Returns true if Source dictation is synced</returns>
        public bool SynchronizeSourceDictation(string dictationFilePath)
        {
            Trace.LogEnter("RecordOrTranscribeDictationVM", "SynchronizeSourceDictation", "{0}", dictationFilePath);
            try
            {   
                _recordOrTranscribeDictationView.UpdateProgressText(Resources.ConnectingToWebDrive);
                var mainController =  ObjectFactory.GetInstance<MainController>(true);
                // Going online is attempted before the IsOffline check, so the branch reflects the
                // connection after that attempt.
                mainController.TryGoOnline(_recordOrTranscribeDictationView, ErrorHandlingType.ShowOnlyConnectionErrors, true);
                if (ObjectFactory.GetInstance<SpExec.WebDrive.Client.Controllers.ConnectionManager>(false).IsOffline)
                {
                    var localCacheHelper = ObjectFactory.GetInstance<LocalCacheHelper>(true);
                    // Offline, a dictation whose audio file is not fully downloaded cannot be
                    // synchronized; the OfflineModeException is caught below, passed to the view,
                    // and the method returns false.
                    if (!localCacheHelper.IsAudioFileProperlyDownloaded(dictationFilePath, _recordOrTranscribeDictationView))
                    {
                        throw new OfflineModeException();
                    }
                    
                    // The cache items are built with XML, audio and document hashes recalculated,
                    // and they decide whether the dictation counts as newly created.
                    var cacheItems = mainController.CreateCacheItemsOfDictation(dictationFilePath, _recordOrTranscribeDictationView, Controllers.RecalculateHashFileTypes.Xml | RecalculateHashFileTypes.Audio | RecalculateHashFileTypes.Document);
                    if (!localCacheHelper.IsNewlyCreatedDictation(cacheItems))
                    {
                        // An existing dictation is not refused offline; the view is asked to use
                        // the simple player instead, and the method still returns true.
                        _recordOrTranscribeDictationView.SimplePlayerRequested = true;
                    }
                }
                else 
                {
                    // Online, missing files are fetched with true as the third argument, where
                    // CheckOut passes false; an empty returned path leads to the
                    // ErrorDictationDeleted dialog and false.
                    dictationFilePath = ObjectFactory.GetInstance<WebDriveUtility>(true).ObtainMissingDictationFiles(dictationFilePath, _recordOrTranscribeDictationView, true, GetWebDriveFileTypes.Xml | GetWebDriveFileTypes.Audio | GetWebDriveFileTypes.Document);

                    if (string.IsNullOrEmpty(dictationFilePath))
                    {
                        _recordOrTranscribeDictationView.ShowErrorDialog(Resources.ErrorDictationDeleted);
                        return false;
                    }
                }
            }
            catch (Exception err)
            {
                _recordOrTranscribeDictationView.HandleExceptions(err);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks out the dictation with exception handling.
        /// </summary>
        /// <param name="dictationFilePath">The dictation file path.</param>
        /// <returns>Returns true if dictation is checked out successfully</returns>
        public bool CheckOut(string dictationFilePath)
        {
            Trace.LogEnter("RecordOrTranscribeDictationVM", "CheckOut", "{0}", dictationFilePath);
            try
            {
                // Progress starts with the connection message; the online branch later switches to
                // PreparingDictationToEdit with the file name.
                _recordOrTranscribeDictationView.UpdateProgressText(Resources.ConnectingToWebDrive);
                var mainController = ObjectFactory.GetInstance<MainController>(true);
                mainController.TryGoOnline(_recordOrTranscribeDictationView, ErrorHandlingType.ShowOnlyConnectionErrors, true);

                // The cache items are built before the offline check because the offline branch
                // uses them; online they are rebuilt after fetching, because the returned path
                // replaces dictationFilePath.
                var cacheItems = mainController.CreateCacheItemsOfDictation(dictationFilePath, _recordOrTranscribeDictationView, Controllers.RecalculateHashFileTypes.Xml | RecalculateHashFileTypes.Audio | RecalculateHashFileTypes.Document);

                if (ObjectFactory.GetInstance<SpExec.WebDrive.Client.Controllers.ConnectionManager>(false).IsOffline)
                {
                    var localCacheHelper = ObjectFactory.GetInstance<LocalCacheHelper>(true);
                    // Offline, only a newly created dictation can be checked out, by writing its
                    // items back to the local cache; any other dictation raises
                    // OfflineModeException.
                    if (localCacheHelper.IsNewlyCreatedDictation(cacheItems))
                    {
                        localCacheHelper.UpdateDictationInLocalCache(cacheItems.GetDictationId(), cacheItems, false, false);
                    }
                    else
                    {
                        throw new OfflineModeException();
                    }
                }
                else
                {
                    dictationFilePath = ObjectFactory.GetInstance<WebDriveUtility>(true).ObtainMissingDictationFiles(dictationFilePath, _recordOrTranscribeDictationView, false, GetWebDriveFileTypes.Xml | GetWebDriveFileTypes.Audio | GetWebDriveFileTypes.Document);
                    if (string.IsNullOrEmpty(dictationFilePath))
                    {
                        _recordOrTranscribeDictationView.ShowErrorDialog(Resources.ErrorDictationDeleted);
                        return false;
                    }

                    cacheItems = mainController.CreateCacheItemsOfDictation(dictationFilePath, _recordOrTranscribeDictationView, Controllers.RecalculateHashFileTypes.Xml | RecalculateHashFileTypes.Audio | RecalculateHashFileTypes.Document);
                    _recordOrTranscribeDictationView.UpdateProgressText(string.Format(Resources.PreparingDictationToEdit, Path.GetFileName(dictationFilePath)));

                    try
                    {
                        // If the upload fails, the view is told that check-out stopped, and the
                        // exception is rethrown to the outer handler, which reports it and returns
                        // false.
                        mainController.UploadModifiedXML(cacheItems, _recordOrTranscribeDictationView, false);
                    }
                    catch
                    {
                        _recordOrTranscribeDictationView.IsCheckOutStopped = true;
                        throw;
                    }
                }
            }
            catch (Exception err)
            {
                _recordOrTranscribeDictationView.HandleExceptions(err);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Finishes or suspends the dictation with exception handling.
        /// </summary>
        /// <param name="dictationFilePath">The dictation file path.</param>
        /// <returns>Returns true if Dictation is finished or suspended successfully</returns>
        public bool FinishOrSuspend(string dictationFilePath)
        {
            Trace.LogEnter("RecordOrTranscribeDictationVM", "FinishOrSuspend", "{0}", dictationFilePath);
            try
            {
                _recordOrTranscribeDictationView.UpdateProgressText(string.Format(Resources.AddToUploadQueue, Path.GetFileName(dictationFilePath)));
                var mainController =  ObjectFactory.GetInstance<MainController>(true);

                // XML and audio hashes are recalculated here but document hashes are not; the
                // attached document item is looked up separately from the XML file.
                var itemsToEnqueue = mainController.CreateCacheItemsOfDictation(dictationFilePath, _recordOrTranscribeDictationView, Controllers.RecalculateHashFileTypes.Xml | RecalculateHashFileTypes.Audio);
                var correspondingAttachedDocCacheItem = mainController.GetCacheItemOfAttachedDocumentFromXMLFile(dictationFilePath, _recordOrTranscribeDictationView);

                // The attached document item is merged in only when it exists and no equal item,
                // by CacheItemInfoWithHashEqualityComparer, is already in the list;
                // WebDriveUtility then adds it or replaces the existing document entry.
                if (correspondingAttachedDocCacheItem != null && itemsToEnqueue.Contains(correspondingAttachedDocCacheItem, new Model.CacheItemInfoWithHashEqualityComparer()) == false)
                {
                    itemsToEnqueue = ObjectFactory.GetInstance<WebDriveUtility>(false).AddNewOrReplaceExistingAttachedDocCacheItem(itemsToEnqueue, correspondingAttachedDocCacheItem);
                }

                // No go-online attempt is made here; the items are only queued under the view's
                // user name at default priority, with the last argument set to the negation of
                // ExcludeBackgroundProcessedItems.
                mainController.AddDictationToUploadQueue(itemsToEnqueue, _recordOrTranscribeDictationView.UserName, Model.UploadPriority.Default, false, !_recordOrTranscribeDictationView.ExcludeBackgroundProcessedItems);
            }
            catch (Exception err)
            {
                _recordOrTranscribeDictationView.HandleExceptions(err);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Finishes the or suspend with new name.
        /// </summary>
        /// <param name="dictationFilePath">The dictation file path.</param>
        /// <param name="newDictationFilePath">New dictation file path.</param>
        /// <returns>Returns true if Dictation is finished or suspended with new name successfully</returns>
        public bool FinishOrSuspendWithNewName(string dictationFilePath, string newDictationFilePath)
        {
            Trace.LogEnter("RecordOrTranscribeDictationVM", "FinishOrSuspendWithNewName", "source: {0}, target: {1}", dictationFilePath, newDictationFilePath);
            try
            {
                _recordOrTranscribeDictationView.UpdateProgressText(string.Format(Resources.AddToUploadQueue, Path.GetFileName(dictationFilePath)));
                var mainController = ObjectFactory.GetInstance<MainController>(true);
                var webDriveUtility = ObjectFactory.GetInstance<WebDriveUtility>(false);
                var localCacheHelper = ObjectFactory.GetInstance<LocalCacheHelper>(false);

                // Source items are built without recalculating any hash, while the target's XML,
                // audio and document hashes are recalculated.
                var sourceCacheItems = mainController.CreateCacheItemsOfDictation(dictationFilePath, _recordOrTranscribeDictationView, Controllers.RecalculateHashFileTypes.None);
                var targetCacheItems = mainController.CreateCacheItemsOfDictation(newDictationFilePath, _recordOrTranscribeDictationView, Controllers.RecalculateHashFileTypes.Xml | RecalculateHashFileTypes.Audio | RecalculateHashFileTypes.Document);
                // targetCacheItems is passed by ref, so RefreshTargetDictationIfNeeded may replace
                // it before it is queued.
                webDriveUtility.RefreshTargetDictationIfNeeded(sourceCacheItems, newDictationFilePath, ref targetCacheItems, _recordOrTranscribeDictationView);

                // The queue entry links the source dictation id to the target items under the new
                // name.
                mainController.AddDictationToUploadQueueWithNewName(sourceCacheItems.GetDictationId(), _recordOrTranscribeDictationView.UserName, targetCacheItems, Model.UploadPriority.Default);

                // Only the first source item is checked; when its Hierarchy is non-empty, the
                // matching subfolder under the local path for its subscription and web folder is
                // deleted if it is empty.
                var itemInfo = sourceCacheItems.FirstOrDefault();
                if (itemInfo != null && string.IsNullOrEmpty(itemInfo.Hierarchy) == false)
                {
                    localCacheHelper.DeleteSubfolderIfEmpty(webDriveUtility.GetLocalPathForWebfolderId(itemInfo.SubscriptionId, itemInfo.WebDriveFolderId), itemInfo.Hierarchy);
                }
            }
            catch (Exception err)
            {
                _recordOrTranscribeDictationView.HandleExceptions(err);
                return false;
            }

            return true;
        }

        /// <summary>
        /// calls Delete with exception.
        /// </summary>
        /// <param name="dictationFilePath">The dictation file path.</param>
        /// <returns>Returns true dictation file is deleted successfully</returns>
        public bool Delete(string dictationFilePath)
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("RecordOrTranscribeDictationVM", "Delete", "{0}", dictationFilePath);
            try
            {
                // Delete and Cancel differ only in the operation type given to DoOperation, and
                // this try block turns any exception into a view report and false.
                DoOperation(dictationFilePath, RecordOrTranscribeDictationType.Delete);
            }
            catch (Exception err)
            {
                _recordOrTranscribeDictationView.HandleExceptions(err);
                return false;
            }

            return true;
        }

        /// <summary>
        /// calls Cancel with exception.
        /// </summary>
        /// <param name="dictationFilePath">The dictation file path.</param>
        /// <returns>Returns true if Dictation file is cancelled successfully</returns>
        public bool Cancel(string dictationFilePath)
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("RecordOrTranscribeDictationVM", "Cancel", "{0}", dictationFilePath);
            try
            {
                DoOperation(dictationFilePath, RecordOrTranscribeDictationType.Cancel);
            }
            catch (Exception err)
            {
                _recordOrTranscribeDictationView.HandleExceptions(err);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Does the operation on dictation.
        /// </summary>
        /// <param name="dictationFilePath">The dictation file path.</param>
        /// <param name="operationType">The record or transcribe dictation type.</param>
        /// <exception cref="System.Exception">Operation Exceptions</exception>
        private void DoOperation(string dictationFilePath, RecordOrTranscribeDictationType operationType)
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("RecordOrTranscribeDictationVM", "DoOperation");
            // DoOperation catches nothing, so every exception, including the ones it throws for
            // unsupported types, reaches the calling method's handler.
            _recordOrTranscribeDictationView.UpdateProgressText(Resources.ConnectingToWebDrive);
            var mainController =  ObjectFactory.GetInstance<MainController>(true);
            mainController.TryGoOnline(_recordOrTranscribeDictationView, ErrorHandlingType.ShowOnlyConnectionErrors, true);
            var cacheItems = mainController.CreateCacheItemsOfDictation(dictationFilePath, _recordOrTranscribeDictationView, Controllers.RecalculateHashFileTypes.Xml | RecalculateHashFileTypes.Audio | RecalculateHashFileTypes.Document);

            // Offline, Cancel stores the current cache items in the local cache and Delete marks
            // the dictation deleted with cache registration; any other type raises
            // OfflineModeException.
            if (ObjectFactory.GetInstance<SpExec.WebDrive.Client.Controllers.ConnectionManager>(false).IsOffline)
            {
                var localCacheHelper = ObjectFactory.GetInstance<LocalCacheHelper>(true);
                if (operationType == RecordOrTranscribeDictationType.Cancel)
                {                    
                    localCacheHelper.UpdateDictationInLocalCache(cacheItems.GetDictationId(), cacheItems, false, false);
                }
                else if (operationType == RecordOrTranscribeDictationType.Delete)
                {
                    localCacheHelper.SetDictationDeleteWithCacheRegistration(cacheItems);
                }
                else
                {
                    throw new OfflineModeException();
                }
            }
            else
            {
                string operationName = string.Empty;
                // The first switch picks the progress text and rejects unsupported types before
                // any operation-specific text appears; for example, FinishOrSuspend throws here
                // with a message naming that type.
                switch (operationType)
                {
                    case RecordOrTranscribeDictationType.SynchronizeSource:
                    case RecordOrTranscribeDictationType.CheckOut:
                    case RecordOrTranscribeDictationType.FinishOrSuspend:
                    case RecordOrTranscribeDictationType.FinishOrSuspendWithNewName:
                        var exMessage = string.Format("DoOperation should not be called with {0} operation type", operationType);
                        throw new Exception(exMessage);
                    case RecordOrTranscribeDictationType.Delete:
                        operationName = Resources.DeletingFile;
                        break;
                    case RecordOrTranscribeDictationType.Cancel:
                        operationName = Resources.CancelingDictation;
                        break;
                    default:
                        throw new Exception("Unknown RecordOrTranscribeDictationType");
                }

                // operationName is a format string that takes the file name, for example
                // DeletingFile filled with the dictation's file name.
                _recordOrTranscribeDictationView.UpdateProgressText(string.Format(operationName, Path.GetFileName(dictationFilePath)));

                // Delete sends the cache items to DeleteDictation, and Cancel uploads the modified
                // XML with false as the third argument.
                switch (operationType)
                {
                    case RecordOrTranscribeDictationType.SynchronizeSource:
                    case RecordOrTranscribeDictationType.CheckOut:
                    case RecordOrTranscribeDictationType.FinishOrSuspend:
                    case RecordOrTranscribeDictationType.FinishOrSuspendWithNewName:
                        var exMessage = string.Format("DoOperation should not be called with {0} operation type", operationType);
                        throw new Exception(exMessage);
                    case RecordOrTranscribeDictationType.Delete:
                        mainController.DeleteDictation(cacheItems, _recordOrTranscribeDictationView);
                        break;
                    case RecordOrTranscribeDictationType.Cancel:
                        mainController.UploadModifiedXML(cacheItems, _recordOrTranscribeDictationView, false);
                        break;
                    default:
                        throw new Exception("Unknown RecordOrTranscribeDictationType");
                }
            }
        }
    }
}
