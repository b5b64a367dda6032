/*
 * Runs Dragon's general training and audio setup for a profile as modal steps in the UI, through
 * one shared instance reached via I. TrainUser lets subscribers of TrainUserStartingPreview
 * cancel, then initializes Dragon for the profile. For sources other than Analog and USB it checks
 * for audio setup and may offer to run it. It then starts the wrapper's training and shows a
 * closable progress form until Dragon's dialog closes. The form lives in _trainingForm, which the
 * calling thread, the DialogClosed handler and the finally blocks all share;
 * CloseTrainingAudioSetupForm is where it is closed and the field cleared.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common.EventHandling;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;
using Zentevik.GALNENIA.SpeechExec.Recognition.Helpers;
using Zentevik.GALNENIA.SpeechExec.Recognition.Models;
using Zentevik.GALNENIA.SpeechExec.Recognition.Resources;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Recognition.Helpers;
using Zentevik.GALNENIA.SpeechExec.Common.Resources;
using SpExec.Core.UI;
using SpExec.Core.UI.Resources;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers
{
    /// <summary>
    /// The private constructor and the static constructor ensure one instance, so all callers share
    /// the same _trainingForm and the same TrainUserStartingPreview subscribers.
    /// </summary>
    public class TrainManager
    {
        #region Fields
        private static TrainManager _instance;
        private DragonProfile _dragonProfile;
        /// <summary>
        /// The progress form that is currently open, or null when none is open or once
        /// CloseTrainingAudioSetupForm has run; the DialogClosed handler may reach it from another
        /// thread.
        /// </summary>
        private FrmCloseMessageBox _trainingForm;
        private static bool _requiresDragonUserChange = false;
        private static string _errorLocalizedMessage = string.Empty;
        #endregion

        #region Events
        /// <summary>
        /// Raised before any work in TrainUser; a handler that sets Cancel to true makes TrainUser
        /// return at once, without initializing Dragon or showing any form.
        /// </summary>
        public event Action<CancelEventArgs> TrainUserStartingPreview;
        #endregion

        #region Constructor
        private TrainManager()
        {
        }

        static TrainManager()
        {
            _instance = new TrainManager();
        }
        #endregion

        #region Public methods.

        /// <summary>
        /// Train User
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="profile">The dragon profile.</param>
        public void TrainUser(IWindow parent, DragonProfile profile)
        {
            // Passes no link callback, so if an error is shown with the troubleshooting link, the
            // link gets a null callback.
            this.TrainUser(parent, profile, null);
        }
        /// <summary>
        /// Train User
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="profile">The dragon profile.</param>
        /// <param name="linkClickedCallback">
        /// Callback for when the link is clicked, callback receives the parent passed in, or null if not passed in.
        /// </param>
        public void TrainUser(IWindow parent, DragonProfile profile, VoidDelegate linkClickedCallback)
        {
            Trace.LogEnter("TrainManager", "TrainUser", "profile: {0}", profile);
            // A local copy kept for the finally block, because CloseTrainingAudioSetupForm sets
            // _trainingForm to null before Dispose would be reached.
            FrmCloseMessageBox trainingForm = null;
            try
            {
                if (TrainUserStartingPreview != null)
                {
                    CancelEventArgs cancelEventArgs = new CancelEventArgs();
                    TrainUserStartingPreview(cancelEventArgs);
                    if (cancelEventArgs.Cancel)
                        return;
                }

                _dragonProfile = profile;
                // When this returns false, no training takes place and the else branch reports the
                // error that RecognitionHelper stored.
                bool initializationSuccessful = RecognitionHelper.InitializeDragonWithProgress(_dragonProfile, RecognitionHelper.InitializingFor.TrainProfile);
                if (initializationSuccessful)
                {
                    bool start = false;
                    // Analog and USB sources start training directly. Every other source first has
                    // its audio setup checked, and the user may be offered the setup. So start is
                    // true only if setup is in place after that.
                    if (profile.DictationSource == DictationSource.Analog ||
                        profile.DictationSource == DictationSource.USB)
                    {
                        start = true;
                    }
                    else
                    {
                        start = IsAudioSetupForOpenedProfile(parent);
                    }

                    if (start)
                    {
                        // Subscribed before training starts so the handler can close the progress
                        // form when Dragon's dialog closes; the handler removes itself, so each
                        // subscription lasts for one DialogClosed event.
                        SingletonManager.DragonWrapper.DialogClosed += DragonWrapper_DialogClosed;

                        _trainingForm = new FrmCloseMessageBox();
                        trainingForm = _trainingForm;
                        _trainingForm.Title = RecognitionErrorStrings.DRAGON_DIALOG_GENERAL_TRAINING;
                        _trainingForm.Message = RecognitionErrorStrings.DRAGON_GENERAL_TRAINING_IN_PROGRESS;
                        _trainingForm.ButtonText = CommonStrings.CLOSE;
                        // The handle is created here so that a close from another thread is
                        // marshalled to this thread.
                        IntPtr trainingFormHandle = _trainingForm.Handle;

                        // ShowDialog below blocks this thread until the form closes, either
                        // through its Close button or through CloseTrainingAudioSetupForm called
                        // from the DialogClosed handler.
                        SingletonManager.DragonWrapper.TrainUser(parent);
                        // Not shown when the DialogClosed handler has already closed the form.
                        if (_trainingForm != null)
                            _trainingForm.ShowDialog(parent);

                        //Save user files
                        SingletonManager.DragonWrapper.SaveUser();

                        // Saving and the trained-flag update run once the modal form has closed by
                        // either path; the flag is recorded for the profile's roaming folder, user
                        // name and dictation source.
                        SingletonManager.DragonProfileManager.UpdateIsTrained(profile.RoamingFolderPath, profile.UserName, profile.DictationSource);
                    }
                }
                else
                {
                    // A ProfileRestoreException gets a plain error box; any other failure gets the
                    // message with a troubleshooting link, which uses linkClickedCallback.
                    if (RecognitionHelper.LastException is ProfileRestoreException)
                        MessageBox.Show(parent, RecognitionHelper.ErrorLocalizedMessage, Strings.ERROR_GENERIC_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    else
                        FrmMessageWithLink.ShowErrorWithTroubleshootingLink(RecognitionHelper.ErrorLocalizedMessage, parent, linkClickedCallback);

                    // Cleared so that a later call does not see this failure's exception.
                    RecognitionHelper.LastException = null;
                }
            }
            finally
            {
                // Runs on every exit, including the preview cancel and exceptions. It closes a
                // form that is still open (nothing happens when _trainingForm is already null) and
                // disposes the local reference, because closing a form shown with ShowDialog does
                // not dispose it.
                CloseTrainingAudioSetupForm();
                if (trainingForm != null)
                    trainingForm.Dispose();
            }
        }

        /// <summary>
        /// Unsubscribes first, ignoring any error from the removal, so one subscription handles one
        /// close. It then closes the progress form, which ends the ShowDialog wait in the calling
        /// method.
        /// </summary>
        private void DragonWrapper_DialogClosed(Zentevik.GALNENIA.SpeechExec.Recognition.Enums.RecognitionState state)
        {
            //unsubscribe from event
            try
            {
                SingletonManager.DragonWrapper.DialogClosed -= new Zentevik.GALNENIA.SpeechExec.Recognition.Helpers.DragonDialogHandler(DragonWrapper_DialogClosed);
            }
            catch { }
            CloseTrainingAudioSetupForm();
        }

        /// <summary>
        /// Called off the form's thread, it re-invokes itself on that thread through Invoke and
        /// returns, so Close and the null assignment run only on the form's thread. Invoke relies
        /// on the handle that was created before the Dragon call.
        /// </summary>
        private void CloseTrainingAudioSetupForm()
        {
            Trace.LogEnter("TrainManager", "CloseTrainingAudioSetupForm");
            if (_trainingForm != null)
            {
                if (_trainingForm.InvokeRequired)
                {
                    _trainingForm.Invoke(new VoidDelegate(CloseTrainingAudioSetupForm));
                    return;
                }

                _trainingForm.Close();
                _trainingForm = null;
            }
        }

        /// <summary>
        /// Run the Audio Setup for the User that is currently opened in Dragon.
        /// </summary>
        /// <param name="parent"></param>
        public virtual void RunAudioSetupForOpenedUser(IWindow parent)
        {  
            // Uses the same form and DialogClosed sequence as the training branch of TrainUser,
            // but with no preview event and no Dragon initialization, and it shows the audio setup
            // title and message instead.
            Trace.LogEnter("TrainManager", "RunAudioSetupForOpenedUser");
            FrmCloseMessageBox trainingForm = null;
            try
            {
                SingletonManager.DragonWrapper.DialogClosed += new Zentevik.GALNENIA.SpeechExec.Recognition.Helpers.DragonDialogHandler(DragonWrapper_DialogClosed);

                _trainingForm = new FrmCloseMessageBox();
                trainingForm = _trainingForm;
                _trainingForm.Title = RecognitionErrorStrings.DRAGON_DIALOG_AUDIO_SETUP;
                _trainingForm.Message = RecognitionErrorStrings.DRAGON_AUDIO_SETUP_IN_PROGRESS;
                _trainingForm.ButtonText = CommonStrings.CLOSE;
                // The handle is created here so that a close from another thread is
                // marshalled to this thread.
                IntPtr trainingFormHandle = _trainingForm.Handle;

                SingletonManager.DragonWrapper.RunAudioSetupForOpenedUser(parent);
                // Not shown when the DialogClosed handler has already closed the form.
                if (_trainingForm != null)
                    _trainingForm.ShowDialog(parent);

                // Saving depends on what the wrapper reports after the form closes, so a setup
                // that is not in place leaves the user files unsaved.
                if (SingletonManager.DragonWrapper.IsAudioSetUpForOpenedProfile())
                {
                    //save user files
                    SingletonManager.DragonWrapper.SaveUser();
                }
            }
            finally
            {
                CloseTrainingAudioSetupForm();
                if (trainingForm != null)
                    trainingForm.Dispose();
            }
        }
        #endregion

        #region Event handlers

        /// <summary>
        /// Train User OnlineModel_Initialized
        /// </summary>
        void OnlineModel_Initialized(object sender, EventArgs e)
        {
            Trace.LogEnter("TrainManager", "OnlineModel_Initialized");
            try
            {
                OnlineRecognizerModel.I.Initialized -= new EventHandler(OnlineModel_Initialized);
            }
            catch { }
        }

        /// <summary>
        /// Train User OnlineModel_PreviewUserChanged
        /// </summary>
        void OnlineModel_PreviewUserChanged(object sender, EventArgs e)
        {
            Trace.LogEnter("TrainManager", "OnlineModel_PreviewUserChanged");
            try
            {
                OnlineRecognizerModel.I.PreviewUserChanged -= new EventHandler(OnlineModel_PreviewUserChanged);
            }
            catch { }
        }

        /// <summary>
        /// Train User OnlineModel_UserChanged
        /// </summary>
        void OnlineModel_UserChanged(object sender, EventArgs e)
        {
            Trace.LogEnter("TrainManager", "OnlineModel_UserChanged");
            try
            {
                OnlineRecognizerModel.I.UserChanged -= new EventHandler(OnlineModel_UserChanged);
            }
            catch { }
        }

        #endregion

        #region Static properties

        /// <summary>
        /// Instance
        /// </summary>
        public static TrainManager I
        {
            get { return _instance; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Goes straight to the wrapper; here dictationSource is an int, unlike the DictationSource
        /// enum used on profiles.
        /// </summary>
        public bool IsProfileTrained(string userPath, string user, int dictationSource)
        {
            Trace.LogEnter("TrainManager", "IsProfileTrained");
            return SingletonManager.DragonWrapper.IsProfileTrained(userPath, user, dictationSource);
        }

        /// <summary>
        /// Asks the user only when the opened profile lacks audio setup. The result queries the
        /// wrapper again, so it is true only if setup was already done, or if the user chose Yes
        /// and setup is now reported. A No returns false, and TrainUser then skips training.
        /// </summary>
        public bool IsAudioSetupForOpenedProfile(IWindow parent)
        {
            Trace.LogEnter("TrainManager", "IsAudioSeUpForOpenedProfile");
            if (!SingletonManager.DragonWrapper.IsAudioSetUpForOpenedProfile())
            {
                if (DialogResult.Yes == MessageBox.Show(parent, RecognitionErrorStrings.DRAGON_USER_IS_NOT_CALIBRATED, CommonStrings.WARNING,
                                                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                {
                    RunAudioSetupForOpenedUser(parent);
                }
            }
            return SingletonManager.DragonWrapper.IsAudioSetUpForOpenedProfile();
        }
        #endregion
    }
}
