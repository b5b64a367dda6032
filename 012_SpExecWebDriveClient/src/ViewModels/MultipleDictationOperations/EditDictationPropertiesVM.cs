/*
 * Drives a batch edit of dictation properties on web drive dictations in three steps.
 * CollectWebDrivenDictationsNotInUploadQueue sorts the selected paths. CheckOut puts the collected
 * dictations into the in-progress state and records their prior states. CheckIn restores those
 * states and saves the result to the server or to the local cache. The two private collections
 * carry data from step to step, so the calls must come in that order on the same instance. Each
 * public method catches its own exceptions and hands them to the view instead of throwing.
 */
namespace SpExec.WebDrive.Client.ViewModels.MultipleDictationOperations
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Zentevik.GALNENIA.SpeechExec.Core;
    using Zentevik.GALNENIA.SpeechExec.DictController;
    using SpExec.WebDrive.Client.Controllers;
    using SpExec.WebDrive.Client.Helpers;
    using SpExec.WebDrive.Client.Interfaces;
    using SpExec.WebDrive.Client.Properties;
    using SpExec.WebDrive.LocalCache.Model;
    using Model = SpExec.WebDrive.LocalCache.Model;
    using Trace = Zentevik.GALNENIA.SpeechExec.Trace;

    /// <summary>
    /// Edit dictation properties input model to operate with dictation files.
    /// </summary>
    public class EditDictationPropertiesVM
    {
        #region VARIABLES

        /// <summary>
        /// Paths from the last collection run whose upload queue state is NotInUploadQueue;
        /// CheckOut iterates over exactly these.
        /// </summary>
        private List<string> _webDrivenDictations;

        /// <summary>
        /// Maps each dictation path that CheckOut put into progress to the state it had before, so
        /// CheckIn can write that state back; CheckOut clears it at the start of each run.
        /// </summary>
        private Dictionary<string, enDictationState> _inprogressDictations;

        #endregion

        /// <summary>
        /// Gets or sets the object to interact with the view component.
        /// </summary>
        public IEditDictationPropertiesView EditDictationPropertiesView { get; set; }

        /// <summary>
        /// Gets a value indicating whether bypass locked flag.
        /// </summary>
        public bool BypassLockedFlag { get; private set; }

        /// <summary>
        /// Gets the number of web driven dictations that are not in upload queue.
        /// </summary>
        public int NumberOfWebDrivenDictationsNotInUploadQueue
        {
            get
            {
                // The constructor creates the list and nothing shown sets it to null, so this is
                // the count of paths kept by the last collection run, or zero before any run.
                return _webDrivenDictations != null ? _webDrivenDictations.Count : 0;
            }
        }

        /// <summary>
        /// Gets the web drive dictations in upload queue.
        /// </summary>
        public string[] WebDriveDictationInUploadQueueAndOnlyExistsLocally
        {
            // Set only at the end of a collection run in which every path is a web drive path; it
            // holds the OnlyInLocalCache paths and keeps its earlier value on failure or early
            // return.
            get;
            private set;
        }

        /// <summary>
        /// Initializes a new instance of the EditDictationPropertiesVM class.
        /// </summary>
        /// <param name="editDictationPropertiesView">Object to interact with EditDictationProperties view.</param>
        public EditDictationPropertiesVM(IEditDictationPropertiesView editDictationPropertiesView)
        {
            Trace.LogEnter("EditDictationPropertiesVM", "EditDictationPropertiesVM");
            _webDrivenDictations = new List<string>();
            _inprogressDictations = new Dictionary<string, enDictationState>();
            EditDictationPropertiesView = editDictationPropertiesView;
        }

        /// <summary>
        /// collects dictation paths selected by the user which needs to edit.
        /// </summary>
        /// <param name="dictationFilePaths">The dictation file paths.</param>
        /// <returns>Returns true if webdriven dictations are collected succecssfully</returns>
        public bool CollectWebDrivenDictationsNotInUploadQueue(string[] dictationFilePaths)
        {
            Trace.LogEnter("EditDictationPropertiesVM", "CollectWebDrivenDictationsNotInUploadQueue");
            try
            {
                // Clearing first makes a repeated call replace the previous selection instead of
                // adding to it.
                _webDrivenDictations.Clear();
                List<string> webdrivenDictationsInUploadQueue = new List<string>();
                bool isObjectsWebDrivenRelated = false;
                var webDriveUtility = ObjectFactory.GetInstance<WebDriveUtility>(true);
                var localCacheHelper = ObjectFactory.GetInstance<LocalCacheHelper>(true);
                foreach (var dictationFilePath in dictationFilePaths)
                {
                    // A single path outside the web drive ends the scan: the flag is set and,
                    // after the loop, the partial results are discarded and the method returns
                    // false.
                    if (webDriveUtility.IsWebDrivePath(dictationFilePath) == false)
                    {
                        isObjectsWebDrivenRelated = true;
                        break;
                    }

                    // Each path goes into at most one bucket: OnlyInLocalCache paths feed the
                    // array property, NotInUploadQueue paths go to the private list, and paths in
                    // any other state are dropped from both.
                    var state = localCacheHelper.GetCacheItemStateInUploadQueue(dictationFilePath, EditDictationPropertiesView);
                    if (state == Model.CacheItemStateInUploadQueue.OnlyInLocalCache)
                    {
                        webdrivenDictationsInUploadQueue.Add(dictationFilePath);
                    }

                    if (state == Model.CacheItemStateInUploadQueue.NotInUploadQueue)
                    {
                        _webDrivenDictations.Add(dictationFilePath);
                    }
                }

                if (isObjectsWebDrivenRelated)
                {
                    // Clearing here leaves CheckOut nothing to act on, while
                    // WebDriveDictationInUploadQueueAndOnlyExistsLocally keeps whatever it held
                    // before.
                    _webDrivenDictations.Clear();
                    return false;
                }
                else
                {
                    WebDriveDictationInUploadQueueAndOnlyExistsLocally = webdrivenDictationsInUploadQueue.ToArray();
                }
            }
            catch (Exception err)
            {
                // The private list is not cleared on this path, so it may still hold the paths
                // added before the exception.
                EditDictationPropertiesView.HandleExceptions(err);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Check out method prepares selected dictations to edit.
        /// </summary>
        /// <param name="isSimplePlayer">playing back or not.</param>
        /// <returns>Returns true if check out is successfull</returns>
        public bool CheckOut(bool isSimplePlayer)
        {
            Trace.LogEnter("EditDictationPropertiesVM", "CheckOut");
            // Becomes true once any dictation is opened for the user, even read-only or already in
            // progress; it decides the return value when nothing was checked out.
            bool dictationsOpened = false;
            try
            {
                _inprogressDictations.Clear();
                EditDictationPropertiesView.UpdateProgressText(Resources.ConnectingToWebDrive);
                var mainController = ObjectFactory.GetInstance<MainController>(true);
                // The IsOffline checks inside the loop read the connection state as it stands
                // after this attempt.
                mainController.TryGoOnline(EditDictationPropertiesView, ErrorHandlingType.ShowOnlyConnectionErrors, true);
                List<string> dictationsNotAbleToEdit = new List<string>();
                foreach (var dictation in _webDrivenDictations)
                {
                    string dictationFilePath = dictation;
                    EditDictationPropertiesView.UpdateProgressText(string.Format(Resources.PreparingDictationToEdit, Path.GetFileName(dictationFilePath)));
                    // Reset to true for each dictation; the read-only branches set it to false, so
                    // after the loop it reflects the last dictation that reached one of them.
                    BypassLockedFlag = true;
                    Model.CacheItemInfoWithHash[] cacheItems = null;
                    var webDriveUtility = ObjectFactory.GetInstance<WebDriveUtility>(true);

                    if (ObjectFactory.GetInstance<ConnectionManager>(false).IsOffline)
                    {
                        var localCacheHelper = ObjectFactory.GetInstance<LocalCacheHelper>(true);
                        var dictProp = EditDictationPropertiesView.GetDictationPropertyObjectWithoutCaching(dictationFilePath);
                        var dictPropState = dictProp.State;

                        // A dictation already in progress is opened but left unchanged, and it is
                        // kept out of _inprogressDictations, so CheckIn does not touch it.
                        if (webDriveUtility.IsInprogressState(dictPropState))
                        {
                            dictationsOpened = true;
                            dictationsNotAbleToEdit.Add(dictationFilePath);
                            continue;
                        }

                        cacheItems = mainController.CreateCacheItemsOfDictation(dictProp, EditDictationPropertiesView);
                        // Offline, only a newly created dictation is put into progress; its cache
                        // items are rebuilt after the state change so the local cache entry stores
                        // the new state.
                        if (localCacheHelper.IsNewlyCreatedDictation(cacheItems))
                        {
                            webDriveUtility.SetStateToInProgress(dictProp);

                            cacheItems = mainController.CreateCacheItemsOfDictation(dictProp, EditDictationPropertiesView);
                            localCacheHelper.UpdateDictationInLocalCache(cacheItems.GetDictationId(), cacheItems, false, false);

                            _inprogressDictations.Add(dictationFilePath, dictPropState);
                        }
                        else
                        {
                            // Offline, an older dictation opens in the simple player only if its
                            // audio file is fully downloaded; otherwise it is skipped with an
                            // error and counted neither as opened nor as not editable.
                            if (isSimplePlayer)
                            {
                                if (!ObjectFactory.GetInstance<LocalCacheHelper>(false).IsAudioFileProperlyDownloaded(dictationFilePath, EditDictationPropertiesView))
                                {
                                    EditDictationPropertiesView.ShowErrorDialog(Resources.NotSupportedOperation);
                                    continue;
                                }

                                dictationsOpened = true;
                            }
                            else
                            {
                                // Without the simple player, an older offline dictation is shown
                                // read-only, and the locked flag is not bypassed.
                                EditDictationPropertiesView.SetDictationPropertiesReadOnly();
                                this.BypassLockedFlag = false;
                                dictationsOpened = true;
                                dictationsNotAbleToEdit.Add(dictationFilePath);
                            }
                        }
                    }
                    else
                    {
                        if (isSimplePlayer)
                        {
                            // With the simple player, the missing XML, audio and document files
                            // are fetched first; an empty returned path is handled with the
                            // ErrorDictationDeleted dialog.
                            dictationFilePath = webDriveUtility.ObtainMissingDictationFiles(dictationFilePath, EditDictationPropertiesView, false, GetWebDriveFileTypes.Xml | GetWebDriveFileTypes.Audio | GetWebDriveFileTypes.Document);
                        }

                        if (string.IsNullOrEmpty(dictationFilePath))
                        {
                            EditDictationPropertiesView.ShowErrorDialog(Resources.ErrorDictationDeleted);
                            continue;
                        }

                        var dictProp = EditDictationPropertiesView.GetDictationPropertyObjectWithoutCaching(dictationFilePath);
                        var dictPropState = dictProp.State;

                        if (webDriveUtility.IsInprogressState(dictPropState))
                        {
                            dictationsOpened = true;
                            dictationsNotAbleToEdit.Add(dictationFilePath);
                            continue;
                        }

                        // A transcribing dictation opens in the simple player with no state change
                        // and no entry in either list.
                        if (isSimplePlayer && dictPropState == enDictationState.Transcribing)
                        {
                            dictationsOpened = true;
                            continue;
                        }

                        // When IsDictationSentForTS or IsDictationSentForSpeechLiveSR holds, the
                        // dictation is shown read-only and its state is left alone.
                        if (Utilities.IsDictationSentForTS(dictPropState) || Utilities.IsDictationSentForSpeechLiveSR(dictPropState))
                        {
                            EditDictationPropertiesView.SetDictationPropertiesReadOnly();
                            this.BypassLockedFlag = false;
                            dictationsOpened = true;
                            dictationsNotAbleToEdit.Add(dictationFilePath);
                            continue;
                        }

                        // The in-progress state is set locally and then uploaded; the path is
                        // recorded for CheckIn only after the upload succeeds.
                        webDriveUtility.SetStateToInProgress(dictProp);

                        cacheItems = mainController.CreateCacheItemsOfDictation(dictProp, EditDictationPropertiesView);

                        try
                        {
                            mainController.UploadModifiedXML(cacheItems, EditDictationPropertiesView, false);
                        }
                        catch (Exception err)
                        {
                            // On upload failure the prior state is restored, except when a
                            // SynchronizeFromClientException wraps a
                            // DictationChangedOnServerFault, or when the inner exception is a
                            // MainDocumentNotFoundFault.
                            if (!(err is Exceptions.SynchronizeFromClientException && err.InnerException != null && err.InnerException is System.ServiceModel.FaultException<WebDriveServer.DictationChangedOnServerFault>))
                            {
                                if (!(err.InnerException is System.ServiceModel.FaultException<WebDriveServer.MainDocumentNotFoundFault>))
                                {
                                    webDriveUtility.ClearInProgressState(dictProp, dictPropState);
                                }
                            }

                            // A suspended subscription is not reported as an error: the dictation
                            // still opens read-only. Any other failure goes to the view's handler,
                            // and in both cases the loop moves on.
                            if (err is Exceptions.SynchronizeFromClientException && err.InnerException != null && err.InnerException is System.ServiceModel.FaultException<WebDriveServer.SubscriptionSuspendedFault>)
                            {
                                EditDictationPropertiesView.SetDictationPropertiesReadOnly();
                                this.BypassLockedFlag = false;
                                dictationsOpened = true;
                                dictationsNotAbleToEdit.Add(dictationFilePath);
                            }
                            else
                            {
                                EditDictationPropertiesView.HandleExceptions(err);
                            }

                            continue;
                        }

                        _inprogressDictations.Add(dictationFilePath, dictPropState);
                    }
                }

                if (_inprogressDictations.Count > 0 || dictationsNotAbleToEdit.Count > 0)
                {
                    // The view gets the union of checked-out and not-editable paths, and Union
                    // drops any duplicates.
                    EditDictationPropertiesView.OpenedDictations = _inprogressDictations.Keys.Union(dictationsNotAbleToEdit).ToArray();
                }
            }
            catch (Exception err)
            {
                EditDictationPropertiesView.HandleExceptions(err);
                return false;
            }

            // True when any dictation was checked out, otherwise the opened flag decides; for
            // example, two dictations that are both already in progress leave the map empty but
            // give true.
            return _inprogressDictations.Count > 0 ? true : dictationsOpened;
        }

        /// <summary>
        /// Check in method apply changes on opened dictations or revert safely.
        /// </summary>
        /// <param name="checkInType">The check in type.</param>
        public void CheckIn(EditDictationPropertiesCheckInType checkInType)
        {
            Trace.LogEnter("EditDictationPropertiesVM", "CheckIn");
            try
            {
                EditDictationPropertiesView.UpdateProgressText(Resources.ConnectingToWebDrive);
                var mainController = ObjectFactory.GetInstance<MainController>(true);
                mainController.TryGoOnline(EditDictationPropertiesView, ErrorHandlingType.ShowOnlyConnectionErrors, true);
                // Only dictations recorded by CheckOut are visited; with an empty map nothing
                // happens beyond the connection attempt.
                foreach (var dictationPath in _inprogressDictations.Keys)
                {
                    var dictProp = EditDictationPropertiesView.GetDictationPropertyObjectWithoutCaching(dictationPath);
                    // checkInType only chooses the progress text; both kinds run the same restore
                    // and save below.
                    var progressText = string.Format(checkInType == EditDictationPropertiesCheckInType.ApplyChanges ? Resources.ApplyingChangesOnDictation : Resources.RevertingDictation, Path.GetFileName(dictationPath));
                    EditDictationPropertiesView.UpdateProgressText(progressText);
                    // The saved prior state is written back before the cache items are built, so
                    // the items that are stored or uploaded carry the restored state.
                    ObjectFactory.GetInstance<WebDriveUtility>(true).ClearInProgressState(dictProp, _inprogressDictations[dictationPath]);
                    var cacheItems = mainController.CreateCacheItemsOfDictation(dictProp, EditDictationPropertiesView);

                    // Offline, the change goes to the local cache; online, it is uploaded with
                    // true as the third argument, where CheckOut passes false.
                    if (ObjectFactory.GetInstance<ConnectionManager>(false).IsOffline)
                    {
                        ObjectFactory.GetInstance<LocalCacheHelper>(true).UpdateDictationInLocalCache(cacheItems.GetDictationId(), cacheItems, false, false);
                    }
                    else
                    {
                        mainController.UploadModifiedXML(cacheItems, EditDictationPropertiesView, true);
                    }
                }
            }
            catch (Exception err)
            {
                // An exception ends the loop, so later entries in the map are not visited, and the
                // map is not cleared here.
                EditDictationPropertiesView.HandleExceptions(err);
            }
        }
    }
}
