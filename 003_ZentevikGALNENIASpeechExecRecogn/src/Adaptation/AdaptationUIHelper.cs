/*
 * Gives a WinForms host a modal entry point to Dragon adaptation and runs the adaptation work on
 * pool threads behind modal progress forms. ShowAdaptationForm first lets subscribers veto the
 * start, then pauses the adaptation folder monitor and swaps the registered DragonPinger, and
 * offers a task dialog whose buttons call StartVocabularyExtension or StartAcousticAdaptation.
 * Each start method sets IsAdaptationInProgress, queues a ThreadPool worker that drives
 * AdaptationManager.I through the shown form, blocks in ShowDialog, and in a finally clears the
 * flag and raises AdaptationFinished. Workers bracket their work with Begin/End on the form,
 * reload the dictation list afterwards, and close the form through CloseProgressForm, which
 * marshals to the UI thread. Vocabulary extension has two phases, collecting unknown words and
 * then importing the words the user picks; in author mode its progress goes through a
 * VocabularyExtensionProgressHandler, which must be detached once its dialog closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.EventHandling;
using Zentevik.GALNENIA.SpeechExec.Common.ExtensionMethods;
using Zentevik.GALNENIA.SpeechExec.Common.Resources;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Recognition;
using Zentevik.GALNENIA.SpeechExec.Recognition.Adaptation.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Data;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation.EventHandling;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Adaptation.Forms;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Resources;
using Zentevik.GALNENIA.SpeechExec.Recognition.Resources;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Recognition.Adaptation;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms.ProgressForms;

using SpeechExec.Core.UI.WinForms.Forms;

using Strings = Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Resources.Strings;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Adaptation
{
    /// <summary>
    /// This class is intended for use by host applications that want to provide adaptation user interface interation.
    /// The class has only static methods, through which the host application can start adaptation tasks with user interface openned properly.
    /// </summary>
    public sealed class AdaptationUIHelper
    {
        #region Events

        /// <summary>
        /// Event handler indicating adaptation starting preview event.
        /// </summary>
        /// <remarks>
        /// This event is fired before adaptation starting, note that this event is fired only if ShowAdaptationForm() method of this class is used to start adaptation.
        /// This event is intended for use by host applications, it can be used to interrupt adaptation start.
        /// </remarks>
        public static event Action<CancelEventArgs> AdaptationStartingPreview;

        /// <summary>
        /// Event handler indicating adaptation finished event.
        /// </summary>
        /// <remarks>This event is fired after adaptation finishing.
        /// This event is intended for use by host applications.</remarks>
        public static event Action AdaptationFinished;

        #endregion Events

        #region Public static fields

        /// <summary>
        /// Displayed adaptation form in the current moment. If no adaptation form is currently displayed, then this member will be null.
        /// </summary>
        public static FrmTaskDialog DisplayedAdaptationForm { get; private set; }

        /// <summary>
        /// Adaptation progress form displayed most recently by this class.
        /// </summary>
        public static FrmAdaptationProgress DisplayedAdaptationProgressForm { get; private set; } 
        
        /// <summary>
        /// Indicates if adaptation is currently being performed through this class.
        /// </summary>
        public static bool IsAdaptationInProgress { get; private set; }

        #endregion Public static fields

        #region Public static UI methods for adaptation

        /// <summary>
        /// Displays adaptation form, in which user can perform acoustic adaptation or extend vocabulary with new words.
        /// </summary>
        /// <param name="parentForm">Parent window, which should be disabled, when adaptation user interface form is modal.</param>
        public static void ShowAdaptationForm(Form parentForm, AdaptationFolderMonitor adaptFolderMonitor)
        {
            Trace.LogEnter("AdaptationUIHelper", "ShowAdaptationForm");

            // All preview handlers share one CancelEventArgs, so whatever Cancel holds after the
            // last handler runs decides the outcome; a cancel returns before any pinger, monitor
            // or UI state is touched.
            if (AdaptationStartingPreview != null)
            {
                var cancelEventArgs = new CancelEventArgs();
                AdaptationStartingPreview(cancelEventArgs);
                if (cancelEventArgs.Cancel)
                {
                    return;
                }
            }

            // This check runs before the pinger swap and the monitor stop, so returning here
            // leaves both exactly as the host had them.
            if (!AdaptationManager.I.IsAdaptationFolderExists)
            {
                MessageBox.Show(RecognitionErrorStrings.ADAPTATION_ERROR_ADAPTATION_FOLDER_NOT_ACCESSIBLE, CommonStrings.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            // The same helper instance stops the monitor before the dialog and restarts it in the
            // finally block, so both calls act on one helper.
            var adaptationFolderMonitorHelper = ObjectFactory.GetInstance<AdaptationFolderMonitorHelper>();
            DragonPinger pinger;
            // The host's own pinger, if one is registered, is registered and started again once
            // the dialog closes.
            DragonPinger hostPinger = ObjectFactory.ContainsInstance<DragonPinger>() ? ObjectFactory.GetInstance<DragonPinger>() : null;
            
            // The currently registered pinger is stopped before it is replaced; any exception from
            // the lookup or from Stop is swallowed so the swap below still happens.
            try
            {
                pinger = ObjectFactory.GetInstance<DragonPinger>();
                if (pinger != null)
                {
                    pinger.Stop();
                }
            }
            catch
            {
            }

            // For the life of the dialog the registry holds a fresh DragonPinger(true); anything
            // that resolves DragonPinger meanwhile, such as CheckDragonIsAlive, gets this instance
            // instead of the host's.
            ObjectFactory.UnregisterInstance(typeof(DragonPinger));
            ObjectFactory.RegisterInstance(typeof(DragonPinger), new DragonPinger(true));
            try
            {
                // The monitor is stopped inside the try, so the finally restarts it even if
                // building or showing the dialog throws.
                adaptationFolderMonitorHelper.StopAdaptationFolderMonitor(adaptFolderMonitor);
                // The property and the using variable refer to the same form, so host code can
                // reach the dialog through DisplayedAdaptationForm while it is modal; the using
                // disposes it once ShowDialog returns.
                using (var form = DisplayedAdaptationForm = new FrmTaskDialog())
                {
                    DisplayedAdaptationForm.Title = Strings.TEXT_START_ADAPTATION_TITLE;
                    DisplayedAdaptationForm.Message = Strings.TEXT_START_ADAPTATION_MESSAGE;
                    DisplayedAdaptationForm.Icon = SystemIcons.Question;
                    const int EXT_LARGE = 2;
                    // Buttons 0 and 1 are bound to StartVocabularyExtension and
                    // StartAcousticAdaptation as callbacks; button 2 gets no callback, and the
                    // cast of null to Image selects the overload that takes EXT_LARGE.
                    DisplayedAdaptationForm.SetButtonOptions(0, Strings.TEXT_START_ADAPTATION_VOCABULARY_TITLE, Strings.TEXT_START_ADAPTATION_VOCABULARY_MESSAGE, StartVocabularyExtension);
                    DisplayedAdaptationForm.SetButtonOptions(1, Strings.TEXT_START_ADAPTATION_ACOUSTIC_TITLE, Strings.TEXT_START_ADAPTATION_ACOUSTIC_MESSAGE, Strings.TEXT_START_ADAPTATION_ACOUSTIC_MESSAGE2, StartAcousticAdaptation);
                    DisplayedAdaptationForm.SetButtonOptions(2, Strings.TEXT_START_ADAPTATION_CLOSE_TITLE, Strings.TEXT_START_ADAPTATION_CLOSE_MESSAGE, EXT_LARGE, (Image)null);
                    DisplayedAdaptationForm.IsCancelable = true;
                    DisplayedAdaptationForm.NeedAdminPrivileges = false;
                    // Button 0, vocabulary extension, is the preselected choice.
                    DisplayedAdaptationForm.SelectButton(0);
                    // Blocks until the dialog closes; the dialog-time pinger stays registered and
                    // the folder monitor stays stopped for the whole time.
                    DisplayedAdaptationForm.ShowDialog(parentForm);
                }

                // Cleared after disposal so the property is null whenever no adaptation dialog is
                // shown.
                DisplayedAdaptationForm = null;
            }
            finally
            {
                // The pinger registered for this dialog is stopped and unregistered here, and the
                // host's pinger takes its place again.
                try
                {
                    // The pinger stopped here is the one registered at entry, unless something
                    // re-registered DragonPinger while the dialog was open.
                    pinger = ObjectFactory.GetInstance<DragonPinger>();
                    if (pinger != null)
                    {
                        pinger.Stop();
                    }
                }
                catch
                {
                }

                ObjectFactory.UnregisterInstance(typeof(DragonPinger));
                // hostPinger is null when nothing was registered at entry; the registry is then
                // left with no DragonPinger. Otherwise the host's pinger, stopped before the
                // dialog, is registered again and restarted.
                if (hostPinger != null)
                {
                    ObjectFactory.RegisterInstance(typeof(DragonPinger), hostPinger);
                    hostPinger.Start();
                }
                // The monitor restarts last, after the host's pinger is back in place.
                adaptationFolderMonitorHelper.StartAdaptationFolderMonitor(adaptFolderMonitor);
            }
        }

        /// <summary>
        /// Starts vocabulary extension, collects unknown words form the selected dictations and adds them to Dragon's user vocabulary.
        /// </summary>
        /// <param name="parent">Parent window, which should be disabled, when vocabulary extension user interface forms are modal</param>
        public static void StartVocabularyExtension(Form parent)
        {
            Trace.LogEnter("AdaptationUIHelper", "StartVocabularyExtension");

            try
            {
                // The flag is set inside the try, so every exit, including the early returns on a
                // non-Normal finish or a cancelled word selection, clears it and raises
                // AdaptationFinished.
                IsAdaptationInProgress = true;

                DSUnknownWords unknownWords = null;
                Dictionary<DragonProfile, IDictationProperty[]> dictationsByProfiles = null;
                bool shouldAddUnknownWodsToDragon = false;

                // Phase one: the worker is queued before ShowDialog and receives the form, so it
                // reports progress through the form while ShowDialog blocks here until the form is
                // closed by the worker or by the user.
                using (DisplayedAdaptationProgressForm = new FrmAdaptationProgress(AdaptationManager.I, AdaptationProgressType.GetUnknownWords))
                {
                    DisplayedAdaptationProgressForm.HelpID = 120;
                    ThreadPool.QueueUserWorkItem(StartCollectingUnknownWordsInThreadPool, DisplayedAdaptationProgressForm);
                    DisplayedAdaptationProgressForm.ShowDialog(parent);

                    // Any finish reason other than Normal ends the workflow here; the using
                    // disposes the form and the finally still runs.
                    if (DisplayedAdaptationProgressForm.FinishReason != AdaptationFinishReason.Normal)
                    {
                        return;
                    }

                    var unknownWordsDictionary = DisplayedAdaptationProgressForm.UnknownWords;
                    dictationsByProfiles = DisplayedAdaptationProgressForm.DictationsGrouppedByProfiles;

                    // A null or empty word set skips both DSUnknownWords and the selection form;
                    // for example, zero unknown words leaves unknownWordsFromDgn as the empty
                    // dictionary created below, so no import starts.
                    shouldAddUnknownWodsToDragon = unknownWordsDictionary != null && unknownWordsDictionary.Count > 0;
                    if (shouldAddUnknownWodsToDragon)
                    {
                        unknownWords = new DSUnknownWords();
                        unknownWords.UnknownWords.AddWords(unknownWordsDictionary);
                    }
                }

                // Starts as an empty dictionary rather than null, so the path-extension call and
                // the count check below always receive a dictionary when no words were collected.
                var unknownWordsFromDgn = new Dictionary<DragonProfile, VocabularyExtensionData>();

                if (shouldAddUnknownWodsToDragon && unknownWords != null)
                {
                    // Display form with extracted unknown words to allow to user to select unknown words to be added
                    using (var frmAddUnknownWords = new FrmAddUnknownWords(unknownWords, AdaptationManager.I, dictationsByProfiles))
                    {
                        frmAddUnknownWords.IsDisplayedInDirectAdaptationWorkflow = true;
                        frmAddUnknownWords.HelpID = 121;
                        // Cancel ends the workflow before anything is imported; any other result
                        // takes the user's selection, grouped by Dragon profile.
                        if (frmAddUnknownWords.ShowDialog(parent) == DialogResult.Cancel)
                        {
                            return;
                        }
                        unknownWordsFromDgn = frmAddUnknownWords.UnknownWordsToAddGroupedByProfiles;
                    }
                }

                //Add dictation paths to vocabulary extension data
                VocabularyExtensionData.ExtendVocabularyExtensionDataWithDictationPaths(unknownWordsFromDgn, dictationsByProfiles);

                // The null check covers a selection form that returns null; the import only runs
                // with at least one profile entry.
                if (unknownWordsFromDgn != null && unknownWordsFromDgn.Count > 0)
                {
                    // Author mode shows a generic FrmProgress driven by a
                    // VocabularyExtensionProgressHandler; other modes use FrmAdaptationProgress
                    // built for ImportVocabularyWords, which receives the manager directly.
                    if (Common.SystemSettings.AppType.I.IsAuthor)
                    {
                        // Display progress form in author mode
                        using (var progressForm = new FrmProgress(true))
                        {
                            progressForm.HelpID = 121;
                            // Declared outside the try so the finally can detach it; if attaching
                            // throws, it stays null and
                            // DetachVocabularyExtensionEventsFromProgressForm ignores it.
                            VocabularyExtensionProgressHandler vocExtProgressHandler = null;
                            try
                            {
                                vocExtProgressHandler = AttachVocabularyExtensionEventsToProgressForm(progressForm);
                                var vocabularyExtensionThreadParam = new VocabularyExtensionThreadParam(unknownWordsFromDgn, progressForm);
                                // The worker receives the same form the user sees, and it calls
                                // Begin and End on that form around the import.
                                ThreadPool.QueueUserWorkItem(StartVocabularyExtensionInThreadPool, vocabularyExtensionThreadParam);
                                progressForm.ShowDialog(parent);
                            }
                            finally
                            {
                                // Detaching after ShowDialog returns removes the handler's manager
                                // subscriptions, which would otherwise keep updating a form that
                                // is about to be disposed.
                                DetachVocabularyExtensionEventsFromProgressForm(vocExtProgressHandler);
                            }
                        }
                    }
                    else
                    {
                        // Display progress form in non-author mode

                        using (DisplayedAdaptationProgressForm = new FrmAdaptationProgress(AdaptationManager.I, AdaptationProgressType.ImportVocabularyWords))
                        {
                            DisplayedAdaptationProgressForm.HelpID = 121;

                            // This reassigns DisplayedAdaptationProgressForm, so after the import
                            // the property refers to the import form rather than the collection
                            // form.
                            var vocabularyExtensionThreadParam = new VocabularyExtensionThreadParam(unknownWordsFromDgn, DisplayedAdaptationProgressForm);
                            ThreadPool.QueueUserWorkItem(StartVocabularyExtensionInThreadPool, vocabularyExtensionThreadParam);
                            DisplayedAdaptationProgressForm.ShowDialog(parent);
                        }
                    }
                }
            }
            finally
            {
                IsAdaptationInProgress = false;
                OnAdaptationFinished();
            }
        }

        /// <summary>
        /// Called from the finally blocks of both start methods, after IsAdaptationInProgress has
        /// been cleared, so subscribers observe the flag as false.
        /// </summary>
        private static void OnAdaptationFinished()
        {
            Trace.LogEnter("AdaptationUIHelper", "OnAdaptationFinished");

            if (AdaptationFinished != null)
            {
                // BeginInvoke runs subscribers asynchronously on a pool thread, so a handler that
                // touches UI must marshal to its own thread. It takes one target at a time.
                foreach (Action handler in AdaptationFinished.GetInvocationList())
                {
                    // Each subscriber is queued separately and no EndInvoke is called, so this
                    // method returns without waiting for any handler to run.
                    handler.BeginInvoke(null, null);
                }
            }
        }

        /// <summary>
        /// Checks if Dragon is running and responding.
        /// </summary>
        /// <param name="showErrorMessage">If set to true and Dragon is not responding then error message is displayed.</param>
        /// <returns>True if Dragon is running and responding, false otherwise.</returns>
        public static bool CheckDragonIsAlive(bool showErrorMessage)
        {
            Trace.LogEnter("AdaptationUIHelper", "CheckDragonIsAlive", "{0}", showErrorMessage);

            // Resolves whichever pinger is registered at call time; while ShowAdaptationForm's
            // dialog is open, that is the instance it registered.
            var pinger = ObjectFactory.GetInstance<DragonPinger>();

            if (pinger.PingDragon())
            {
                return true;
            }

            // The message box appears only when the ping fails and the caller asked for it; the
            // result is false either way.
            if (showErrorMessage)
            {
                MessageBox.Show(RecognitionErrorStrings.DRAGON_CALL_RESET, CommonStrings.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }

            return false;
        }

        public static void ResetAdaptationDictationsState(AdaptationManager adaptationManager, Dictionary<DragonProfile, IDictationProperty[]> dictationsGrouppedByProfiles, Form parentForm)
        {
            Trace.LogEnter("AdaptationUIHelper", "ResetAdaptationDictationsState");

            // Nothing is shown unless a manager is given and the dictionary holds at least one
            // profile entry; otherwise the method returns without any UI.
            if (adaptationManager != null && dictationsGrouppedByProfiles != null && dictationsGrouppedByProfiles.Values != null && dictationsGrouppedByProfiles.Values.Count > 0)
            {
                using (var progressForm = new FrmProgress())
                {
                    // The form has neither a cancel button nor a progress bar, so only the worker
                    // can close it.
                    progressForm.IsCancelVisible = false;
                    progressForm.IsProgressVisible = false;
                    progressForm.Text = Strings.TITLE_ROLLBACK_ADAPTATION_DICTATION_STATES;
                    progressForm.ProgressText = Strings.TEXT_ROLLBACK_ADAPTATION_DICTATION_STATES;

                    // The worker is queued from the form's SecondPaint handler rather than before
                    // ShowDialog, which ties the start of the reset, and so its close request, to
                    // a form that is already being painted.
                    progressForm.SecondPaint += delegate
                        {
                            // The dictionary values, converted by GetArrayValues, become
                            // ProcessedDictations, and the form travels with them so the worker
                            // can close it.
                            var threadParam = new ResetAdaptationDictationsStateThreadParam(dictationsGrouppedByProfiles.GetArrayValues(), progressForm, adaptationManager);
                            ThreadPool.QueueUserWorkItem(ResetAdaptationDictationsStateInThread, threadParam);
                        };

                    progressForm.ShowDialog(parentForm);
                }
            }
        }

        /// <summary>
        /// Runs on a pool thread; a parameter of any other type does nothing. The form closes only
        /// after the manager call has returned.
        /// </summary>
        private static void ResetAdaptationDictationsStateInThread(object threadParam)
        {
            Trace.LogEnter("AdaptationUIHelper", "ResetAdaptationDictationsStateInThread");
            var param = threadParam as ResetAdaptationDictationsStateThreadParam;
            if (param != null)
            {
                param.AdaptationManager.ResetAdaptationDictationsState(param.ProcessedDictations);
                CloseProgressForm(param.ProgressForm);
            }
        }
        #endregion Public static UI methods for adaptation

        #region Private static methods for vovabulary extension event handling
        /// <summary>
        /// Helper class to be used by host applications for UI in Vocabulary Extension mode
        /// </summary>      
        public sealed class VocabularyExtensionProgressHandler
        {
            #region Private methods
            /// <summary>
            /// Configures the form for author-mode import progress and subscribes to the form's
            /// cancel button and to four manager events; only the manager subscriptions are undone
            /// by DetachVocabularyExtensionEventsFromProgressForm, while the cancel handler stays
            /// with the form.
            /// </summary>
            internal VocabularyExtensionProgressHandler(FrmProgress progressForm, AdaptationManager adaptationManager)
            {
                Trace.LogEnter("VocabularyExtensionProgressHandler", "VocabularyExtensionProgressHandler");
                ProgressForm = progressForm;
                AdaptManager = adaptationManager;
                ProgressForm.Text = Strings.TITLE_VOCABULARY_EXTENSION_IN_PROGRESS;
                ProgressForm.CancelButtonText = Strings.TEXT_ADAPTATION_STOP;
                ProgressForm.IsProgressVisible = true;
                ProgressForm.IsCancelVisible = true;
                ProgressForm.CancelButtonClicked += ProgressFormCancelButtonClicked;
                AdaptManager.PreviewSaveDragonUserProgress += AdaptationManagerPreviewSaveDragonUserProgress;
                AdaptManager.PreviewVocabularyExtensionProgress += AdaptationManagerPreviewVocabularyExtensionProgress;
                AdaptManager.VocabularyExtensionFinished += AdaptationManager_VocabularyExtensionFinished;
                AdaptManager.PreviewRestoreDragonUserProgress += AdaptationManagerPreviewRestoreDragonUserProgress;
            }
            
            /// <summary>
            /// Each removal has its own empty catch, so one failing unsubscribe does not stop the
            /// others from running.
            /// </summary>
            internal void DetachVocabularyExtensionEventsFromProgressForm()
            {
                Trace.LogEnter("VocabularyExtensionProgressHandler", "DetachVocabularyExtensionEventsFromProgressForm");
                try
                {
                    AdaptManager.PreviewRestoreDragonUserProgress -= AdaptationManagerPreviewRestoreDragonUserProgress;
                }
                catch
                {
                }
                try
                {
                    AdaptManager.PreviewSaveDragonUserProgress -= AdaptationManagerPreviewSaveDragonUserProgress;
                }
                catch
                {
                }
                try
                {
                    AdaptManager.PreviewVocabularyExtensionProgress -= AdaptationManagerPreviewVocabularyExtensionProgress;
                }
                catch
                {
                }
                try
                {
                    AdaptManager.VocabularyExtensionFinished -= AdaptationManager_VocabularyExtensionFinished;
                }
                catch
                {
                }
            }

            /// <summary>
            /// The flag is set before the box is shown, so later save and vocabulary progress
            /// events are ignored and the finished event just closes the form; callers reach this
            /// on the UI thread, with the box owned by the progress form.
            /// </summary>
            private void ShowErrorMessage(string description)
            {
                Trace.LogEnter("VocabularyExtensionProgressHandler", "ShowErrorMessage", "{0}", description);
                _errorOccured = true;  
                MessageBox.Show(ProgressForm, description, Strings.TITLE_VOCABULARY_EXTENSION_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }

            /// <summary>
            /// Invoke is synchronous, so the raising worker thread waits until the UI thread has
            /// handled the event; a failed restore shows the error instead of updating the progress
            /// text.
            /// </summary>
            private void AdaptationManagerPreviewRestoreDragonUserProgress(RestoreDragonProfileProgressEventArgs arg)
            {
                Trace.LogEnter("VocabularyExtensionProgressHandler", "AdaptationManager_PreviewRestoreDragonUserProgress");
                if (ProgressForm.InvokeRequired)
                {
                    ProgressForm.Invoke(new TemplatedVoidDelegate<RestoreDragonProfileProgressEventArgs>(AdaptationManagerPreviewRestoreDragonUserProgress), arg);
                    return;
                }
                if (arg.OperationState == AdaptationOperationState.EndFailed)
                {
                    ShowErrorMessage(arg.Description);
                    return;
                }

                ProgressForm.ProgressText = arg.Description;
            }

            /// <summary>
            /// _errorOccured is read before marshalling, so after an error the worker thread
            /// returns at once without waiting on the UI thread.
            /// </summary>
            private void AdaptationManagerPreviewSaveDragonUserProgress(SaveDragonProfileProgressEventArgs arg)
            {
                Trace.LogEnter("VocabularyExtensionProgressHandler", "AdaptationManager_PreviewSaveDragonUserProgress");
                if (_errorOccured)
                {
                    return;
                }
                if (ProgressForm.InvokeRequired)
                {
                    ProgressForm.Invoke(new TemplatedVoidDelegate<SaveDragonProfileProgressEventArgs>(AdaptationManagerPreviewSaveDragonUserProgress), arg);
                    return;
                }

                // Because Invoke waits for this call, a Cancel set here on the UI thread is
                // already on the shared args object when the manager's call returns, which is how
                // a Stop click reaches the save operation.
                if (_isStopping)
                {
                    arg.Cancel = true;
                }
                // The text is updated before the failure check, so a failed step's description
                // also remains as the progress text behind the error box.
                ProgressForm.ProgressText = arg.Description;
                if (arg.OperationState == AdaptationOperationState.EndFailed)
                {
                    ShowErrorMessage(arg.Description);
                }
            }

            private void AdaptationManagerPreviewVocabularyExtensionProgress(VocabularyExtensionProgressEventArgs arg)
            {
                Trace.LogEnter("VocabularyExtensionProgressHandler", "AdaptationManager_PreviewVocabularyExtensionProgress");
                if (_errorOccured)
                {
                    return;
                }
                if (ProgressForm.InvokeRequired)
                {
                    ProgressForm.Invoke(new TemplatedVoidDelegate<VocabularyExtensionProgressEventArgs>(AdaptationManagerPreviewVocabularyExtensionProgress), arg);
                    return;
                }
                if (_isStopping)
                {
                    arg.Cancel = true;
                }
                ProgressForm.ProgressText = arg.Description;
                // Only the WordsInsertToDragon operation moves the progress bar; other operations
                // change the text alone.
                if (arg.Operation == AdaptationOperation.WordsInsertToDragon)
                {
                    ProgressForm.ProgressValue = arg.ProgressValue;
                }
                if (arg.OperationState == AdaptationOperationState.EndFailed)
                {
                    ShowErrorMessage(arg.Description);
                }
            }

            /// <summary>
            /// After an earlier error the form simply closes. Otherwise the Stop button becomes
            /// Close: ErrorOccurred and DragonCrashed set their text and close at once,
            /// UserCanceled keeps the form open with its message, and Normal sets the bar to 100
            /// and waits for the user.
            /// </summary>
            private void AdaptationManager_VocabularyExtensionFinished(AdaptationFinishReason adaptationFinishReason)
            {
                Trace.LogEnter("VocabularyExtensionProgressHandler", "AdaptationManager_VocabularyExtensionFinished");
                if (ProgressForm.InvokeRequired)
                {
                    ProgressForm.Invoke(new TemplatedVoidDelegate<AdaptationFinishReason>(AdaptationManager_VocabularyExtensionFinished), adaptationFinishReason);
                    return;
                }

                if (_errorOccured)
                {
                    ProgressForm.Close();
                    return;
                }
                _hasFinished = true;           

                ProgressForm.CancelButtonText = Strings.TEXT_CLOSE;
                switch (adaptationFinishReason)
                {
                    case AdaptationFinishReason.ErrorOccurred:
                        ProgressForm.ProgressText = Recognition.Resources.Strings.VOCABULARY_EXTENSION_FAILED;
                        ProgressForm.Close();
                        return;
                    case AdaptationFinishReason.DragonCrashed:
                        ProgressForm.ProgressText = Recognition.Resources.Strings.VOCABULARY_EXTENSION_DRAGONCRASHED;
                        ProgressForm.Close();
                        return;
                    case AdaptationFinishReason.UserCanceled:
                        ProgressForm.ProgressText = Recognition.Resources.Strings.VOCABULARY_EXTENSION_USER_CANCELED;
                        return;
                    case AdaptationFinishReason.Normal:
                        ProgressForm.ProgressText = Recognition.Resources.Strings.VOCABULARY_EXTENSION_COMPLETED;
                        ProgressForm.ProgressValue = 100;
                        break;
                }
            }

            /// <summary>
            /// Action for stopping extension operation upon Cancel being pressed 
            /// </summary>
            private void ProgressFormCancelButtonClicked(object sender, EventArgs e)
            {
                Trace.LogEnter("VocabularyExtensionProgressHandler", "ProgressForm_CancelButtonClicked");
                if (_hasFinished)
                {
                    ProgressForm.Close();
                    return;
                }

                _isStopping = true;
            }
            #endregion Private methods

            #region Data members
            /// <summary>
            /// Both properties are set once in the constructor; the three flags are written on the
            /// UI thread and start as false.
            /// </summary>
            private FrmProgress ProgressForm { get; set; }
            private AdaptationManager AdaptManager { get; set; }
            private bool _isStopping;
            private bool _hasFinished;
            private bool _errorOccured;
            #endregion
        }
        #endregion Private static methods for vovabulary extension event handling
        #region Private static methods

        /// <summary>
        /// Runs on a pool thread with the FrmAdaptationProgress passed as the state object; a state
        /// of any other type does nothing.
        /// </summary>
        private static void StartCollectingUnknownWordsInThreadPool(object invokeForm)
        {
            Trace.LogEnter("AdaptationUIHelper", "StartCollectingUnknownWordsInThreadPool");
            var frmInvoke = invokeForm as FrmAdaptationProgress;

            if (frmInvoke != null)
            {
                // Begin and End bracket the manager call; End sits in the finally, so it runs even
                // when collection throws.
                frmInvoke.Begin();
                
                try
                {
                    AdaptationManager.I.StartCollectingUnknownWords(frmInvoke);
                }
                finally
                {
                    if (frmInvoke.DictationsGrouppedByProfiles.Count == 0) //If adaptation process was stopped during unknown words collection then we should restore selection
                    {
                        try
                        {
                            // Any failure of this reload is swallowed so that End still runs.
                            AdaptationManager.I.GetDictationsForAdaptation(AdaptationMode.Full, false, frmInvoke, null);
                        }
                        catch
                        {
                        }
                    }
                    
                    frmInvoke.End();
                }

                // Auto-close applies only when no unknown words were found; with at least one
                // word, the worker leaves the form open.
                if(AdaptationManager.I.AutoCloseProgressFormAfterSuccessfulAdaptation)
                {
                    var userInteractionIsNeeded = frmInvoke.UnknownWords != null && frmInvoke.UnknownWords.Count > 0;
                    if(!userInteractionIsNeeded)
                    {
                        CloseProgressForm(frmInvoke);
                    }                    
                }
            }
        }

        /// <summary>
        /// Same bracket as the collection worker, but the dictation list is reloaded after every
        /// import, and auto-close does not depend on the result.
        /// </summary>
        private static void StartVocabularyExtensionInThreadPool(object param)
        {
            Trace.LogEnter("AdaptationUIHelper", "StartVocabularyExtensionInThreadPool");
            var vocabularyExtensionThreadParam = param as VocabularyExtensionThreadParam;
            if (vocabularyExtensionThreadParam != null)
            {
                vocabularyExtensionThreadParam.InvokeForm.Begin();
                try
                {
                    AdaptationManager.I.StartVocabularyExtension(vocabularyExtensionThreadParam.AdaptationData, vocabularyExtensionThreadParam.InvokeForm);
                }
                finally
                {
                    try
                    {
                        // Reloading refreshes the list of dictations for adaptation after the
                        // import; a failure here is ignored so End is still reached.
                        AdaptationManager.I.GetDictationsForAdaptation(AdaptationMode.Full, false, vocabularyExtensionThreadParam.InvokeForm, null);
                    }
                    catch
                    {
                    }
                    vocabularyExtensionThreadParam.InvokeForm.End();
                }
                if (AdaptationManager.I.AutoCloseProgressFormAfterSuccessfulAdaptation)
                {
                    CloseProgressForm(vocabularyExtensionThreadParam.InvokeForm);
                }
            }
        }

        /// <summary>
        /// Accepts both FrmProgress and FrmAdaptationProgress through their common base; null is
        /// ignored.
        /// </summary>
        private static void CloseProgressForm(FrmBeginEndCallbackBase progressForm)
        {
            Trace.LogEnter("AdaptationUIHelper", "StartAcousticAdaptation");

            if (progressForm == null)
            {
                return;
            }

            // Calls from pool threads re-enter this method on the form's thread through a
            // synchronous Invoke, so the worker waits until the form has been asked to close.
            if (progressForm.InvokeRequired)
            {
                progressForm.Invoke(new Action<FrmBeginEndCallbackBase>(CloseProgressForm), progressForm);
                return;
            }

            // FrmAdaptationProgress is closed through its own CloseForm, and any other form
            // through plain Close.
            var adaptationProgressForm = progressForm as FrmAdaptationProgress;
            if(adaptationProgressForm != null)
            {
                adaptationProgressForm.CloseForm();
            }
            else
            {
                progressForm.Close();    
            }           
        }

        /// <summary>
        /// Starts acoustic adaptation.
        /// </summary>
        /// <param name="parent">Parent window, which should be disabled, when acoustic adaptation user interface form is modal</param>
        public static void StartAcousticAdaptation(Form parent)
        {
            Trace.LogEnter("AdaptationUIHelper", "StartAcousticAdaptation");

            try
            {
                // Same pattern as vocabulary extension, but the form is a local, so
                // DisplayedAdaptationProgressForm is not changed by acoustic adaptation.
                IsAdaptationInProgress = true;

                using (var adaptationProgressForm = new FrmAdaptationProgress(AdaptationManager.I, AdaptationProgressType.PerformAcousticAdaptation))
                {
                    adaptationProgressForm.HelpID = 120;
                    ThreadPool.QueueUserWorkItem(StartAcousticAdaptationInThreadPool, adaptationProgressForm);
                    // Nothing is read from the form after it closes; the outcome is left to the
                    // form and the manager.
                    adaptationProgressForm.ShowDialog(parent);
                }
            }
            finally
            {
                IsAdaptationInProgress = false;
                OnAdaptationFinished();
            }
        }

        /// <summary>
        /// The worker runs Begin, the acoustic adaptation, a swallowed dictation reload and End in
        /// that order, then auto-closes the form if the manager setting allows it.
        /// </summary>
        private static void StartAcousticAdaptationInThreadPool(object invokeForm)
        {
            Trace.LogEnter("AdaptationUIHelper", "StartAcousticAdaptationInThreadPool");

            var frmInvoke = invokeForm as FrmAdaptationProgress;
            if (frmInvoke != null)
            {
                frmInvoke.Begin();
                
                try
                {
                    AdaptationManager.I.StartAcousticAdaptation(frmInvoke);
                }
                finally
                {
                    try
                    {
                        AdaptationManager.I.GetDictationsForAdaptation(AdaptationMode.Full, false, frmInvoke, null);
                    }
                    catch
                    {
                    }
                    frmInvoke.End();
                }
                if (AdaptationManager.I.AutoCloseProgressFormAfterSuccessfulAdaptation)
                {
                    CloseProgressForm(frmInvoke);
                }                
            }
        }

        /// <summary>
        /// Attach VocabularyExtensionProgressHandler frm object to events of vocabulary extension
        /// </summary>
        /// <param name="frm"></param>
        /// <returns></returns>
        public static VocabularyExtensionProgressHandler AttachVocabularyExtensionEventsToProgressForm(FrmProgress frm)
        {
            Trace.LogEnter("AdaptationUIHelper", "AttachVocabularyExtensionEventsToProgressForm");
            // The handler's constructor already subscribes to the manager, so the caller must keep
            // the returned object and pass it to the detach method once the form has closed.
            return new VocabularyExtensionProgressHandler(frm, AdaptationManager.I);
        }
        /// <summary>
        /// Detach VocabularyExtensionProgressHandler frm object from events of vocabulary extension
        /// </summary>
        /// <param name="vocExtProgressHandler">Previously created VocabularyExtensionProgressHandler object</param>
        public static void DetachVocabularyExtensionEventsFromProgressForm(VocabularyExtensionProgressHandler vocExtProgressHandler)
        {
            Trace.LogEnter("AdaptationUIHelper", "DetachVocabularyExtensionEventsFromProgressForm");
            // A null handler is accepted, so a finally block still runs safely when attaching
            // failed.
            if (vocExtProgressHandler != null)
            {
                vocExtProgressHandler.DetachVocabularyExtensionEventsFromProgressForm();
            }
        }
        #region Public structs/classes
        /// <summary>
        /// Helper class for pass parameters to vocabulary extension thread
        /// </summary>
        internal sealed class VocabularyExtensionThreadParam
        {
            /// <summary>
            /// Carries the per-profile word data and the form through QueueUserWorkItem's single
            /// state argument; both are set once here and only read afterwards.
            /// </summary>
            internal VocabularyExtensionThreadParam(Dictionary<DragonProfile, VocabularyExtensionData> data, FrmBeginEndCallbackBase frmInvoke)
            {
                Trace.LogEnter("VocabularyExtensionThreadParam", "VocabularyExtensionThreadParam");
                AdaptationData = data;
                InvokeForm = frmInvoke;
            }
            internal Dictionary<DragonProfile, VocabularyExtensionData> AdaptationData { get; private set; }
            internal FrmBeginEndCallbackBase InvokeForm { get; private set; }
        }

        #endregion
	    #endregion
    }

}
