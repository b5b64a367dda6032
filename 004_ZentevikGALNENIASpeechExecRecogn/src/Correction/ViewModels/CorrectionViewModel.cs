/*
 * Connects a CorrectionControl to the PlayManager.I audio singleton so a user can play back a
 * dictation while correcting its RTF transcript, and turns toolbar clicks into playback, caret,
 * save, suspend, finish and cancel actions. The host must call Initialize with a control before
 * Open; Initialize subscribes to three PlayManager events, and DeInitialize, which Close also
 * runs, removes them and drops the control. While playback or winding runs, the RTF read-only
 * state is saved in _rtfReadOnlyStateBeforePlayback and restored when audio returns to Paused. A
 * Windows Forms timer autosaves with two intervals, and the Suspend and Finish paths save before
 * they validate dictation properties and raise FormFinish.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;

using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;

using ObjectFactory = Zentevik.GALNENIA.SpeechExec.Core.ObjectFactory;
using IOOperation = Zentevik.GALNENIA.SpeechExec.Common.Utility.IOOperation;
using OurResources = Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Resources;
using RecognitionUIErrorStrings = Zentevik.GALNENIA.SpeechExec.Recognition.UI.Resources.RecognitionUIErrorStrings;
using RTFToolbarItems = Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems;
using FormFinishReason = Zentevik.GALNENIA.SpeechExec.Recognition.UI.Enums.FormFinishReason;

using SpeechExec.Recognition.Settings.UI.Enums;
using SpeechExec.Recognition.Settings.UI.Exceptions;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.UI.Controls;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.UI.Forms;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.Managers;

using Zentevik.GALNENIA.SpeechExec.Common.EventHandling;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;

using SpExec.Recorder.Types.Audio;

using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Forms;
using Zentevik.GALNENIA.SpeechExec.Recognition.WordProcessing;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.ViewModels
{
    /// <summary>
    /// A Component-based view model with no UI of its own. Audio goes through PlayManager.I and
    /// word deselection through TextManager.I, both shared singletons, so their state is seen by
    /// every other user of them.
    /// </summary>
    public sealed class CorrectionViewModel : Component
    {
        // vars
        private CorrectionViewModelHelper _vmHelper;
        private CorrectionControl _correctionControl;
        /// <summary>
        /// Stored only after both files pass the checks in Open, and passed to
        /// ShowDicationPropertiesDialog subscribers.
        /// </summary>
        private string _audioFilePath;
        /// <summary>
        /// Marks one playback session, so the read-only state is saved on the first Playing or
        /// winding state and not overwritten by later ones.
        /// </summary>
        private bool _playbackStarted;
        /// <summary>
        /// The IsRTFReadOnly value from before playback, restored by PlaybackFinished.
        /// </summary>
        private bool _rtfReadOnlyStateBeforePlayback;
        /// <summary>
        /// Written by the IsReadOnly setter only while a control is attached. It blocks Suspend and
        /// Finish in OnFormFinish and is passed to the toolbar refresh.
        /// </summary>
        private bool _isReadOnly = false;
        /// <summary>
        /// Created in the constructor, but its Interval is set only in InitializeAutoSaveTimer and
        /// it switches from the after-open delay to the periodic one on the first tick.
        /// </summary>
        private Timer _timerAutoSave;

        #region PreviewCancel

        /// <summary>
        /// Raised by PerformCancel before the form closes. A handler that sets Cancel keeps the
        /// form open. It is not raised after Shutdown.
        /// </summary>
        public event CancelEventHandler PreviewCancel;

        #endregion

        #region FormFinish

        /// <summary>
        /// Carries the reason the form ends. For Suspend and Finish it is raised only after saving
        /// and after dictation property validation passes.
        /// </summary>
        public event FormFinished FormFinish;

        #endregion

        #region PlaybackPrepareRequest

        /// <summary>
        /// Relays PlayManager's request unchanged, with the requested AudioState.
        /// </summary>
        public event TemplatedVoidDelegate<AudioState> PlaybackPrepareRequest;

        #endregion

        #region CorrectionRTFToolClicked

        /// <summary>
        /// Raised only through ExecuteRTFFunctionality; this class never acts on RTF tools itself.
        /// </summary>
        public event RTFToolClicked CorrectionRTFToolClicked;

        #endregion

        #region EnableSpeechMikeSupport

        /// <summary>
        /// When nothing subscribes, OnEnableSpeechMikeSupport falls back to
        /// PlayManager.I.InitializeActionTimer.
        /// </summary>
        public event EventHandler EnableSpeechMikeSupport;

        #endregion

        #region DisableSpeechMikeSupport

        /// <summary>
        /// When nothing subscribes, OnDisableSpeechMikeSupport falls back to
        /// PlayManager.I.DeinitializeActionTimer.
        /// </summary>
        public event EventHandler DisableSpeechMikeSupport;

        #endregion

        #region ShowDicationPropertiesDialog

        /// <summary>
        /// Receives the audio file path stored by Open; null if Open has not succeeded.
        /// </summary>
        public event Action<String> ShowDicationPropertiesDialog;

        #endregion

        #region SMAOutOfRange

        /// <summary>
        /// Raised by OnSMAOutOfRange only when the previous out-of-range notice counts as handled.
        /// </summary>
        public event EventHandler SMAOutOfRange;

        #endregion

        #region SMAOutOfRangeHandled

        public event EventHandler SMAOutOfRangeHandled;

        #endregion

        #region Startup

        #region Init and Deinit

        /// <summary>
        /// Creates and wires the autosave timer but does not start it. No control is attached yet,
        /// so Initialize must follow before Open.
        /// </summary>
        public CorrectionViewModel()
        {
            Trace.LogEnter("CorrectionViewModel", "CorrectionViewModel");

            _timerAutoSave = ObjectFactory.GetInstance<Timer>(false);
            _timerAutoSave.Tick += _timerAutoSave_Tick;
        }

        /// <summary>
        /// Each call adds the three PlayManager handlers and the ToolClicked handler again. Calling
        /// it twice without DeInitialize in between makes each event run twice.
        /// </summary>
        public void Initialize(CorrectionControl correctionControl)
        {
            Trace.LogEnter("CorrectionViewModel", "Initialize");

            CorrectionControl = correctionControl;

            PlayManager.I.AudioStateChange += AudioStateChange;
            PlayManager.I.PlaybackPrepareRequest += PlayManagerPlaybackPrepareRequest;
            PlayManager.I.VolumeLevelChanged += VolumeLevelChanged;

            // The helper is fetched last. Save and the timer helpers fail until this line has run.
            _vmHelper = ObjectFactory.GetInstance<CorrectionViewModelHelper>();
        }
        #endregion

        #region OpenAutoSaving

        /// <summary>
        /// True until the first tick, which switches the timer from the after-open delay to the
        /// periodic interval.
        /// </summary>
        private bool _firstAutoSave = true;  // flag to apply autosave after editing started
        /// <summary>
        /// A default that InitializeAutoSaveTimer replaces with its autoSavePeriod argument.
        /// </summary>
        private int _autoSaveTime = 60; // in seconds
        private bool _isAutoSaveEnabled = true;
        /// <summary>
        /// Becomes true once InitializeAutoSaveTimer runs and is never reset. The IsRTFReadOnly
        /// setter re-enables the timer only when it is true.
        /// </summary>
        private bool _autoSaveTimerInitialized;
        /// <summary>
        /// A plain flag, read when the timer starts, on every tick through AutoSaveDocument, and by
        /// the helper's Save.
        /// </summary>
        public bool IsAutoSaveEnabled
        {
            get { return _isAutoSaveEnabled; }
            set { _isAutoSaveEnabled = value; }
        }

        /// <summary>
        /// Both arguments are seconds. For example, (10, 60) makes the first tick come after 10000
        /// ms, and from then on the interval is 60000 ms. The helper decides whether the timer
        /// really starts, using IsAutoSaveEnabled.
        /// </summary>
        public void InitializeAutoSaveTimer(int autoSaveIntervalAfterOpen, int autoSavePeriod)
        {
            Trace.LogEnter("CorrectionViewModel", "InitializeAutoSaveTimer", "{0}, {1}", autoSaveIntervalAfterOpen, autoSavePeriod);

            _autoSaveTime = autoSavePeriod;
            _autoSaveTimerInitialized = true;
            _timerAutoSave.Interval = autoSaveIntervalAfterOpen * 1000; // convert to millius
            _timerAutoSave_Start();
        }

        /// <summary>
        /// Saves through the same helper path as the toolbar Save, but does nothing when autosave
        /// is disabled.
        /// </summary>
        public void AutoSaveDocument()
        {
            Trace.LogEnter("CorrectionViewModel", "AutoSaveDocument");

            if (!IsAutoSaveEnabled)
                return;

            Save();
        }

        /// <summary>
        /// On the first tick only, the timer is stopped and its interval is switched to the
        /// periodic value before saving. This method does not restart the timer itself; Save hands
        /// the timer and the enabled flag to the helper.
        /// </summary>
        private void _timerAutoSave_Tick(Object sender, EventArgs e)
        {
            Trace.LogEnter("CorrectionViewModel", "_timerAutoSave_Tick");

            if (_firstAutoSave)
            {
                _firstAutoSave = false;
                _timerAutoSave_Stop();
                _timerAutoSave.Interval = _autoSaveTime * 1000; // convert to millius
            }

            AutoSaveDocument();
        }

        /// <summary>
        /// The helper gets the enabled flag, so starting with autosave disabled leaves it to the
        /// helper whether the timer runs.
        /// </summary>
        private void _timerAutoSave_Start()
        {
            Trace.LogEnter("CorrectionViewModel", "_timerAutoSave_Start");

            _vmHelper.AutoSaveTimer_Start(_timerAutoSave, IsAutoSaveEnabled);
        }

        private void _timerAutoSave_Stop()
        {
            Trace.LogEnter("CorrectionViewModel", "_timerAutoSave_Stop");

            _vmHelper.AutoSaveTimer_Stop(_timerAutoSave);
        }

        /// <summary>
        /// it is used for testing - to call timerAutosave_Tick manual instead waiting untill it is fired
        /// </summary>
        public void SimulateAutoSaveTimerTick()
        {
            Trace.LogEnter("CorrectionViewModel", "SimulateAutoSaveTimerTick");

            // Passes null EventArgs, which the tick handler ignores. On the first call it also
            // switches the interval, as a real first tick would.
            _timerAutoSave_Tick(_timerAutoSave, null);
        }



        #endregion

        /// <summary>
        /// Called by PlayManager and passes the state to this class's own subscribers.
        /// </summary>
        private void PlayManagerPlaybackPrepareRequest(AudioState state)
        {
            Trace.LogEnter("CorrectionViewModel", "PlayManagerPlaybackPrepareRequest", "{0}", state);

            // notify
            OnPlaybackPrepareRequest(state);
        }

        /// <summary>
        /// Does nothing without a control or a volume meter view model, for example after
        /// DeInitialize has cleared the control.
        /// </summary>
        private void VolumeLevelChanged(int volumeLevel)
        {
            Trace.LogEnter("CorrectionViewModel", "VolumeLevelChanged", "{0}", volumeLevel);

            if (_correctionControl != null && _correctionControl.VolumeMeterVM != null)
            {
                _correctionControl.VolumeMeterVM.VolumeVM.Value = volumeLevel;
            }
        }

        /// <summary>
        /// The PlayManager event carries no arguments; HandleAudioStateChanged reads the state back
        /// from PlayManager.I.
        /// </summary>
        private void AudioStateChange()
        {
            Trace.LogEnter("CorrectionViewModel", "AudioStateChange");

            HandleAudioStateChanged();
        }

        /// <summary>
        /// Has no null check, so it needs an attached control.
        /// </summary>
        private void SetStatusbarText(String text)
        {
            Trace.LogEnter("CorrectionViewModel", "SetStatusbarText", "{0}", text);

            _correctionControl.SetStatusbarText(text);
        }

        /// <summary>
        /// Only the four active states have status text; any other state clears the status bar.
        /// </summary>
        private void SetStatusbarText(AudioState state)
        {
            Trace.LogEnter("CorrectionViewModel", "SetStatusbarText", "{0}", state);

            string text;
            switch (state)
            {
                case AudioState.Paused:
                    text = OurResources.ToolbarStrings.AUDIO_STATE_STOP;
                    break;

                case AudioState.Playing:
                    text = OurResources.ToolbarStrings.AUDIO_STATE_PLAYBACK;
                    break;

                case AudioState.FastForwarding:
                    text = OurResources.ToolbarStrings.AUDIO_STATE_FASTFORWARD;
                    break;

                case AudioState.Rewinding:
                    text = OurResources.ToolbarStrings.AUDIO_STATE_FASTREWIND;
                    break;

                default:
                    text = "";
                    break;
            }

            // remove "&"
            text = text.Replace("&", "");


            SetStatusbarText(text);
        }

        /// <summary>
        /// Throws if no control is attached, if the audio path is empty or the file is missing, and
        /// if a given RTF file is missing or lacks the .rtf extension. An empty RTF path returns
        /// false without opening anything. SpeechMike support is enabled only when the control's
        /// Open returns true.
        /// </summary>
        public bool Open(String audioFilePath, String rtfFilePath)
        {
            Trace.LogEnter("CorrectionViewModel", "Open", "{0}, {1}", audioFilePath, rtfFilePath);

            CheckInitialize();

            // check audio file
            if (string.IsNullOrEmpty(audioFilePath) == true)
            {
                throw new DictationAudioNotFoundException(null);
            }

            // File existence is checked through the factory's IOOperation, not File.Exists
            // directly.
            var io = ObjectFactory.GetInstance<IOOperation>();
            if (io.FileExists(audioFilePath) == false)
            {
                throw new DictationAudioNotFoundException(audioFilePath);
            }

            // check rtf file
            if (string.IsNullOrEmpty(rtfFilePath) == false)
            {
                if (io.FileExists(rtfFilePath) == false)
                {
                    throw new RtfDocumentNotFoundException(rtfFilePath);
                }

                // GetExtension includes the dot and ToLower makes the check case-insensitive:
                // "Report.RTF" passes, while "report.txt" or a name with no extension throws.
                if (Path.GetExtension(rtfFilePath).ToLower() != ".rtf")
                {
                    throw new RtfDocumentNotValidException(rtfFilePath);
                }

                // The audio is opened and its path stored before the RTF document is loaded into
                // the control.
                PlayManager.I.Open(audioFilePath);
                _audioFilePath = audioFilePath;

                bool ret = _correctionControl.Open(rtfFilePath);

                if (ret)
                    OnEnableSpeechMikeSupport();

                // HACK: in case that were opened rtf and audio file do not match
                // it can happen that filename and RTF document will not match and 
                // the document would be modified and the save button enabled, that's why it's necessary
                // to set the value in the RichEdit document to false again ...
                _correctionControl.IsRTFModified = false;

                // Applies the visibility preference the host set on
                // IsDictationPropertiesPanelVisible before calling Open.
                _correctionControl.IsDictationPropertiesPanelVisible = IsDictationPropertiesPanelVisible;

                return ret;
            }

            // Reached only when no RTF path was given; the audio is not opened in that case.
            return false;
        }

        /// <summary>
        /// Exceptions from closing playback and the control are swallowed, so DeInitialize always
        /// runs. DeInitialize goes through the SpeechMike disable path a second time.
        /// </summary>
        public void Close()
        {
            Trace.LogEnter("CorrectionViewModel", "Close");

            OnDisableSpeechMikeSupport();

            try
            {
                PlayManager.I.Close();
            }
            catch
            { }

            try
            {
                _correctionControl.Close();
            }
            catch
            { }

            // deinit
            DeInitialize();
        }

        #endregion

        #region Setting/Getting Audio States

        #region Prepare

        /// <summary>
        /// Only records the wanted action in PlayManager.I.NextAction; nothing starts here.
        /// HandleAudioStateChanged treats Paused with a pending NextAction as that action.
        /// </summary>
        public void PreparePlay()
        {
            Trace.LogEnter("CorrectionViewModel", "PreparePlay");

            PlayManager.I.NextAction = AudioState.Playing;
        }

        public void PrepareFastForward()
        {
            Trace.LogEnter("CorrectionViewModel", "PrepareFastForward");

            PlayManager.I.NextAction = AudioState.FastForwarding;
        }

        public void PrepareFastRewind()
        {
            Trace.LogEnter("CorrectionViewModel", "PrepareFastRewind");

            PlayManager.I.NextAction = AudioState.Rewinding;
        }

        #endregion

        #region Do Actions

        /// <summary>
        /// Unlike PreparePlay, this asks PlayManager to start at once. The toolbar Playback button
        /// uses PreparePlay instead.
        /// </summary>
        public void Play()
        {
            Trace.LogEnter("CorrectionViewModel", "Play");

            PlayManager.I.StartPlay(true);
        }

        public void FastRewind()
        {
            Trace.LogEnter("CorrectionViewModel", "FastRewind");

            PlayManager.I.StartFastRewind(true);
        }

        public void FastForward()
        {
            Trace.LogEnter("CorrectionViewModel", "FastForward");

            PlayManager.I.StartFastForward(true);
        }

        #endregion

        /// <summary>
        /// Raised only when there are subscribers; with none the request is dropped.
        /// </summary>
        private void OnPlaybackPrepareRequest(AudioState state)
        {
            Trace.LogEnter("CorrectionViewModel", "OnPlaybackPrepareRequest", "{0}", state);
            if (PlaybackPrepareRequest != null)
            {
                PlaybackPrepareRequest(state);
            }
        }

        /// <summary>
        /// Many toolbar actions call this first, so the caret and text are never moved while audio
        /// runs.
        /// </summary>
        public void Stop()
        {
            Trace.LogEnter("CorrectionViewModel", "Stop");

            PlayManager.I.Stop(true);
        }

        /// <summary>
        /// All three toggle buttons are cleared so that HandleAudioStateChanged can then check at
        /// most one.
        /// </summary>
        private void UncheckAllAudioStateButton()
        {
            Trace.LogEnter("CorrectionViewModel", "UncheckAllAudioStateButton");

            if (_correctionControl != null)
            {
                _correctionControl.SetChecked(RecorderToolbarItems.Playback, false);
                _correctionControl.SetChecked(RecorderToolbarItems.FastForward, false);
                _correctionControl.SetChecked(RecorderToolbarItems.FastRewind, false);
            }
        }

        /// <summary>
        /// Runs on every AudioStateChange and does nothing while no control is attached.
        /// </summary>
        private void HandleAudioStateChanged()
        {
            Trace.LogEnter("CorrectionViewModel", "HandleAudioStateChanged");

            if (_correctionControl != null)
            {
                UncheckAllAudioStateButton();

                // While paused, a pending NextAction wins. For example, Paused with NextAction =
                // Playing checks Playback and treats playback as started. Paused with no NextAction
                // ends playback. In any other state the actual state is used.
                AudioState stateNew = PlayManager.I.AudioState == AudioState.Paused ? (PlayManager.I.NextAction == null ? PlayManager.I.AudioState : (AudioState)PlayManager.I.NextAction) : PlayManager.I.AudioState;

                switch (stateNew)
                {

                    case AudioState.Paused:
                        // PlaybackFinished does nothing unless PlaybackStarted began a session, so
                        // repeated Paused states are harmless.
                        PlaybackFinished();
                        break;

                    case AudioState.Playing:
                        _correctionControl.SetChecked(RecorderToolbarItems.Playback, true);
                        PlaybackStarted(true);
                        break;

                    case AudioState.FastForwarding:
                        _correctionControl.SetChecked(RecorderToolbarItems.FastForward, true);
                        // Winding passes false, so PlaybackStarted makes the text read-only no
                        // matter what the highlight setting is.
                        PlaybackStarted(false);
                        break;

                    case AudioState.Rewinding:
                        _correctionControl.SetChecked(RecorderToolbarItems.FastRewind, true);
                        PlaybackStarted(false);
                        break;
                }

                // The status text, volume meter and toolbar use the actual state, not the derived
                // one. During a pending start they can therefore still show Paused while Playback is
                // checked.
                AudioState stateCurrent = PlayManager.I.AudioState;

                // setup state text
                SetStatusbarText(stateCurrent);

                _correctionControl.VolumeMeterVM.State = stateCurrent;

                _correctionControl.RefreshToolbarItems(_isReadOnly, stateCurrent);
            }
        }

        #endregion

        #region Speech Mike functionality

        /// <summary>
        /// The host can take over SpeechMike handling by subscribing; otherwise PlayManager's own
        /// action timer is started.
        /// </summary>
        private void OnEnableSpeechMikeSupport()
        {
            Trace.LogEnter("CorrectionViewModel", "OnEnableSpeechMikeSupport");

            if (EnableSpeechMikeSupport != null)
            {
                EnableSpeechMikeSupport(this, null);
            }
            else
            {
                PlayManager.I.InitializeActionTimer();
            }
        }

        /// <summary>
        /// The mirror of OnEnableSpeechMikeSupport; with no subscriber, PlayManager's action timer
        /// is stopped.
        /// </summary>
        private void OnDisableSpeechMikeSupport()
        {
            Trace.LogEnter("CorrectionViewModel", "OnDisableSpeechMikeSupport");

            if (DisableSpeechMikeSupport != null)
            {
                DisableSpeechMikeSupport(this, null);
            }
            else
            {
                PlayManager.I.DeinitializeActionTimer();
            }
        }

        #endregion

        #region Properties

        public CorrectionControl CorrectionControl
        {
            get { return _correctionControl; }
            // The handler is attached on every assignment and detached only in DeInitialize. Assigning
            // the same control again without DeInitialize would make its tool clicks run twice.
            private set
            {
                _correctionControl = value;
                if (_correctionControl != null)
                {
                    _correctionControl.ToolClicked += CorrectionControlToolClicked;
                }
            }
        }

        /// <summary>
        /// Reads the live state from PlayManager each time and is not cached.
        /// </summary>
        public AudioState State
        {
            get { return PlayManager.I.AudioState; }
        }

        public bool IsRTFReadOnly
        {
            get
            {
                try
                {
                    // Returns false when no control is attached or the control throws.
                    return _correctionControl.IsRTFReadOnly;
                }
                catch
                { }
                return false;
            }
            set
            {
                if (_correctionControl != null)
                {
                    // With no control, the read-only value is dropped, but the autosave timer
                    // below is still updated.
                    _correctionControl.IsRTFReadOnly = value;
                }
                // Autosave runs only while the text is editable, autosave is enabled and its timer
                // was set up by InitializeAutoSaveTimer. Making the text read-only stops autosave.
                _timerAutoSave.Enabled = !value && IsAutoSaveEnabled && _autoSaveTimerInitialized;
            }
        }

        /// <summary>
        /// FindForm returns null when the control is not hosted, and casting null succeeds, so the
        /// call is skipped. A parent form of another type makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public void SetCorrectionSizeable(bool sizeable)
        {
            Trace.LogEnter("CorrectionViewModel", "SetCorrectionSizeable", "{0}", sizeable);

            var form = (FrmCorrection)_correctionControl.FindForm();
            if (form != null)
            {
                form.SetSizable(sizeable);
            }
        }

        /// <summary>
        /// The getter asks the control and returns false on any failure. The setter changes
        /// nothing, not even _isReadOnly, while no control is attached.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                try
                {
                    return _correctionControl.IsReadOnly;
                }
                catch { }
                return false;
            }

            set
            {
                if (_correctionControl != null)
                {
                    _isReadOnly = value;
                    _correctionControl.IsReadOnly = value;
                }
            }
        }
        #endregion

        #region Events Handlings

        /// <summary>
        /// Every toolbar click of the control arrives here, through the handler attached in the
        /// CorrectionControl setter.
        /// </summary>
        private void CorrectionControlToolClicked(RecorderToolbarItems item)
        {
            Trace.LogEnter("CorrectionViewModel", "CorrectionControlToolClicked");

            ExecutePlayerFunctionality(item);
        }

        private void OnRTFToolClicked(RTFToolbarItems item, bool value)
        {
            Trace.LogEnter("CorrectionViewModel", "OnRTFToolClicked", "{0}", value);
            if (CorrectionRTFToolClicked != null)
            {
                CorrectionRTFToolClicked(item, value);
            }
        }

        /// <summary>
        /// Public entry point for RTF tools; it only raises CorrectionRTFToolClicked.
        /// </summary>
        public void ExecuteRTFFunctionality(RTFToolbarItems item, bool value)
        {
            Trace.LogEnter("CorrectionViewModel", "ExecuteRTFFunctionality", "{0}", value);
            OnRTFToolClicked(item, value);
        }

        /// <summary>
        /// Runs once per session. Example: with an editable document, Playing sets IsRTFReadOnly to
        /// PlayManager.I.CorrectionEnableHighlight, while winding or a read-only view sets it to
        /// true. Because the IsRTFReadOnly setter also drives the autosave timer, a read-only
        /// result stops autosave during playback.
        /// </summary>
        private void PlaybackStarted(bool isPlayback)
        {
            Trace.LogEnter("CorrectionViewModel", "PlaybackStarted", "{0}", isPlayback);

            if (!_playbackStarted)
            {
                _playbackStarted = true;
                
                // disable inserting text into document when playing or fast forwarind audio
                _rtfReadOnlyStateBeforePlayback = IsRTFReadOnly;
                IsRTFReadOnly = isPlayback && !_isReadOnly && !_rtfReadOnlyStateBeforePlayback
                                    ? PlayManager.I.CorrectionEnableHighlight // in case of highlight transcription is allowed
                                    : true;

                // The form cannot be resized while audio runs; PlaybackFinished makes it sizable
                // again.
                SetCorrectionSizeable(false);
            }
        }

        /// <summary>
        /// Restoring the saved value through the setter also re-enables autosave when the document
        /// becomes editable again.
        /// </summary>
        private void PlaybackFinished()
        {
            Trace.LogEnter("CorrectionViewModel", "PlaybackFinished");

            if (_playbackStarted)
            {
                _playbackStarted = false;
                IsRTFReadOnly = _rtfReadOnlyStateBeforePlayback;
                SetCorrectionSizeable(true);
            }
        }

        /// <summary>
        /// Set only by Shutdown and never reset. It keeps PerformCancel from raising PreviewCancel.
        /// </summary>
        private bool _isShuttingDown;
        /// <summary>
        /// Finishes with Cancel, so OnFormFinish stops audio but neither saves nor validates, and
        /// no PreviewCancel handler can keep the form open.
        /// </summary>
        public void Shutdown()
        {
            Trace.LogEnter("CorrectionViewModel", "Shutdown");

            _isShuttingDown = true;

            OnFormFinish(FormFinishReason.Cancel);
        }

        /// <summary>
        /// Playback, FastForward and FastRewind act as toggles. For example, Playback while Playing
        /// calls Stop, and Playback while Paused only sets NextAction to Playing.
        /// </summary>
        public void ExecutePlayerFunctionality(RecorderToolbarItems item)
        {
            Trace.LogEnter("CorrectionViewModel", "ExecutePlayerFunctionality");

            switch (item)
            {
                case RecorderToolbarItems.Save:       // save document
                    Save();
                    break;

                case RecorderToolbarItems.Stop:       // stop playing
                    Stop();
                    break;
                case RecorderToolbarItems.Cancel:     // cancel editing form
                    PerformCancel();
                    break;

                case RecorderToolbarItems.Playback:   // playback
                    if (PlayManager.I.AudioState != AudioState.Playing)
                    {
                        PreparePlay();
                    }
                    else
                    {
                        Stop();
                    }
                    break;

                case RecorderToolbarItems.FastForward: // fast forward
                    if (PlayManager.I.AudioState != AudioState.FastForwarding)
                    {
                        PrepareFastForward();
                    }
                    else
                    {
                        Stop();
                    }
                    break;

                case RecorderToolbarItems.FastRewind: // fast rewind
                    if (PlayManager.I.AudioState != AudioState.Rewinding)
                    {
                        PrepareFastRewind();
                    }
                    else
                    {
                        Stop();
                    }
                    break;

                // Audio is stopped and the selection cleared before the caret moves to position 0.
                case RecorderToolbarItems.GoToStart: // move caret at start of text
                    Stop();
                    TextManager.I.DeselectTextEx(true);
                    _correctionControl.SetAbsoluteCursorPosition(0, true);
                    break;

                case RecorderToolbarItems.GoToEnd: // move caret at end of text
                    Stop();
                    TextManager.I.DeselectTextEx(false);
                    _correctionControl.SetCursorPositionAtDocEnd(true);
                    break;

                // OnFormFinish ignores Suspend and Finish while the view is read-only.
                case RecorderToolbarItems.Suspend:  // suspend document
                    OnFormFinish(FormFinishReason.Suspend);
                    break;

                case RecorderToolbarItems.Finish:  // finish
                    OnFormFinish(FormFinishReason.Finish);
                    break;

                case RecorderToolbarItems.DictationProperties:  // dictation properties
                    OnShowDictationPropertiesDialog();
                    break;

                // All six speed and pitch buttons go to the control, which receives the item to
                // tell them apart.
                case RecorderToolbarItems.IncreaseSpeed: // decrease - Increase audio buttons
                case RecorderToolbarItems.ResetSpeed:
                case RecorderToolbarItems.DecreaseSpeed:
                case RecorderToolbarItems.IncreasePitch:
                case RecorderToolbarItems.ResetPitch:
                case RecorderToolbarItems.DecreasePitch:
                    _correctionControl.IncreaseDecreaseAudio(item);
                    break;

                case RecorderToolbarItems.Help: // show help
                    _correctionControl.ShowHelp();
                    break;

                // Stops the audio, then selects the next word after the current selection or
                // caret.
                case RecorderToolbarItems.PerWord: // correct per word
                    Stop();
                    MarkNextWord();
                    break;

                // These items are accepted here and do nothing in this method.
                case RecorderToolbarItems.PreviusBlock: // correct per block                  
                case RecorderToolbarItems.ReplaceSpeed: // move and replace speech
                case RecorderToolbarItems.ReplaceSpeedCopy: // move and replace speech with paper clip
                case RecorderToolbarItems.RestoreAudio: // restore audio
                case RecorderToolbarItems.UndoAudio: // undo audio
                case RecorderToolbarItems.ReplaceSpeedOverwrite: // Replace at cursor position by speech and overwrite existing text            
                case RecorderToolbarItems.ReplaceSpeedScrollToStart: // Replace at cursor position by speech and scroll to start of replaced inserted text
                case RecorderToolbarItems.ReplaceSpeedScrollToEnd: // Replace at cursor position by speech and scroll to end of replaced inserted text
                case RecorderToolbarItems.ReplaceSpeedRemainInCurrentLine: // Replace at cursor position by speech and stay in line
                case RecorderToolbarItems.ReplaceSpeedContinueInNextLine: // Replace at cursor position by speech and continue in next line
                case RecorderToolbarItems.PlaybackStopAtEnd: // stop playing at end of dictated text
                case RecorderToolbarItems.PlaybackStartFromBeginning: // play from beginning of dictated text
                case RecorderToolbarItems.PlaybackStartAtSelection: // play from actual position of current text selection
                case RecorderToolbarItems.PlaybackStartAtSelectionStop: // start playing from actual position of current text selection and stop when reaching the with cursor selected audio segment
                case RecorderToolbarItems.PlaybackStartAtCorrection: // start playing from actual position of current correction
                case RecorderToolbarItems.PlaybackStopAtCorrection: // stop playing at end of current correction
                case RecorderToolbarItems.PlaybackLoopBlock: // loop transcribed section intensively
                case RecorderToolbarItems.PlaybackLoopBlockOnce: // loop transcribed section intensively once
                case RecorderToolbarItems.PlaybackPauseInSeconds: // pacing
                case RecorderToolbarItems.PlaybackPauseReset: // pacing
                case RecorderToolbarItems.PlaybackPauseMedium: // pacing
                case RecorderToolbarItems.PlaybackPauseLong: // pacing
                case RecorderToolbarItems.LabelAtPosition: // set label at selected position
                case RecorderToolbarItems.LabelRemove: // clear label at selected position
                    break;

                // Mirror of PerWord: stops the audio, then selects the word before the selection
                // or caret.
                case RecorderToolbarItems.PreviusWord: // correct per word backwards
                    Stop();
                    MarkPreviousWord();
                    break;
            }
        }

        /// <summary>
        /// In SendKeys syntax "+" is Shift and "^" is Ctrl, so this extends the selection one word
        /// to the right. Focus is set first so that the keys reach the control.
        /// </summary>
        private void SendCtrlRight()
        {
            Trace.LogEnter("CorrectionViewModel", "SendCtrlRight");
            _correctionControl.Focus();
            SendKeys.SendWait("+^{RIGHT}");
        }

        /// <summary>
        /// Shift+Ctrl+Left, which extends the selection one word to the left after focusing the
        /// control.
        /// </summary>
        private void SendCtrlLeft()
        {
            Trace.LogEnter("CorrectionViewModel", "SendCtrlLeft");
            _correctionControl.Focus();
            SendKeys.SendWait("+^{LEFT}");
        }
        #endregion

        #region RichTextBox functions

        /// <summary>
        /// Starts after the selection if there is one, else at the caret; for example, a
        /// 4-character selection starting at 10 gives curPos 14. Only when highlighting is enabled
        /// is the found word selected, but the caret always moves to its end. Any exception is
        /// logged and swallowed.
        /// </summary>
        public void MarkNextWord()
        {
            Trace.LogEnter("CorrectionViewModel", "MarkNextWord");

            try
            {
                // Refreshes the control's Pictures list before it is used below.
                _correctionControl.GetPicturesFromText();

                int marPos, marLen;
                var strSelected = _correctionControl.GetSelectedText();
                int curPos = 0;
                if (!string.IsNullOrEmpty(strSelected))
                    curPos = _correctionControl.GetSelectionStart() + strSelected.Length;
                else
                    curPos = _correctionControl.GetAbsoluteCursorPosition();

                // "\r\n" becomes "\r" so each line break counts as one character: in "a\r\nb", "b"
                // is at index 2.
                String strTmp = _correctionControl.Text.Replace("\r\n", "\r");
                var strT = new StringBuilder(strTmp);
                foreach (var pict in _correctionControl.Pictures)
                {
                    // Inserts pict.Length spaces at pict.RealPos, so StringHelper searches a
                    // string in which each picture takes that many characters.
                    strT.Insert(pict.RealPos, " ", pict.Length);
                }
                StringHelper.SelectNextWord(strT.ToString(), curPos, out marPos, out marLen);

                if (PlayManager.I.CorrectionEnableHighlight)
                {
                    // correction is active
                    _correctionControl.SelectText(marPos, marPos + marLen, true);
                }

                _correctionControl.SetAbsoluteCursorPosition(marPos + marLen, true);
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
            }
        }

        /// <summary>
        /// Starts at the selection start if text is selected, else at the caret. The caret moves to
        /// the start of the found word. Errors are logged and swallowed as in MarkNextWord.
        /// </summary>
        public void MarkPreviousWord()
        {
            Trace.LogEnter("CorrectionViewModel", "MarkPreviousWord");

            try
            {
                _correctionControl.GetPicturesFromText();

                int marPos, marLen;
                var strSelected = _correctionControl.GetSelectedText();
                int curPos = 0;
                if (!string.IsNullOrEmpty(strSelected))
                    curPos = _correctionControl.GetSelectionStart();
                else
                    curPos = _correctionControl.GetAbsoluteCursorPosition();

                // Same normalization as in MarkNextWord, so both directions search the same
                // string.
                String strTmp = _correctionControl.Text.Replace("\r\n", "\r");
                var strT = new StringBuilder(strTmp);
                foreach (var pict in _correctionControl.Pictures)
                {
                    strT.Insert(pict.RealPos, " ", pict.Length);
                }
                StringHelper.SelectPreviousWord(strT.ToString(), curPos, out marPos, out marLen);

                if (PlayManager.I.CorrectionEnableHighlight)
                {
                    // correction is active
                    _correctionControl.SelectText(marPos, marPos + marLen, true);
                }

                _correctionControl.SetAbsoluteCursorPosition(marPos, true);
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Open calls this first, so Open throws NotInitializedException before Initialize and
        /// after DeInitialize.
        /// </summary>
        private void CheckInitialize()
        {
            Trace.LogEnter("CorrectionViewModel", "CheckInitialize");

            if (_correctionControl == null)
            {
                throw new NotInitializedException("The Correction control is null!", "The Correction control is null!");
            }
        }

        /// <summary>
        /// Stops autosave, disables SpeechMike, removes every handler that Initialize added, and
        /// drops the control. After this, Open throws until Initialize runs again.
        /// </summary>
        public void DeInitialize()
        {
            Trace.LogEnter("CorrectionViewModel", "DeInitialize");

            _timerAutoSave_Stop();
            OnDisableSpeechMikeSupport();

            try
            {
                PlayManager.I.AudioStateChange -= AudioStateChange;
            }
            catch
            {
                // it's ok - just for sure
            }

            try
            {
                PlayManager.I.PlaybackPrepareRequest -= PlayManagerPlaybackPrepareRequest;
            }
            catch
            {
                // it's ok - just for sure
            }

            try
            {
                PlayManager.I.VolumeLevelChanged -= VolumeLevelChanged;
            }
            catch
            {
                // it's ok - just for sure
            }

            if (_correctionControl != null)
            {
                _correctionControl.ToolClicked -= CorrectionControlToolClicked;
            }
            _correctionControl = null;

            // The factory no longer holds the registered helper, though the _vmHelper field still
            // refers to it.
            ObjectFactory.UnregisterInstance(typeof(CorrectionViewModelHelper));
        }

        /// <summary>
        /// Sends a key to the control's test hook; it needs an attached control.
        /// </summary>
        public void SimulateKeyDown(Keys keys)
        {
            Trace.LogEnter("CorrectionViewModel", "SimulateKeyDown");

            _correctionControl.TestSimulateKeyDown(keys);
        }
        #endregion



        #region Cancel

        /// <summary>
        /// Starts true, so the first out-of-range notice is raised.
        /// </summary>
        private bool _isSMAOutOfRangeHandled = true;

        /// <summary>
        /// Returns true when a PreviewCancel handler kept the form open; SpeechMike support is then
        /// re-enabled. An exception from a handler is logged, and the Cancel value set before it
        /// still counts.
        /// </summary>
        public bool PerformCancel()
        {
            Trace.LogEnter("CorrectionViewModel", "PerformCancel");

            OnDisableSpeechMikeSupport();
            Stop();

            var cancelEventEventArgs = new CancelEventArgs();
            if (PreviewCancel != null && !_isShuttingDown)
            {
                try
                {
                    PreviewCancel(this, cancelEventEventArgs);
                }
                catch (Exception e)
                {
                    Trace.LogError(e);
                }
            }

            if (!cancelEventEventArgs.Cancel)
            {
                OnFormFinish(FormFinishReason.Cancel);
            }
            else
            {
                OnEnableSpeechMikeSupport();
            }

            return cancelEventEventArgs.Cancel;
        }

        /// <summary>
        /// Returns true when the dictation properties view model reports an error, after showing
        /// that text in an error box. Callers treat true as a reason to stop.
        /// </summary>
        internal bool ValidateDictationPropertyChanges()
        {
            Trace.LogEnter("CorrectionViewModel", "ValidateDictationPropertyChanges");

            string text = _dictationPropertiesVM.ValidateDictationPropertyChanges();

            if (text != String.Empty)
            {
                MessageBox.Show(text,
                                RecognitionUIErrorStrings.ERROR_GENERIC_TITLE,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Order: disable SpeechMike, stop audio, save unless cancelling, then validate and raise
        /// FormFinish. For example, Finish with invalid properties saves the document, shows the
        /// error and keeps the form open with SpeechMike enabled again. Validation runs only when
        /// FormFinish has subscribers.
        /// </summary>
        private void OnFormFinish(FormFinishReason formFinishReason)
        {
            Trace.LogEnter("CorrectionViewModel", "OnFormFinish");

            if (_isReadOnly && (formFinishReason != FormFinishReason.Cancel))
                return;

            OnDisableSpeechMikeSupport();

            Stop();

            if (formFinishReason != FormFinishReason.Cancel)
                Save();

            if (FormFinish != null) 
            {
                if ((formFinishReason != FormFinishReason.Cancel) &&
                    (ValidateDictationPropertyChanges()))
                {
                    OnEnableSpeechMikeSupport();
                    return;
                }

                FormFinish(formFinishReason);
            }
        }

        /// <summary>
        /// The helper gets the control, the timer and the enabled flag.
        /// </summary>
        private void Save()
        {
            Trace.LogEnter("CorrectionViewModel", "Save");

            _vmHelper.Save(CorrectionControl, _timerAutoSave, IsAutoSaveEnabled);
        }
        #endregion

        #region Dictation Properties in Correction

        /// <summary>
        /// The setter uses both the value and the control, so it needs a non-null value and a prior
        /// Initialize. The view model's command then opens the dictation properties dialog through
        /// the same validation step.
        /// </summary>
        public SpExec.Controls.Wpf.Common.ViewModels.DictationPropertiesVM DictationPropertiesVM
        {
            get { return _dictationPropertiesVM; }
            set
            {
                _dictationPropertiesVM = value;
                _dictationPropertiesVM.RegisterCommandAction(() => RaiseShowDictationPropertiesEvent());
                _correctionControl.SetDictationPropertiesPanelVM(_dictationPropertiesVM);
            }

        }

        /// <summary>
        /// Read by Open and copied to the control there.
        /// </summary>
        public bool IsDictationPropertiesPanelVisible { get; set; }

        private SpExec.Controls.Wpf.Common.ViewModels.DictationPropertiesVM _dictationPropertiesVM = null;

        /// <summary>
        /// When HasDisplayedDictationProperties is true the toolbar button toggles the panel.
        /// Otherwise the button is unchecked and the dialog is requested instead.
        /// </summary>
        private void OnShowDictationPropertiesDialog()
        {
            Trace.LogEnter("CorrectionViewModel", "OnShowDictationPropertiesDialog");

            if (HasDisplayedDictationProperties)
            {
                _correctionControl.IsDictationPropertiesPanelVisible = !_correctionControl.IsDictationPropertiesPanelVisible;
            }
            else
            {
                _correctionControl.UncheckDictPropToolbarButton();
                RaiseShowDictationPropertiesEvent();
            }
        }

        public bool HasDisplayedDictationProperties { get; set; }
        /// <summary>
        /// Validation errors block the dialog request.
        /// </summary>
        private void RaiseShowDictationPropertiesEvent()
        {
            Trace.LogEnter("CorrectionViewModel", "RaiseShowDictationPropertiesEvent");

            if (ValidateDictationPropertyChanges())
                return;

            if (ShowDicationPropertiesDialog != null)
            {
                ShowDicationPropertiesDialog(_audioFilePath);
            }
        }


        #endregion

        /// <summary>
        /// The flag is false while handlers run, so a nested call returns at once, and it becomes
        /// true again when they return. If nothing subscribes or a handler throws, it stays false
        /// and later calls return until OnSMAOutOfRangeHandled resets it.
        /// </summary>
        public void OnSMAOutOfRange()
        {
            Trace.LogEnter("CorrectionViewModel", "OnSMAOutOfRange");

            if (!_isSMAOutOfRangeHandled)
                return;
            _isSMAOutOfRangeHandled = false;
            if (SMAOutOfRange != null)
            {
                SMAOutOfRange(this, EventArgs.Empty);
                _isSMAOutOfRangeHandled = true;
            }
        }

        public bool IsSMAOutOfRangeHandled
        {
            get { return _isSMAOutOfRangeHandled; }
        }

        /// <summary>
        /// Resets the flag before raising SMAOutOfRangeHandled, so the next out-of-range notice
        /// goes through.
        /// </summary>
        public void OnSMAOutOfRangeHandled()
        {
            Trace.LogEnter("CorrectionViewModel", "OnSMAOutOfRangeHandled");

            _isSMAOutOfRangeHandled = true;
            if (SMAOutOfRangeHandled != null)
            {
                SMAOutOfRangeHandled(this, EventArgs.Empty);
            }
        }
    }
}
