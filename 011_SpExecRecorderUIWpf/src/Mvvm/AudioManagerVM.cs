using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.AudioManager;
using Zentevik.GALNENIA.SpeechExec.AudioManager.ExtensionMethods;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Internal;
using Zentevik.GALNENIA.SpeechExec.Shared.Exceptions;
using SpExec.Common.Tools;
using SpExec.Common.Utility;
using SpExec.Controls.Wpf.Common.ViewModels;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using SpExec.Functionality.Execution;
using SpExec.Functionality.Recorder;
using SpExec.Functionality.Recorder.Args;
using SpExec.Recorder.Types.Audio;
using SpExec.Recorder.Types.UI;
using SpExec.Recorder.UI.Wpf.Mvvm.Layout;
using SpExec.Recorder.Resources.Properties;

namespace SpExec.Recorder.UI.Wpf.Mvvm
{
    /// <summary>
    /// View model over one AudioManager: mirrors its state into bindable properties, exposes the
    /// recorder commands and sums the time spent actively playing or recording. Most values are
    /// read through to the audio manager; only state, file path, formatted texts, title parts and
    /// special instruction flags are cached here.
    /// </summary>
    public class AudioManagerVM : ObservableObject
    {
        #region Property changed args
        /// <summary>
        /// Event args are created once per property and reused on every change, so no
        /// PropertyChangedEventArgs is allocated per notification. Each entry must name an existing
        /// property, because the lambda is only used to pick the property name.
        /// </summary>
        private static readonly PropertyChangedEventArgs _AudioStateDescriptionChangedArgs = CreateArgs<AudioManagerVM>(o => o.AudioStateDescription);
        private static readonly PropertyChangedEventArgs _StateChangedArgs = CreateArgs<AudioManagerVM>(o => o.State);
        private static readonly PropertyChangedEventArgs _FilePathChangedArgs = CreateArgs<AudioManagerVM>(o => o.FilePath);
        private static readonly PropertyChangedEventArgs _SoundLengthChangedArgs = CreateArgs<AudioManagerVM>(o => o.SoundLength);
        private static readonly PropertyChangedEventArgs _SoundLengthFormattedChangedArgs = CreateArgs<AudioManagerVM>(o => o.SoundLengthFormatted);
        private static readonly PropertyChangedEventArgs _SoundPositionChangedArgs = CreateArgs<AudioManagerVM>(o => o.SoundPosition);
        private static readonly PropertyChangedEventArgs _SoundPositionFormattedChangedArgs = CreateArgs<AudioManagerVM>(o => o.SoundPositionFormatted);
        private static readonly PropertyChangedEventArgs _DisplayRemainingTimeChangedArgs = CreateArgs<AudioManagerVM>(o => o.DisplayRemainingTime);
        private static readonly PropertyChangedEventArgs _RecordModeChangedArgs = CreateArgs<AudioManagerVM>(o => o.RecordMode);
        private static readonly PropertyChangedEventArgs _AudioStateDescriptionColorChangedArgs = CreateArgs<AudioManagerVM>(o => o.AudioStateDescriptionColor);
        private static readonly PropertyChangedEventArgs _TitleBaseChangedArgs = CreateArgs<AudioManagerVM>(o => o.TitleBase);
        private static readonly PropertyChangedEventArgs _TitleAdditionalInfoChangedArgs = CreateArgs<AudioManagerVM>(o => o.TitleAdditionalInfo);
        private static readonly PropertyChangedEventArgs _SelectionStartChangedArgs = CreateArgs<AudioManagerVM>(o => o.SelectionStart);
        private static readonly PropertyChangedEventArgs _SelectionEndChangedArgs = CreateArgs<AudioManagerVM>(o => o.SelectionEnd);
        private static readonly PropertyChangedEventArgs _IsSpecialInstructionFileNameSetChangedArgs = CreateArgs<AudioManagerVM>(o => o.IsSpecialInstructionFileNameSet);
        private static readonly PropertyChangedEventArgs _DoesSpecialInstructionFileExistChangedArgs = CreateArgs<AudioManagerVM>(o => o.DoesSpecialInstructionFileExist);
        private static readonly PropertyChangedEventArgs _DeleteHappenedChangedArgs = CreateArgs<AudioManagerVM>(o => o.DeleteHappened);
        private static readonly PropertyChangedEventArgs _IsSpecialInstructionFileOpenChangedArgs = CreateArgs<AudioManagerVM>(o => o.IsSpecialInstructionFileOpen);
        private static readonly PropertyChangedEventArgs _VolumeChangedArgs = CreateArgs<AudioManagerVM>(o => o.Volume);
        private static readonly PropertyChangedEventArgs _BalanceChangedArgs = CreateArgs<AudioManagerVM>(o => o.Balance);
        private static readonly PropertyChangedEventArgs _SpokenInstructionChangedArgs = CreateArgs<AudioManagerVM>(o => o.SpokenInstructions);
        private static readonly PropertyChangedEventArgs _HasSpokenInstructionChangedArgs = CreateArgs<AudioManagerVM>(o => o.HasSpokenInstruction);
        private static readonly PropertyChangedEventArgs _SpeedChangedArgs = CreateArgs<AudioManagerVM>(o => o.Speed);
        private static readonly PropertyChangedEventArgs _ToneChangedArgs = CreateArgs<AudioManagerVM>(o => o.Tone);
        private static readonly PropertyChangedEventArgs _IsDictationOpenedReadOnlyChangedArgs = CreateArgs<AudioManagerVM>(o => o.IsDictationOpenedReadOnly);
        private static readonly PropertyChangedEventArgs _IsSpokenInstructionEnabledChangedArgs = CreateArgs<AudioManagerVM>(o => o.IsSpokenInstructionEnabled);
        private static readonly PropertyChangedEventArgs _RecordingVolumeChangedArgs = CreateArgs<AudioManagerVM>(o => o.RecordingVolume);
        private static readonly PropertyChangedEventArgs _NumberOfSpokenInstructionsChangedArgs = CreateArgs<AudioManagerVM>(o => o.NumberOfSpokenInstructions);
        private static readonly PropertyChangedEventArgs _NumberOfIndexMarkersChangedArgs = CreateArgs<AudioManagerVM>(o => o.NumberOfIndexMarkers);
        private static readonly PropertyChangedEventArgs _UseRealSelectionWidthChangedArgs = CreateArgs<AudioManagerVM>(o => o.UseRealSelectionWidth);
        private static readonly PropertyChangedEventArgs _ChannelModeChangedArgs = CreateArgs<AudioManagerVM>(o => o.ChannelMode);
        private static readonly PropertyChangedEventArgs _IsStereoChangedArgs = CreateArgs<AudioManagerVM>(o => o.IsStereo);
        #endregion

        /// <summary>
        /// The audio manager.
        /// </summary>
        private AudioManager _audioManager;

        /// <summary>
        /// The error displayer.
        /// </summary>
        private IErrorDisplayer _errorDisplayer;

        /// <summary>
        /// Backing field for UseRealSelectionWidth; set to true by any manual change of the
        /// selection and to false only when a spoken instruction is selected.
        /// </summary>
        private bool _UseRealSelectionWidth;

        /// <summary>
        /// Start of the currently measured online time.
        /// </summary>
        private DateTime? _onlineTimeStart;

        #region PubliPropSimple
        /// <summary>
        /// Gets the value of current sound length.value the unit will be ms
        /// </summary>
        /// <value>Value of current sound length.</value>
        private int _soundLength = -1;

        /// <summary>
        /// Gets the value of Current position.value the unit will be ms
        /// </summary>
        private int _soundPosition = -1;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="AudioManagerVM" /> class.
        /// </summary>
        /// <param name="audioManager">The audio manager.</param>
        /// <param name="errorDisplayer">The error displayer.</param>
        public AudioManagerVM(AudioManager audioManager, IErrorDisplayer errorDisplayer)
        {
            // Initialization lives in a virtual method so that a derived class can replace it; the
            // base constructor still calls it before any derived constructor body runs.
            Trace.LogEnter("AudioManagerVM", "AudioManagerVM");
            Initialize(audioManager, errorDisplayer);
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <param name="audioManager">the instance of audio manager.</param>
        /// <param name="errorDisplayer">The error displayer.</param>
        protected virtual void Initialize(AudioManager audioManager, IErrorDisplayer errorDisplayer)
        {
            Trace.LogEnter("AudioManagerVM", "Initialize");
            _audioManager = audioManager;
            _errorDisplayer = errorDisplayer;
            // Starts with one mono volume meter so Volumes is never null or empty before the first
            // channel count event; SpecialInstruction_VolumeChanged and
            // AudioManager_VolumeStereoChange both index Volumes[0].
            CreateVolumeVMsForChannels(1);
            // Handlers are attached before the forced initial update below, so a change that
            // arrives during initialization is not lost. Deinitialize removes the same handlers
            // and must be kept in step with this list.
            _audioManager.AudioStateChanged += AudioManager_AudioStateChange;
            _audioManager.SoundLengthChanged += AudioManager_AudioLengthChanged;
            _audioManager.AudioChannelNumberChanged += AudioManager_AudioChannelNumberChanged;
            _audioManager.SoundPositionChanged += AudioManager_AudioSoundPositionChanged;
            _audioManager.VolumeStereoChanged += AudioManager_VolumeStereoChange;
            _audioManager.RecordModeChanged += AudioManager_RecordModeChange;
            _audioManager.FilePathChanged += AudioManager_FilePathChanged;
            _audioManager.FileNameChanged += AudioManager_FileNameChanged;
            _audioManager.SelectionChanged += AudioManager_SelectionChanged;
            _audioManager.DeleteHappenedChanged += AudioManager_DeleteHappenedChanged;
            _audioManager.SpokenInstructionChanged += AudioManager_SpokenInstructionChanged;
            _audioManager.IsDictationOpenedReadOnlyChanged += AudioManager_IsDictationOpenedReadOnlyChanged;
            _audioManager.AudioControlDeviceEventOccured += AudioManager_AudioControlDeviceEventOccured;
            _audioManager.AudioSettingsFeatures.VolumeChanged += AudioSettingsFeatures_VolumeChanged;
            _audioManager.AudioSettingsFeatures.BalanceChanged += AudioSettingsFeatures_BalanceChanged;
            _audioManager.AudioSettingsFeatures.SpeedChanged += AudioSettingsFeatures_SpeedChanged;
            _audioManager.AudioSettingsFeatures.ToneChanged += AudioSettingsFeatures_ToneChanged;
            _audioManager.AudioSettingsFeatures.RecordingVolumeChanged += AudioSettingsFeatures_RecordingVolumeChanged;
            _audioManager.AudioSettingsFeatures.ChannelModeChanged += AudioSettingsFeatures_ChannelModeChanged;
            _audioManager.SpecialInstruction.AudioStateChanged += SpecialInstruction_AudioStateChanged;
            _audioManager.SpecialInstruction.SpecialInstructionFileExistenceChanged += SpecialInstruction_SpecialInstructionStateChanged;
            _audioManager.SpecialInstruction.VolumeChanged += SpecialInstruction_VolumeChanged;

            // An empty path rather than null, so that commands that listen on FilePath start from
            // a defined value.
            FilePath = string.Empty;
            // Set before the commands exist, so the notification has no command to reach yet.
            UseRealSelectionWidth = true;

            // force initial update
            AudioManager_AudioStateChange(_audioManager.State);
            AudioManager_AudioLengthChanged(_audioManager.SoundLength);
            UpdateSoundPositionFormatted();
            AudioManager_SpokenInstructionChanged();

            // Commands are created only after the initial values are in place, so their first
            // CanExecute check sees real state.
            InitializeCommands();
            // The title depends on the file name, which has no initial event of its own, so it is
            // built once here.
            UpdateBaseTitle();
            // Derived properties have no setter of their own; these dependencies raise their
            // change notification whenever a source property changes. AudioStateDescription and
            // AudioStateDescriptionColor depend on both State and RecordMode.
            this.AddPropertyDependecy(x => x.State, x => x.AudioStateDescription);
            this.AddPropertyDependecy(x => x.State, x => x.AudioStateDescriptionColor);
            this.AddPropertyDependecy(x => x.RecordMode, x => x.AudioStateDescriptionColor);
            this.AddPropertyDependecy(x => x.SpokenInstructions, x => x.HasSpokenInstruction);
            this.AddPropertyDependecy(x => x.TitleBase, x => x.Title);
            this.AddPropertyDependecy(x => x.TitleAdditionalInfo, x => x.Title);
        }

        /// <summary>
        /// Deinitializes this instance.
        /// </summary>
        public virtual void Deinitialize()
        {
            // Each handler is removed in its own try block so one failing removal does not stop
            // the others from being detached.
            Trace.LogEnter("AudioManagerVM", "Deinitialize");
            try
            {
                _audioManager.AudioStateChanged -= AudioManager_AudioStateChange;
            }
            catch
            {
                //ignoring error as we are anyway closing the application here.
            }

            try
            {
                _audioManager.SoundLengthChanged -= AudioManager_AudioLengthChanged;
            }
            catch
            {
                //ignoring error as we are anyway closing the application here.
            }

            try
            {
                _audioManager.AudioChannelNumberChanged -= AudioManager_AudioChannelNumberChanged;
            }
            catch
            {
                //ignoring error as we are anyway closing the application here.
            }

            try
            {
                _audioManager.SoundPositionChanged -= AudioManager_AudioSoundPositionChanged;
            }
            catch
            {
                //ignoring error as we are anyway closing the application here.
            }

            try
            {
                _audioManager.VolumeStereoChanged -= AudioManager_VolumeStereoChange;
            }
            catch
            {
                //ignoring error as we are anyway closing the application here.
            }

            try
            {
                _audioManager.RecordModeChanged -= AudioManager_RecordModeChange;
            }
            catch
            {
                //ignoring error as we are anyway closing the application here.
            }

            try
            {
                _audioManager.FilePathChanged -= AudioManager_FilePathChanged;
            }
            catch
            {
                //ignoring error as we are anyway closing the application here.
            }

            try
            {
                _audioManager.FileNameChanged -= AudioManager_FileNameChanged;
            }
            catch
            {
                //ignoring error as we are anyway closing the application here.
            }

            try
            {
                _audioManager.SelectionChanged -= AudioManager_SelectionChanged;
            }
            catch
            {
                //ignoring error as we are anyway closing the application here.
            }

            try
            {
                _audioManager.DeleteHappenedChanged -= AudioManager_DeleteHappenedChanged;
            }
            catch
            {
                //ignoring error as we are anyway closing the application here.
            }

            try
            {
                _audioManager.SpokenInstructionChanged -= AudioManager_SpokenInstructionChanged;
            }
            catch
            {
                //ignoring error as we are anyway closing the application here.
            }

            try
            {
                _audioManager.IsDictationOpenedReadOnlyChanged -= AudioManager_IsDictationOpenedReadOnlyChanged;
            }
            catch
            {
                //ignoring error as we are anyway closing the application here.
            }

            try
            {
                _audioManager.AudioControlDeviceEventOccured -= AudioManager_AudioControlDeviceEventOccured;
            }
            catch
            {
                //ignoring error as we are anyway closing the application here.
            }

            try
            {
                _audioManager.AudioSettingsFeatures.ChannelModeChanged -= AudioSettingsFeatures_ChannelModeChanged;
            }
            catch
            {
                //ignoring error as we are anyway closing the application here.
            }

            try
            {
                _audioManager.AudioSettingsFeatures.VolumeChanged -= AudioSettingsFeatures_VolumeChanged;
            }
            catch
            {
                //ignoring error as we are anyway closing the application here.
            }

            try
            {
                _audioManager.AudioSettingsFeatures.BalanceChanged -= AudioSettingsFeatures_BalanceChanged;
            }
            catch
            {
                //ignoring error as we are anyway closing the application here.
            }

            try
            {
                _audioManager.AudioSettingsFeatures.SpeedChanged -= AudioSettingsFeatures_SpeedChanged;
            }
            catch
            {
                //ignoring error as we are anyway closing the application here.
            }

            try
            {
                _audioManager.AudioSettingsFeatures.ToneChanged -= AudioSettingsFeatures_ToneChanged;
            }
            catch
            {
                //ignoring error as we are anyway closing the application here.
            }

            try
            {
                _audioManager.AudioSettingsFeatures.RecordingVolumeChanged -= AudioSettingsFeatures_RecordingVolumeChanged;
            }
            catch
            {
                //ignoring error as we are anyway closing the application here.
            }

            try
            {
                _audioManager.SpecialInstruction.AudioStateChanged -= SpecialInstruction_AudioStateChanged;
            }
            catch
            {
                //ignoring error as we are anyway closing the application here.
            }

            try
            {
                _audioManager.SpecialInstruction.SpecialInstructionFileExistenceChanged -= SpecialInstruction_SpecialInstructionStateChanged;
            }
            catch
            {
                //ignoring error as we are anyway closing the application here.
            }

            try
            {
                _audioManager.SpecialInstruction.VolumeChanged -= SpecialInstruction_VolumeChanged;
            }
            catch
            {
                //ignoring error as we are anyway closing the application here.
            }
        }

        /// <summary>
        /// Creates the commands and the properties they listen on.
        /// </summary>
        private void InitializeCommands()
        {
            Trace.LogEnter("AudioManagerVM", "InitializeCommands");

            // Each ListenOn makes the command re-query CanExecute when that property changes. A
            // command whose enable rule reads a property not listed here is not refreshed when
            // only that property changes.
            OpenCommand = new RelayCommand(Open, IsOpenEnabled)
                .ListenOn(this, x => x.State)
                .ListenOn(this, x => x.FilePath);
            // Close, Suspend and Exit listen on nothing, so their enabled state is only
            // re-evaluated when WPF requeries commands on its own.
            CloseCommand = new RelayCommand(Close, IsCloseEnabled);
            PlayCommand = new RelayCommand(Play, IsPlayEnabled)
                .ListenOn(this, x => x.State)
                .ListenOn(this, x => x.FilePath);
            StopCommand = new RelayCommand(Stop, IsStopEnabled)
                .ListenOn(this, x => x.State)
                .ListenOn(this, x => x.FilePath);
            RecordCommand = new RelayCommand(Record, IsRecordEnabled)
                .ListenOn(this, x => x.State)
                .ListenOn(this, x => x.FilePath)
                .ListenOn(this, x => x.IsDictationOpenedReadOnly);
            SaveCommand = new RelayCommand(Save, IsSaveEnabled)
                .ListenOn(this, x => x.State);
            // The RecordMode listener refreshes the command when the mode changes.
            // RecordModeChangeCanExecuteArgs itself does not take the mode.
            RecordModeCommand = new RelayCommand<RecordMode>(SetRecordMode, IsRecordModeChangeEnabled)
                .ListenOn(this, x => x.RecordMode)
                .ListenOn(this, x => x.State);
            FastRewindCommand = new RelayCommand(FastRewind, IsFastRewindEnabled)
                .ListenOn(this, x => x.State)
                .ListenOn(this, x => x.FilePath);
            FastForwardCommand = new RelayCommand(FastForward, IsFastForwardEnabled)
                .ListenOn(this, x => x.State)
                .ListenOn(this, x => x.FilePath);
            HomeCommand = new RelayCommand(Home, IsHomeEnabled)
                .ListenOn(this, x => x.State)
                .ListenOn(this, x => x.FilePath);
            EndCommand = new RelayCommand(End, IsEndEnabled)
                .ListenOn(this, x => x.State)
                .ListenOn(this, x => x.FilePath);
            MarkBeginCommand = new RelayCommand(MarkBeginning, IsMarkEnabled)
                .ListenOn(this, x => x.State)
                .ListenOn(this, x => x.RecordMode)
                .ListenOn(this, x => x.IsDictationOpenedReadOnly);
            MarkEndCommand = new RelayCommand(MarkEnd, IsMarkEnabled)
                .ListenOn(this, x => x.State)
                .ListenOn(this, x => x.RecordMode)
                .ListenOn(this, x => x.IsDictationOpenedReadOnly);
            // UnmarkCommand listens only on SelectionStart; a change of SelectionEnd alone does
            // not refresh it.
            UnmarkCommand = new RelayCommand(Unmark, IsUnmarkEnabled)
                .ListenOn(this, x => x.State)
                .ListenOn(this, x => x.SelectionStart);
            DeleteSelectionCommand = new RelayCommand(DeleteSelection, IsDeleteSelectionEnabled)
                .ListenOn(this, x => x.SelectionStart)
                .ListenOn(this, x => x.SelectionEnd)
                .ListenOn(this, x => x.State);
            UndoDeleteSelectionCommand = new RelayCommand(UndoDeleteSelection, IsUndoDeleteSelectionEnabled)
                .ListenOn(this, x => x.State)
                .ListenOn(this, x => x.DeleteHappened);
            RecordSpecialInstructionCommand = new RelayCommand(RecordSpecialInstruction, IsRecordSpecialInstructionEnabled)
                .ListenOn(this, x => x.State)
                .ListenOn(this, x => x.IsSpecialInstructionFileNameSet)
                .ListenOn(this, x => x.IsDictationOpenedReadOnly);
            PlaySpecialInstructionCommand = new RelayCommand(PlaySpecialInstruction, IsPlaySpecialInstructionEnabled)
                .ListenOn(this, x => x.State)
                .ListenOn(this, x => x.DoesSpecialInstructionFileExist)
                .ListenOn(this, x => x.IsSpecialInstructionFileOpen);
            DeleteSpecialInstructionCommand = new RelayCommand(DeleteSpecialInstruction, IsDeleteSpecialInstructionEnabled)
                .ListenOn(this, x => x.State)
                .ListenOn(this, x => x.DoesSpecialInstructionFileExist)
                .ListenOn(this, x => x.IsSpecialInstructionFileOpen);
            // A null CanExecute leaves the command always enabled; the clamping in SetVolume keeps
            // repeated presses in range.
            VolumeCommand = new RelayCommand<SettingChangeType>(SetVolume, null);
            RecordSpokenInstructionCommand = new RelayCommand(RecordSpokenInstruction, IsRecordSpokenInstructionEnabled)
                .ListenOn(this, x => x.State)
                .ListenOn(this, x => x.FilePath)
                .ListenOn(this, x => x.IsDictationOpenedReadOnly)
                .ListenOn(this, x => x.IsSpokenInstructionEnabled);
            SpeedCommand = new RelayCommand<SettingChangeType>(SetSpeed, null);
            ToneCommand = new RelayCommand<SettingChangeType>(SetTone, null);
            GoToNextSpokenInstructionCommand = new RelayCommand(GoToNextSpokenInstruction, IsGoToNextSpokenInstructionEnabled)
                .ListenOn(this, x => x.State)
                .ListenOn(this, x => x.FilePath)
                .ListenOn(this, x => x.HasSpokenInstruction);
            GoToPreviousSpokenInstructionCommand = new RelayCommand(GoToPreviousSpokenInstruction, IsGoToPreviousSpokenInstructionEnabled)
                .ListenOn(this, x => x.State)
                .ListenOn(this, x => x.FilePath)
                .ListenOn(this, x => x.HasSpokenInstruction);
            RecordIndexMarkerCommand = new RelayCommand(RecordIndexMarker, IsRecordIndexMarkerEnabled)
                .ListenOn(this, x => x.State)
                .ListenOn(this, x => x.FilePath)
                .ListenOn(this, x => x.IsDictationOpenedReadOnly)
                .ListenOn(this, x => x.IsSpokenInstructionEnabled);
            RecordingVolumeCommand = new RelayCommand<SettingChangeType>(SetRecordingVolume, null);
            // The parameter is the owner window helper; its handle becomes the parent of the
            // preferences dialog.
            AudioSettingsCommand = new RelayCommand<WindowInteropHelper>(SetAudioSettings, null);
            // Finish is re-evaluated on every position change, because with
            // ShouldCheckSoundPosition the rule depends on the position.
            FinishCommand = new RelayCommand(Finish, IsFinishEnabled)
                .ListenOn(this, x => x.SoundPosition);
            SuspendCommand = new RelayCommand(Suspend, IsSuspendEnabled);
            ExitCommand = new RelayCommand(Exit, IsExitEnabled);
            RemainingTimeCommand = new RelayCommand(NegateRemainingTime, IsNegateRemainingTime);
            SelectSpokenInstructionCommand = new RelayCommand<SpokenInstruction>(SelectSpokenInstruction, IsSelectSpokenInstructionEnabled)
                .ListenOn(this, x => x.State)
                .ListenOn(this, x => x.RecordMode)
                .ListenOn(this, x => x.IsDictationOpenedReadOnly);
            Custom1Command = new RelayCommand(Custom1Executed, IsCustomEnabled)
                .ListenOn(this, x => x.State);
            Custom2Command = new RelayCommand(Custom2Executed, IsCustomEnabled)
                .ListenOn(this, x => x.State);
            Custom3Command = new RelayCommand(Custom3Executed, IsCustomEnabled)
                .ListenOn(this, x => x.State);
            Custom4Command = new RelayCommand(Custom4Executed, IsCustomEnabled)
                .ListenOn(this, x => x.State);
            ChannelModeCommand = new RelayCommand<AudioChannelMode>(SetChannelMode, null);

            // Must run after every command property has been assigned. The handler is found by
            // reflection over the properties, so a command created later would not get it.
            AssignErrorHandlingFuncToCommands();
        }

        /// <summary>
        /// Assigns the error handling function to every command that supports it.
        /// </summary>
        private void AssignErrorHandlingFuncToCommands()
        {
            Trace.LogEnter("AudioManagerVM", "AssignErrorHandlingFuncToCommands");
            // Reads every public property through its getter, including derived ones such as
            // NumberOfSpokenInstructions. Those getters must therefore not throw at this point;
            // SpokenInstructions has already been set to a non-null array.
            foreach (PropertyInfo property in typeof(AudioManagerVM).GetProperties())
            {
                var errorHandler = property.GetValue(this, null) as IErrorHandler;
                if (errorHandler != null)
                {
                    // Every public property value that implements IErrorHandler gets the same
                    // handler, so command errors go to the UI error coordinator instead of
                    // propagating.
                    errorHandler.ErrorHandlingFunc = HandleErrorDuringCommandExecution;
                }
            }
        }

        /// <summary>
        /// Handles an error that occurred while executing a command.
        /// </summary>
        /// <param name="ex">The exception.</param>
        private void HandleErrorDuringCommandExecution(Exception ex)
        {
            Trace.LogEnter("AudioManagerVM", "HandleErrorDuringCommandExecution");
            // IsDisplayingErrorMessages is passed through, so the coordinator decides whether the
            // user sees the error.
            ObjectFactory.GetInstance<UIErrorCoordinator>().HandleUIError(ex, IsDisplayingErrorMessages, _errorDisplayer);
        }

        #region Public Properties
        /// <summary>
        /// Gets the open command.
        /// </summary>
        /// <value>The open command.</value>
        public virtual RelayCommand OpenCommand { get; private set; }

        /// <summary>
        /// Gets the close command.
        /// </summary>
        /// <value>The close command.</value>
        public virtual RelayCommand CloseCommand { get; private set; }

        /// <summary>
        /// Gets the play command.
        /// </summary>
        /// <value>The play command.</value>
        public virtual RelayCommand PlayCommand { get; private set; }

        /// <summary>
        /// Gets the stop command.
        /// </summary>
        /// <value>The stop command.</value>
        public virtual RelayCommand StopCommand { get; private set; }

        /// <summary>
        /// Gets the record command.
        /// </summary>
        /// <value>The record command.</value>
        public virtual RelayCommand RecordCommand { get; private set; }

        /// <summary>
        /// Gets the save command.
        /// </summary>
        /// <value>The save command.</value>
        public virtual RelayCommand SaveCommand { get; private set; }

        /// <summary>
        /// Gets the rec mode command.
        /// </summary>
        /// <value>The rec mode command.</value>
        public virtual RelayCommand<RecordMode> RecordModeCommand { get; private set; }

        /// <summary>
        /// Gets the fast rewind command.
        /// </summary>
        /// <value>The fast rewind command.</value>
        public virtual RelayCommand FastRewindCommand { get; private set; }

        /// <summary>
        /// Gets the fast forword command.
        /// </summary>
        /// <value>The fast forword command.</value>
        public virtual RelayCommand FastForwardCommand { get; private set; }

        /// <summary>
        /// Gets the home command.
        /// </summary>
        /// <value>The home command.</value>
        public virtual RelayCommand HomeCommand { get; private set; }

        /// <summary>
        /// Gets the end command.
        /// </summary>
        /// <value>The end command.</value>
        public virtual RelayCommand EndCommand { get; private set; }

        /// <summary>
        /// Gets the unmark command.
        /// </summary>
        /// <value>The unmark command.</value>
        public virtual RelayCommand UnmarkCommand { get; private set; }

        /// <summary>
        /// Gets the mark begin command.
        /// </summary>
        /// <value>The mark begin command.</value>
        public virtual RelayCommand MarkBeginCommand { get; private set; }

        /// <summary>
        /// Gets the mark end command.
        /// </summary>
        /// <value>The mark end command.</value>
        public virtual RelayCommand MarkEndCommand { get; private set; }

        /// <summary>
        /// Gets the delete selection command.
        /// </summary>
        /// <value>The delete selection command.</value>
        public virtual RelayCommand DeleteSelectionCommand { get; private set; }

        /// <summary>
        /// Gets the record special instruction command.
        /// </summary>
        /// <value>The record special instruction command.</value>
        public virtual RelayCommand RecordSpecialInstructionCommand { get; private set; }

        /// <summary>
        /// Gets the play special instruction command.
        /// </summary>
        /// <value>The play special instruction command.</value>
        public virtual RelayCommand PlaySpecialInstructionCommand { get; private set; }

        /// <summary>
        /// Gets the undo delete selection command.
        /// </summary>
        /// <value>The undo delete selection command.</value>
        public virtual RelayCommand UndoDeleteSelectionCommand { get; private set; }

        /// <summary>
        /// Gets the delete special instruction command.
        /// </summary>
        /// <value>The delete special instruction command.</value>
        public virtual RelayCommand DeleteSpecialInstructionCommand { get; private set; }

        /// <summary>
        /// Gets the volume command.
        /// </summary>
        /// <value>The volume command.</value>
        public virtual RelayCommand<SettingChangeType> VolumeCommand { get; private set; }

        /// <summary>
        /// Gets the record spoken instruction command.
        /// </summary>
        /// <value>The record spoken instruction command.</value>
        public virtual RelayCommand RecordSpokenInstructionCommand { get; private set; }

        /// <summary>
        /// Gets the speed command.
        /// </summary>
        /// <value>The speed command.</value>
        public virtual RelayCommand<SettingChangeType> SpeedCommand { get; private set; }

        /// <summary>
        /// Gets the go to next spoken instruction command.
        /// </summary>
        /// <value>The go to next spoken instruction command.</value>
        public virtual RelayCommand GoToNextSpokenInstructionCommand { get; private set; }

        /// <summary>
        /// Gets the go to previous spoken instruction command.
        /// </summary>
        /// <value>The go to previous spoken instruction command.</value>
        public virtual RelayCommand GoToPreviousSpokenInstructionCommand { get; private set; }

        /// <summary>
        /// Gets the tone command.
        /// </summary>
        /// <value>The tone command.</value>
        public virtual RelayCommand<SettingChangeType> ToneCommand { get; private set; }

        /// <summary>
        /// Gets the record index marker command.
        /// </summary>
        /// <value>The record index marker command.</value>
        public virtual RelayCommand RecordIndexMarkerCommand { get; private set; }

        /// <summary>
        /// Gets the recording volume command.
        /// </summary>
        /// <value>The recording volume command.</value>
        public virtual RelayCommand<SettingChangeType> RecordingVolumeCommand { get; private set; }

        /// <summary>
        /// Gets the audio settings command.
        /// </summary>
        /// <value>The audio settings command.</value>
        public virtual RelayCommand<WindowInteropHelper> AudioSettingsCommand { get; private set; }

        /// <summary>
        /// Gets the finish command.
        /// </summary>
        /// <value>The finish command.</value>
        public virtual RelayCommand FinishCommand { get; private set; }

        /// <summary>
        /// Gets the suspend command.
        /// </summary>
        /// <value>The suspend command.</value>
        public virtual RelayCommand SuspendCommand { get; private set; }

        /// <summary>
        /// Gets the exit command.
        /// </summary>
        /// <value>The exit command.</value>
        public virtual RelayCommand ExitCommand { get; private set; }

        /// <summary>
        /// Gets the remaining time command.
        /// </summary>
        /// <value>The remaining time command.</value>
        public virtual RelayCommand RemainingTimeCommand { get; private set; }

        /// <summary>
        /// Gets the select spoken instruction command.
        /// </summary>
        /// <value>The select spoken instruction command.</value>
        public virtual RelayCommand<SpokenInstruction> SelectSpokenInstructionCommand { get; private set; }

        /// <summary>
        /// Gets the custom1 command.
        /// </summary>
        /// <value>The custom1 command.</value>
        public virtual RelayCommand Custom1Command { get; private set; }

        /// <summary>
        /// Gets the custom2 command.
        /// </summary>
        /// <value>The custom2 command.</value>
        public virtual RelayCommand Custom2Command { get; private set; }

        /// <summary>
        /// Gets the custom3 command.
        /// </summary>
        /// <value>The custom3 command.</value>
        public virtual RelayCommand Custom3Command { get; private set; }

        /// <summary>
        /// Gets the custom4 command.
        /// </summary>
        /// <value>The custom4 command.</value>
        public virtual RelayCommand Custom4Command { get; private set; }

        /// <summary>
        /// Gets the channel mode command.
        /// </summary>
        /// <value>The channel mode command.</value>
        public virtual RelayCommand<AudioChannelMode> ChannelModeCommand { get; private set; }

        /// <summary>
        /// Gets the total online time mili seconds.
        /// </summary>
        /// <value>The total online time mili seconds.</value>
        [NotNotifyProperty]
        public virtual long TotalOnlineTimeMiliSeconds { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether this instance is stereo.
        /// </summary>
        /// <value><c>true</c> if this instance is stereo; otherwise, <c>false</c>.</value>
        [NotNotifyProperty]
        public virtual bool IsStereo
        {
            // Reports mono while the file is closed, even if the audio manager still has a channel
            // count of 2. It is notified by hand from the state and channel handlers because the
            // attribute turns off automatic notification.
            get { return _audioManager.State != AudioState.Closed && _audioManager.AudioChannelNumber == 2; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is displaying error messages].
        /// </summary>
        /// <value><c>true</c> if [is displaying error messages]; otherwise, <c>false</c>.</value>
        [NotNotifyProperty]
        public virtual bool IsDisplayingErrorMessages { get; set; }

        #region Publi Properties Simple
        /// <summary>
        /// selection start.
        /// </summary>
        public virtual int SelectionStart
        {
            // Selection values live in the audio manager; this view model keeps no copy of them.
            get { return _audioManager.SelectionStart; }
            set
            {
                if (_audioManager.SelectionStart != value)
                {
                    _audioManager.SelectionStart = value;
                    // Any manual selection change returns to the real selection width;
                    // SelectSpokenInstruction sets both ends and only then clears the flag again.
                    UseRealSelectionWidth = true;
                    RaisePropertyChanged(_SelectionStartChangedArgs);
                }
            }
        }

        /// <summary>
        /// selection end.
        /// </summary>
        public virtual int SelectionEnd
        {
            get { return _audioManager.SelectionEnd; }
            set
            {
                if (_audioManager.SelectionEnd != value)
                {
                    _audioManager.SelectionEnd = value;
                    UseRealSelectionWidth = true;
                    RaisePropertyChanged(_SelectionEndChangedArgs);
                }
            }
        }

        #endregion
        #endregion
        ///<summary>Current Audio State</summary>
        private AudioState _state;

        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        /// <value>The state.</value>
        public AudioState State
        {
            // The active time is updated on every assignment, even when the value does not change,
            // before the change check.
            get { return _state; }
            set
            {
                // Must run before _state is overwritten, because CalculateOnlineTime compares the
                // old State with the new value.
                CalculateOnlineTime(value);

                if (_state != value)
                {
                    _state = value;
                    RaisePropertyChanged(_StateChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets the audio state description.
        /// </summary>
        /// <value>The audio state description.</value>
        [NotNotifyProperty]
        public string AudioStateDescription
        {
            get
            {
                // The mode-specific texts exist only for Recording; every other state, including
                // spoken instruction recording, falls back to the enum description, except
                // RecordingStandby which has its own text.
                if (State == AudioState.Recording && RecordMode == RecordMode.Overwrite)
                {
                    return Strings.AudioStateDescriptionOverwriteRecording;
                }

                if (State == AudioState.Recording && RecordMode == RecordMode.Insert)
                {
                    return Strings.AudioStateDescriptionInsertRecording;
                }

                if (State == AudioState.Recording && RecordMode == RecordMode.Append)
                {
                    return Strings.AudioStateDescriptionAppendRecording;
                }

                if (State == AudioState.RecordingStandby)
                {
                    return Strings.AudioStateDescriptionRecordingStandby;
                }

                return State.ToDescription();
            }
        }

        private string _filePath;

        /// <summary>
        /// Gets or sets the path of the file.
        /// </summary>
        /// <value>The path of the file.</value>
        public string FilePath
        {
            get { return _filePath; }
            set
            {
                // Ordinal string comparison; notification is only raised on a real change, which
                // is what the command listeners react to.
                if (_filePath != value)
                {
                    _filePath = value;
                    RaisePropertyChanged(_FilePathChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets the value of current sound length.value the unit will be ms
        /// </summary>
        /// <value>Value of current sound length</value>
        public int SoundLength
        {
            get
            {
                return _soundLength;
            }

            set
            {
                // Position and length are in milliseconds.
                if (_soundLength != value)
                {
                    var old = _soundLength;

                    _soundLength = value;

                    // While recording at the end of the file, the length grows together with the
                    // position; the length change is then announced from the position setter or
                    // the position handler when the two are equal, instead of here. The check uses
                    // the old length, so a length that was at the position keeps quiet here.
                    if (!((State == AudioState.Recording || State == AudioState.SpokenInstructionRecording) && old == SoundPosition))
                    {
                        RaisePropertyChanged(_SoundLengthChangedArgs);
                    }

                    // The length text is always refreshed; the position text only needs it when it
                    // shows remaining time, which is length minus position.
                    FormatSoundLength();

                    if (DisplayRemainingTime)
                    {
                        UpdateSoundPositionFormatted();
                    }

                    UpdateTitleAdditionalInfo();
                }
            }
        }

        private string _soundLengthFormatted;

        /// <summary>
        /// Gets the sound length formatted.
        /// </summary>
        /// <value>The sound length formatted.</value>
        public string SoundLengthFormatted
        {
            get
            {
                return _soundLengthFormatted;
            }

            private set
            {
                if (_soundLengthFormatted != value)
                {
                    _soundLengthFormatted = value;
                    RaisePropertyChanged(_SoundLengthFormattedChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets the value of Current position.value the unit will be ms
        /// </summary>
        /// <value>Value of Current position</value>
        public int SoundPosition
        {
            get
            {
                return _soundPosition;
            }

            set
            {
                // Only user changes from the view go through this setter; position events from the
                // audio manager write the field directly so they are not sent back.
                if (_soundPosition != value)
                {
                    _soundPosition = value;
                    RaisePropertyChanged(_SoundPositionChangedArgs);

                    if (State == AudioState.Recording || State == AudioState.SpokenInstructionRecording)
                    {
                        if (SoundLength == SoundPosition)
                        {
                            RaisePropertyChanged(_SoundLengthChangedArgs);
                        }
                    }

                    // The new position is pushed to the audio manager after the view has been
                    // notified.
                    _audioManager.SoundPosition = value;
                    UpdateSoundPositionFormatted();
                    UpdateTitleAdditionalInfo();

                    // Seeking while playing or winding restarts playback when the setting asks for
                    // it; in other states the position only moves.
                    if (_audioManager.AudioSettingsFeatures.AutoResumePlaybackAfterPosChange)
                    {
                        if (State == AudioState.Playing || State == AudioState.FastForward || State == AudioState.FastRewind)
                        {
                            _audioManager.Play();
                        }
                    }
                }
            }
        }

        private string _soundPositionFormatted;

        /// <summary>
        /// Gets the sound position formatted.
        /// </summary>
        /// <value>The sound position formatted.</value>
        public string SoundPositionFormatted
        {
            get
            {
                return _soundPositionFormatted;
            }

            private set
            {
                if (_soundPositionFormatted != value)
                {
                    _soundPositionFormatted = value;
                    RaisePropertyChanged(_SoundPositionFormattedChangedArgs);
                }
            }
        }

        private bool _displayRemainingTime;

        /// <summary>
        /// Gets or sets a value indicating whether [display remaining time].
        /// </summary>
        /// <value><c>true</c> if [display remaining time]; otherwise, <c>false</c>.</value>
        public bool DisplayRemainingTime
        {
            get
            {
                return _displayRemainingTime;
            }

            set
            {
                if (_displayRemainingTime != value)
                {
                    _displayRemainingTime = value;
                    RaisePropertyChanged(_DisplayRemainingTimeChangedArgs);
                    // The position text switches between elapsed and remaining form at once,
                    // without waiting for the next position event.
                    UpdateSoundPositionFormatted();
                }
            }
        }

        /// <summary>
        /// Gets the record mode.
        /// </summary>
        /// <value>The record mode.</value>
        public virtual RecordMode RecordMode
        {
            get
            {
                return _audioManager.RecordMode;
            }

            // Only SetRecordMode sets this from the view. Changes made inside the audio manager
            // arrive through AudioManager_RecordModeChange, which raises the notification without
            // going through the setter.
            private set
            {
                if (_audioManager.RecordMode != value)
                {
                    _audioManager.RecordMode = value;
                    RaisePropertyChanged(_RecordModeChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets the volumes.
        /// </summary>
        /// <value>The volumes.</value>
        [NotNotifyProperty]
        public ObservableCollection<VolumeVM> Volumes { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance is recorder.
        /// </summary>
        /// <value><c>true</c> if this instance is recorder; otherwise, <c>false</c>.</value>
        [NotNotifyProperty]
        public virtual bool IsRecorder
        {
            get { return _audioManager.IsRecorder; }
        }

        /// <summary>
        /// Gets the color of the audio state description.
        /// </summary>
        /// <value>The color of the audio state description.</value>
        [NotNotifyProperty]
        public AudioStateDescriptionColor AudioStateDescriptionColor
        {
            get
            {
                // Spoken instruction recording uses the same colors as normal recording. Append
                // and any other mode fall through to green.
                switch (State)
                {
                    case AudioState.Recording:
                    case AudioState.SpokenInstructionRecording:
                        if (RecordMode == RecordMode.Insert)
                        {
                            return AudioStateDescriptionColor.Red;
                        }

                        if (RecordMode == RecordMode.Overwrite)
                        {
                            return AudioStateDescriptionColor.Orange;
                        }

                        return AudioStateDescriptionColor.Green;
                    case AudioState.RecordingStandby:
                        if (RecordMode == RecordMode.Insert)
                        {
                            return AudioStateDescriptionColor.LightRed;
                        }

                        if (RecordMode == RecordMode.Overwrite)
                        {
                            return AudioStateDescriptionColor.LightOrange;
                        }

                        return AudioStateDescriptionColor.LightGreen;
                    // The light colors for standby mark the paused form of the same record mode.
                    case AudioState.MuteRecording:
                        return AudioStateDescriptionColor.Yellow;
                    default:
                        return AudioStateDescriptionColor.None;
                }
            }
        }

        private TitleBarTextStyle _titleBarTextStyle;

        /// <summary>
        /// Gets or sets the title bar text style.
        /// </summary>
        /// <value>The title bar text style.</value>
        [NotNotifyProperty]
        public virtual TitleBarTextStyle TitleBarTextStyle
        {
            get
            {
                return _titleBarTextStyle;
            }

            set
            {
                // The title is rebuilt only when the style changes, never when it is set to its
                // current value.
                if (_titleBarTextStyle != value)
                {
                    _titleBarTextStyle = value;
                    UpdateBaseTitle();
                }
            }
        }

        private TitleBarAdditionalInfoType _titleBarAdditionalInfoType;

        /// <summary>
        /// Gets or sets the type of the title bar additional info.
        /// </summary>
        /// <value>The type of the title bar additional info.</value>
        [NotNotifyProperty]
        public virtual TitleBarAdditionalInfoType TitleBarAdditionalInfoType
        {
            get
            {
                return _titleBarAdditionalInfoType;
            }

            set
            {
                if (_titleBarAdditionalInfoType != value)
                {
                    _titleBarAdditionalInfoType = value;
                    UpdateTitleAdditionalInfo();
                }
            }
        }

        private string _customTitleBarText;

        /// <summary>
        /// Gets or sets the custom title bar text.
        /// </summary>
        /// <value>The custom title bar text.</value>
        [NotNotifyProperty]
        public virtual string CustomTitleBarText
        {
            get
            {
                return _customTitleBarText;
            }

            set
            {
                if (_customTitleBarText != value)
                {
                    _customTitleBarText = value;
                    // Custom text only affects the title in the custom text style; in any other
                    // style it is stored and used once the style switches to custom text.
                    if (TitleBarTextStyle == TitleBarTextStyle.CustomText)
                    {
                        UpdateBaseTitle();
                    }
                }
            }
        }

        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <value>The title.</value>
        public virtual string Title
        {
            get
            {
                // The extra information comes first, separated by one space, for example a time
                // and a file name give "00:12 MyFile". When it is null or empty only the base
                // title is shown.
                if (!string.IsNullOrEmpty(TitleAdditionalInfo))
                {
                    return TitleAdditionalInfo + " " + TitleBase;
                }
                else
                {
                    return TitleBase;
                }
            }
        }

        private string _titleBase;

        /// <summary>
        /// Gets or sets the title base.
        /// </summary>
        /// <value>The title base.</value>
        public virtual string TitleBase
        {
            get
            {
                return _titleBase;
            }

            set
            {
                if (_titleBase != value)
                {
                    _titleBase = value;
                    RaisePropertyChanged(_TitleBaseChangedArgs);
                }
            }
        }

        private string _titleAdditionalInfo;

        /// <summary>
        /// Gets or sets the title additional info.
        /// </summary>
        /// <value>The title additional info.</value>
        public virtual string TitleAdditionalInfo
        {
            get
            {
                return _titleAdditionalInfo;
            }

            set
            {
                if (_titleAdditionalInfo != value)
                {
                    _titleAdditionalInfo = value;
                    RaisePropertyChanged(_TitleAdditionalInfoChangedArgs);
                }
            }
        }

        private bool _isSpecialInstructionFileNameSet;

        /// <summary>
        /// Gets or sets a value indicating whether [is special instruction file name set].
        /// </summary>
        /// <value><c>true</c> if [is special instruction file name set]; otherwise, <c>false</c>.</value>
        public virtual bool IsSpecialInstructionFileNameSet
        {
            get
            {
                return _isSpecialInstructionFileNameSet;
            }

            private set
            {
                if (_isSpecialInstructionFileNameSet != value)
                {
                    _isSpecialInstructionFileNameSet = value;
                    RaisePropertyChanged(_IsSpecialInstructionFileNameSetChangedArgs);
                }
            }
        }

        private bool _doesSpecialInstructionFileExist;

        /// <summary>
        /// Gets or sets a value indicating whether [does special instruction file exist].
        /// </summary>
        /// <value><c>true</c> if [does special instruction file exist]; otherwise, <c>false</c>.</value>
        public virtual bool DoesSpecialInstructionFileExist
        {
            get
            {
                return _doesSpecialInstructionFileExist;
            }

            private set
            {
                if (_doesSpecialInstructionFileExist != value)
                {
                    _doesSpecialInstructionFileExist = value;
                    RaisePropertyChanged(_DoesSpecialInstructionFileExistChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether [delete happened]. 
        /// </summary>
        /// <value><c>true</c> if [delete happened]; otherwise, <c>false</c>.</value>
        [NotNotifyProperty]
        public bool DeleteHappened
        {
            // Read-through of the audio manager flag; its notification comes from
            // AudioManager_DeleteHappenedChanged.
            get
            {
                return _audioManager.DeleteHappened;
            }
        }

        private bool _isSpecialInstructionFileOpen;

        /// <summary>
        /// Gets or sets a value indicating whether [is special instruction file open].
        /// </summary>
        /// <value><c>true</c> if [is special instruction file open]; otherwise, <c>false</c>.</value>
        public virtual bool IsSpecialInstructionFileOpen
        {
            get
            {
                return _isSpecialInstructionFileOpen;
            }

            set
            {
                if (_isSpecialInstructionFileOpen != value)
                {
                    _isSpecialInstructionFileOpen = value;
                    RaisePropertyChanged(_IsSpecialInstructionFileOpenChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets / sets volume
        /// </summary>
        public int Volume
        {
            // Volume, balance, speed and tone live in the audio settings; setters write through,
            // and changes from other sources arrive through the settings events.
            get { return _audioManager.AudioSettingsFeatures.Volume; }
            set
            {
                if (_audioManager.AudioSettingsFeatures.Volume != value)
                {
                    _audioManager.AudioSettingsFeatures.Volume = value;
                    RaisePropertyChanged(_VolumeChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets / sets Balance
        /// </summary>
        public int Balance
        {
            get { return _audioManager.AudioSettingsFeatures.Balance; }
            set
            {
                if (_audioManager.AudioSettingsFeatures.Balance != value)
                {
                    _audioManager.AudioSettingsFeatures.Balance = value;
                    RaisePropertyChanged(_BalanceChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets / sets Speed
        /// </summary>
        public int Speed
        {
            get { return _audioManager.AudioSettingsFeatures.Speed; }
            set
            {
                if (_audioManager.AudioSettingsFeatures.Speed != value)
                {
                    _audioManager.AudioSettingsFeatures.Speed = value;
                    RaisePropertyChanged(_SpeedChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets / sets Tone
        /// </summary>
        public int Tone
        {
            get { return _audioManager.AudioSettingsFeatures.Tone; }
            set
            {
                if (_audioManager.AudioSettingsFeatures.Tone != value)
                {
                    _audioManager.AudioSettingsFeatures.Tone = value;
                    RaisePropertyChanged(_ToneChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets the channel mode.
        /// </summary>
        /// <value>The channel mode.</value>
        public virtual AudioChannelMode ChannelMode
        {
            get { return _audioManager.AudioSettingsFeatures.ChannelMode; }
            set
            {
                if (_audioManager.AudioSettingsFeatures.ChannelMode != value)
                {
                    _audioManager.AudioSettingsFeatures.ChannelMode = value;
                    RaisePropertyChanged(_ChannelModeChangedArgs);
                }
            }
        }

        private SpokenInstruction[] _spokenInstructions;

        /// <summary>
        /// Gets or sets the spoken instructions.
        /// </summary>
        /// <value>The spoken instructions.</value>
        public SpokenInstruction[] SpokenInstructions
        {
            get
            {
                return _spokenInstructions;
            }

            set
            {
                // Reference comparison: a new array with the same contents still raises the
                // notifications. The two counts are derived from this array, so they are raised
                // together with it.
                if (_spokenInstructions != value)
                {
                    _spokenInstructions = value;
                    RaisePropertyChanged(_SpokenInstructionChangedArgs);
                    RaisePropertyChanged(_NumberOfIndexMarkersChangedArgs);
                    RaisePropertyChanged(_NumberOfSpokenInstructionsChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has spoken instruction.
        /// </summary>
        /// <value><c>true</c> if this instance has spoken instruction; otherwise, <c>false</c>.</value>
        [NotNotifyProperty]
        public bool HasSpokenInstruction
        {
            get
            {
                // An empty array counts as no spoken instruction, the same as null.
                return SpokenInstructions != null && SpokenInstructions.Length > 0;
            }
        }

        private bool _isDictationOpenedReadOnly;

        /// <summary>
        /// Defines if the current dictation is opened in read only mode
        /// </summary>
        public bool IsDictationOpenedReadOnly
        {
            get
            {
                return _isDictationOpenedReadOnly;
            }

            private set
            {
                if (_isDictationOpenedReadOnly != value)
                {
                    _isDictationOpenedReadOnly = value;
                    RaisePropertyChanged(_IsDictationOpenedReadOnlyChangedArgs);
                }
            }
        }

        private bool _isSpokenInstructionEnabled;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is spoken instruction enabled.
        /// </summary>
        /// <value><c>true</c> if this instance is spoken instruction enabled; otherwise, <c>false</c>.</value>
        [NotNotifyProperty]
        public bool IsSpokenInstructionEnabled
        {
            get
            {
                return _isSpokenInstructionEnabled;
            }

            set
            {
                if (_isSpokenInstructionEnabled != value)
                {
                    _isSpokenInstructionEnabled = value;
                    RaisePropertyChanged(_IsSpokenInstructionEnabledChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets the previous state.
        /// </summary>
        /// <value>The previous state.</value>
        [NotNotifyProperty]
        public AudioState PreviousState
        {
            get
            {
                return _audioManager.PreviousState;
            }
        }

        /// <summary>
        /// Gets / sets Recording Volume
        /// </summary>
        public int RecordingVolume
        {
            get { return _audioManager.AudioSettingsFeatures.RecordingVolume; }
            set
            {
                if (_audioManager.AudioSettingsFeatures.RecordingVolume != value)
                {
                    _audioManager.AudioSettingsFeatures.RecordingVolume = value;
                    RaisePropertyChanged(_RecordingVolumeChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets the number of spoken instructions.
        /// </summary>
        /// <value>The number of spoken instructions.</value>
        [NotNotifyProperty]
        public int NumberOfSpokenInstructions
        {
            get
            {
                // An instruction whose start differs from its end is a spoken instruction.
                // SpokenInstructions must not be null here; ConvertSpokenInstructionPositions
                // never returns null.
                return SpokenInstructions.Where(instruction => instruction.Start != instruction.End).ToList().Count();
            }
        }

        /// <summary>
        /// Gets the number of index markers.
        /// </summary>
        /// <value>The number of index markers.</value>
        [NotNotifyProperty]
        public int NumberOfIndexMarkers
        {
            get
            {
                // An instruction with equal start and end is an index marker, a single point in
                // the recording. Together with NumberOfSpokenInstructions this counts every entry
                // exactly once.
                return SpokenInstructions.Where(instruction => instruction.Start == instruction.End).ToList().Count();
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether the sound position is checked when determining whether finish is enabled.
        /// </summary>
        [NotNotifyProperty]
        public virtual bool ShouldCheckSoundPosition { get; set; }

        /// <summary>
        /// Marks the beginning of the current selection.
        /// </summary>
        private void MarkBeginning()
        {
            Trace.LogEnter("AudioManagerVM", "MarkBeginning");
            // A new selection starts at the current position with an open end of -1; MarkEnd later
            // closes it.
            SelectionStart = _audioManager.SoundPosition;
            SelectionEnd = -1;
        }

        /// <summary>
        /// Determines whether [is mark enabled].
        /// </summary>
        /// <returns><c>true</c> if [is mark enabled]; otherwise, <c>false</c>.</returns>
        private bool IsMarkEnabled()
        {
            Trace.LogEnter("AudioManagerVM", "IsMarkEnabled");
            // Marking uses the same rule as changing the record mode, including the forced append
            // mode of the audio manager.
            return ObjectFactory.GetInstance<RecorderFunctionality>().IsMarkingEnabled(new RecordModeChangeCanExecuteArgs(IsRecorder, IsDictationOpenedReadOnly, State, _audioManager.ForceAppendMode));
        }

        /// <summary>
        /// Determines whether selecting a spoken instruction is enabled.
        /// </summary>
        /// <param name="spokenInstruction">The spoken instruction.</param>
        private bool IsSelectSpokenInstructionEnabled(SpokenInstruction spokenInstruction)
        {
            Trace.LogEnter("AudioManagerVM", "IsSelectSpokenInstructionEnabled");
            return IsMarkEnabled();
        }

        /// <summary>
        /// Marks the end of the selection.
        /// </summary>
        private void MarkEnd()
        {
            Trace.LogEnter("AudioManagerVM", "MarkEnd");
            // Nothing happens until a start has been marked; -1 means no start.
            if (SelectionStart > -1)
            {
                // Marking an end before the start swaps them so the start is always the smaller
                // value. Example: start 5000 ms, position 2000 ms gives start 2000, end 5000.
                // SelectionEnd is set first so that it is never briefly below the start.
                if (_audioManager.SoundPosition < SelectionStart)
                {
                    SelectionEnd = SelectionStart;
                    SelectionStart = _audioManager.SoundPosition;
                }
                else
                {
                    SelectionEnd = _audioManager.SoundPosition;
                }
            }
        }

        /// <summary>
        /// To set the record mode.
        /// </summary>
        /// <param name="recMode">Input record mode, can be either insert or overwrite</param>
        private void SetRecordMode(RecordMode recMode)
        {
            Trace.LogEnter("AudioManagerVM", "SetRecordMode");
            RecordMode = recMode;
        }

        /// <summary>
        /// Determines whether [is record mode change enabled].
        /// </summary>
        /// <param name="recMode">The record mode.</param>
        /// <returns><c>true</c> if [is record mode change enabled]; otherwise, <c>false</c>.</returns>
        private bool IsRecordModeChangeEnabled(RecordMode recMode)
        {
            Trace.LogEnter("AudioManagerVM", "IsRecordModeChangeEnabled");
            return ObjectFactory.GetInstance<RecorderFunctionality>().IsRecordModeChangeEnabled(new RecordModeChangeCanExecuteArgs(IsRecorder, IsDictationOpenedReadOnly, State, _audioManager.ForceAppendMode));
        }

        /// <summary>
        /// Formats the sound length.
        /// </summary>
        private void FormatSoundLength()
        {
            Trace.LogEnter("AudioManagerVM", "FormatSoundLength");
            SoundLengthFormatted = ObjectFactory.GetInstance<Formatter>().FormatSoundLength(SoundLength);
        }

        /// <summary>
        /// Handles the AudioSoundPositionChanged event of the audioManager control.
        /// </summary>
        /// <param name="newPosition">The new position.</param>
        private void AudioManager_AudioSoundPositionChanged(int newPosition)
        {
            Trace.LogEnter("AudioManagerVM", "AudioManager_AudioSoundPositionChanged", "{0}", newPosition);
            // Writes the field directly instead of the SoundPosition setter, so the position is
            // not written back to the audio manager and playback is not restarted by the auto
            // resume rule.
            if (_soundPosition != newPosition)
            {
                _soundPosition = newPosition; // set simple too
                RaisePropertyChanged(_SoundPositionChangedArgs);

                // While recording at the end, length and position grow together; SoundLength only
                // notifies when they differ, so the length change is raised here when they meet.
                if (State == AudioState.Recording || State == AudioState.SpokenInstructionRecording)
                {
                    if (SoundLength == SoundPosition)
                    {
                        RaisePropertyChanged(_SoundLengthChangedArgs);
                    }
                }

                UpdateSoundPositionFormatted();
                UpdateTitleAdditionalInfo();
            }
        }

        /// <summary>
        /// Called when [audio manager_ spoken instruction changed].
        /// </summary>
        private void AudioManager_SpokenInstructionChanged()
        {
            Trace.LogEnter("AudioManagerVM", "AudioManager_SpokenInstructionChanged");

            var spokenInstructionPositions = _audioManager.SpokenInstructions;
            // A null array from the audio manager means the file has no spoken instruction
            // support; an empty array means support with no entries. SpokenInstructions itself is
            // never null after this call.
            IsSpokenInstructionEnabled = spokenInstructionPositions != null;
            SpokenInstructions = ConvertSpokenInstructionPositions(spokenInstructionPositions);
        }

        /// <summary>
        /// Called when [audio manager_ IsDicrationOpenedReadOnly changed].
        /// </summary>
        /// <param name="isReadOnly">if set to <c>true</c> [is read only].</param>
        private void AudioManager_IsDictationOpenedReadOnlyChanged(bool isReadOnly)
        {
            Trace.LogEnter("AudioManagerVM", "AudioManager_IsDictationOpenedReadOnlyChanged", "{0}", isReadOnly);
            IsDictationOpenedReadOnly = isReadOnly;
        }

        /// <summary>
        /// Audios the manager_ audio control device event occured.
        /// </summary>
        /// <param name="controlEvent">The control event.</param>
        /// <param name="controlSource">The control source.</param>
        private void AudioManager_AudioControlDeviceEventOccured(AudioControlDeviceEvent controlEvent, AudioControlDeviceType controlSource)
        {
            Trace.LogEnter("AudioManagerVM", "AudioManager_IsDictationOpenedReadOnlyChanged", "{0}, {1}", controlEvent, controlSource);
            // Only a SpeechMike Premium placed in its cradle during recording stops the recording,
            // and only when the matching setting is on.
            if (controlEvent == AudioControlDeviceEvent.SpeechMikePremiumSwitchedToCradle &&
                State == AudioState.Recording &&
                _audioManager.AudioSettingsFeatures.SpeechMikePremium_AutoStopAfterPutOnDesk)
            {
                Stop();
            }
        }

        /// <summary>
        /// Updates the sound position formatted.
        /// </summary>
        private void UpdateSoundPositionFormatted()
        {
            Trace.LogEnter("AudioManagerVM", "UpdateSoundPositionFormatted");
            if (DisplayRemainingTime)
            {
                // Remaining time is derived from length and position. Example: length 60000 ms at
                // position 15000 ms is formatted from 45000 ms left.
                SoundPositionFormatted = ObjectFactory.GetInstance<Formatter>().FormatRemainingSoundLength(SoundLength, _soundPosition);
            }
            else
            {
                SoundPositionFormatted = ObjectFactory.GetInstance<Formatter>().FormatSoundLength(_soundPosition);
            }
        }
        #region PrivateAudioManager Event Handlers

        /// <summary>
        /// Audios the manager_ audio state change.
        /// </summary>
        /// <param name="state">The state.</param>
        private void AudioManager_AudioStateChange(AudioState state)
        {
            Trace.LogEnter("AudioManagerVM", "AudioManager_AudioStateChange", "{0}", state);
            State = state;

            // Closing or opening changes IsStereo, which has no automatic notification.
            RaisePropertyChanged(_IsStereoChangedArgs);
        }

        private void AudioSettingsFeatures_RecordingVolumeChanged(int recordingVolume)
        {
            Trace.LogEnter("AudioManagerVM", "AudioSettingsFeatures_RecordingVolumeChanged", "{0}", recordingVolume);
            RaisePropertyChanged(_RecordingVolumeChangedArgs);
        }

        /// <summary>
        /// Audios the manager_ record mode change.
        /// </summary>
        /// <param name="recordMode">The record mode.</param>
        private void AudioManager_RecordModeChange(RecordMode recordMode)
        {
            Trace.LogEnter("AudioManagerVM", "AudioManager_RecordModeChange");
            RaisePropertyChanged(_RecordModeChangedArgs);
        }

        /// <summary>
        /// Audios the settings feature volume changed.
        /// </summary>
        /// <param name="volume">The volume.</param>
        private void AudioSettingsFeatures_VolumeChanged(int volume)
        {
            Trace.LogEnter("AudioManagerVM", "AudioSettingsFeatures_VolumeChanged", "{0}", volume);
            RaisePropertyChanged(_VolumeChangedArgs);
        }

        /// <summary>
        /// Audios the settings feature balance changed.
        /// </summary>
        /// <param name="balance">The balance.</param>
        private void AudioSettingsFeatures_BalanceChanged(int balance)
        {
            Trace.LogEnter("AudioManagerVM", "AudioSettingsFeatures_BalanceChanged", "{0}", balance);
            RaisePropertyChanged(_BalanceChangedArgs);
        }

        /// <summary>
        /// Audios the settings feature speed changed.
        /// </summary>
        /// <param name="speed">The speed.</param>
        private void AudioSettingsFeatures_SpeedChanged(int speed)
        {
            Trace.LogEnter("AudioManagerVM", "AudioSettingsFeatures_SpeedChanged", "{0}", speed);
            RaisePropertyChanged(_SpeedChangedArgs);
        }

        /// <summary>
        /// Audios the settings feature tone changed.
        /// </summary>
        /// <param name="tone">The tone.</param>
        private void AudioSettingsFeatures_ToneChanged(int tone)
        {
            Trace.LogEnter("AudioManagerVM", "AudioSettingsFeatures_ToneChanged", "{0}", tone);
            RaisePropertyChanged(_ToneChangedArgs);
        }

        private void AudioSettingsFeatures_ChannelModeChanged(AudioChannelMode channelMode)
        {
            Trace.LogEnter("AudioManagerVM", "AudioSettingsFeatures_ChannelModeChanged");
            RaisePropertyChanged(_ChannelModeChangedArgs);
        }

        /// <summary>
        /// Handles the AudioStateChanged event of the SpecialInstruction control.
        /// </summary>
        /// <param name="state">The state.</param>
        private void SpecialInstruction_AudioStateChanged(AudioState state)
        {
            Trace.LogEnter("AudioManagerVM", "SpecialInstruction_AudioStateChanged", "{0}", state);

            // A closed special instruction file only clears the open flag; the main State is left
            // as it is.
            if (state == AudioState.Closed)
            {
                IsSpecialInstructionFileOpen = false;
            }
            else
            {
                IsSpecialInstructionFileOpen = true;

                // Device control is turned back on for every active special instruction state
                // except the two mute states, which are the ones that were started with device
                // control turned off.
                if (state != AudioState.MuteRecording && state != AudioState.MutePlaying)
                {
                    _audioManager.ActivateDeviceControl();
                }

                // The special instruction state drives the main State, so command enabling and
                // online time follow special instruction playback and recording too.
                State = state;
            }
        }

        /// <summary>
        /// Handles the SpecialInstructionFileExistenceChanged event of the SpecialInstruction control.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        private void SpecialInstruction_SpecialInstructionStateChanged(string fileName)
        {
            Trace.LogEnter("AudioManagerVM", "SpecialInstruction_SpecialInstructionStateChanged", "{0}", fileName);

            // A file name can be set while the file does not exist yet; recording needs only the
            // name, playing and deleting need the file.
            IsSpecialInstructionFileNameSet = !string.IsNullOrEmpty(fileName);
            DoesSpecialInstructionFileExist = ObjectFactory.GetInstance<IOOperation>().FileExists(fileName);
        }

        /// <summary>
        /// Handles the VolumeChanged event of the SpecialInstruction control.
        /// </summary>
        /// <param name="volume">The volume.</param>
        private void SpecialInstruction_VolumeChanged(int volume)
        {
            Trace.LogEnter("AudioManagerVM", "SpecialInstruction_VolumeChanged", "{0}", volume);
            // The special instruction volume always goes to the first meter.
            Volumes[0].Value = volume;
        }

        /// <summary>
        /// Audios the manager_ audio length changed.
        /// </summary>
        /// <param name="audioLength">Length of the audio.</param>
        private void AudioManager_AudioLengthChanged(int audioLength)
        {
            Trace.LogEnter("AudioManagerVM", "AudioManager_AudioLengthChanged", "{0}", audioLength);
            SoundLength = audioLength;
        }

        /// <summary>
        /// Audios the manager_ audio channel number changed.
        /// </summary>
        /// <param name="channelNumber">The channel number.</param>
        private void AudioManager_AudioChannelNumberChanged(short channelNumber)
        {
            Trace.LogEnter("AudioManagerVM", "AudioManager_AudioChannelNumberChanged");
            // A channel count of 0 or less leaves Volumes empty; the volume handlers then fail on
            // Volumes[0].
            CreateVolumeVMsForChannels(channelNumber);
            RaisePropertyChanged(_IsStereoChangedArgs);
        }

        /// <summary>
        /// Audios the manager_ file path changed.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        private void AudioManager_FilePathChanged(string filePath)
        {
            Trace.LogEnter("AudioManagerVM", "AudioManager_FilePathChanged", "{0}", filePath);
            FilePath = filePath;
        }

        /// <summary>
        /// Audios the manager_ file name changed.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        private void AudioManager_FileNameChanged(string fileName)
        {
            Trace.LogEnter("AudioManagerVM", "AudioManager_FileNameChanged", "{0}", fileName);
            // The title is rebuilt from the file name of the audio manager, not from the argument.
            UpdateBaseTitle();

            // handling UHl: 176 - here we'll reset the channel mode when open a wav file.
            if (fileName != string.Empty)
            {
                if (_audioManager.AudioChannelNumber > 1)
                {
                    // Assigning the current channel mode to itself makes the audio settings apply
                    // it again to the newly opened file.
                    _audioManager.AudioSettingsFeatures.ChannelMode = _audioManager.AudioSettingsFeatures.ChannelMode;
                }
            }
        }

        private void AudioManager_VolumeStereoChange(int left, int right)
        {
            Trace.LogEnter("AudioManagerVM", "AudioManager_VolumeStereoChange", "{0}, {1}", left, right);

            // With one meter only the left value is shown; the right value is ignored.
            if (Volumes.Count > 1)
            {
                Volumes[0].Value = left;
                Volumes[1].Value = right;
            }
            else
            {
                Volumes[0].Value = left;
            }
        }

        /// <summary>
        /// Handles the SelectionChanged event of the _audioManager control.
        /// </summary>
        /// <param name="selectionStart">The selection start.</param>
        /// <param name="selectionEnd">The selection end.</param>
        private void AudioManager_SelectionChanged(int selectionStart, int selectionEnd)
        {
            Trace.LogEnter("AudioManagerVM", "AudioManager_SelectionChanged", "{0}, {1}", selectionStart, selectionEnd);
            // The handler arguments are not used; the values are read back from the audio manager
            // by the property getters.
            RaisePropertyChanged(_SelectionStartChangedArgs);
            RaisePropertyChanged(_SelectionEndChangedArgs);
        }

        /// <summary>
        /// Handles the DeleteHappenedChanged event of the _audioManager control.
        /// </summary>
        private void AudioManager_DeleteHappenedChanged()
        {
            Trace.LogEnter("AudioManagerVM", "AudioManager_DeleteHappenedChanged");
            RaisePropertyChanged(_DeleteHappenedChangedArgs);
        }
        #endregion

        /// <summary>
        /// Open the sound file.
        /// </summary>
        private void Open()
        {
            Trace.LogEnter("AudioManagerVM", "Open");
            _audioManager.Open(FilePath);
        }

        /// <summary>
        /// Creates the VolumeVMs for channels.
        /// </summary>
        /// <param name="audioChannelCount">The audio channel count.</param>
        private void CreateVolumeVMsForChannels(int audioChannelCount)
        {
            Trace.LogEnter("AudioManagerVM", "CreateVolumeVMsForChannels", "{0}", audioChannelCount);

            if (this.Volumes == null)
            {
                this.Volumes = new ObservableCollection<VolumeVM>();
            }

            // Existing meters are kept while the channel count is unchanged, so bindings to them
            // survive; a different count replaces them all.
            if (this.Volumes.Count != audioChannelCount)
            {
                this.Volumes.Clear();
                for (int i = 0; i < audioChannelCount; i++)
                {
                    this.Volumes.Add(new VolumeVM());
                }

                // More than two channels still labels only the first two meters; the others keep
                // their default channel.
                if (audioChannelCount == 1)
                {
                    Volumes[0].Channel = SpExec.Controls.Wpf.Common.ViewModels.VolumeChannel.Mono;
                }
                else if (audioChannelCount > 1)
                {
                    Volumes[0].Channel = SpExec.Controls.Wpf.Common.ViewModels.VolumeChannel.Left;
                    Volumes[1].Channel = SpExec.Controls.Wpf.Common.ViewModels.VolumeChannel.Right;
                }
            }
        }

        #region commands
        /// <summary>
        /// Determines whether [is open enabled].
        /// </summary>
        /// <returns><c>true</c> if [is open enabled]; otherwise, <c>false</c>.</returns>
        private bool IsOpenEnabled()
        {
            Trace.LogEnter("AudioManagerVM", "IsOpenEnabled");
            return ObjectFactory.GetInstance<RecorderFunctionality>().IsOpenEnabled(new OpenCanExecuteArgs(State, FilePath));
        }

        /// <summary>
        /// Close the current sound file.
        /// </summary>
        private void Close()
        {
            Trace.LogEnter("AudioManagerVM", "Close");

            // first raise event to allow UI to release file handle
            OnCommandExecuting(UIControlEvent.Close);

            // The close call is made only after the CommandExecuting subscribers have run.
            _audioManager.CloseInUI();
        }

        /// <summary>
        /// Closes this instance.
        /// </summary>
        private void Exit()
        {
            Trace.LogEnter("AudioManagerVM", "Exit");
            // Listeners are told before the audio manager exits, while the dictation is still
            // loaded.
            OnCommandExecuting(UIControlEvent.Exit);
            _audioManager.Exit();
        }

        /// <summary>
        /// Switches the remaining time.
        /// </summary>
        private void NegateRemainingTime()
        {
            Trace.LogEnter("AudioManagerVM", "NegateRemainingTime");
            DisplayRemainingTime = !DisplayRemainingTime;
        }

        /// <summary>
        /// Determines whether this instance can execute to negate remaining time.
        /// </summary>
        /// <returns><c>true</c> if this instance can execute; otherwise, <c>false</c>.</returns>
        private bool IsNegateRemainingTime()
        {
            Trace.LogEnter("AudioManagerVM", "IsNegateRemainingTime");
            return true;
        }

        /// <summary>
        /// Plays current sound file.
        /// </summary>
        private void Play()
        {
            Trace.LogEnter("AudioManagerVM", "Play");
            try
            {
                // A special instruction that is playing or recording is stopped first, so it and
                // the dictation never play at the same time.
                _audioManager.SpecialInstruction.Stop();
                // The play command toggles: pressing it while playing stops.
                if (State != AudioState.Playing)
                {
                    _audioManager.Play();
                }
                else
                {
                    //toggling the play using play button.
                    _audioManager.Stop();
                }
            }
            catch (COMException comEx)
            {
                // The error displayer may return a replacement exception for a device open
                // failure; otherwise the original COM exception is rethrown unchanged and reaches
                // the command error handler.
                var ex = _errorDisplayer.HandleDeviceOpenErrorDuringPlayback(comEx);
                if (ex != null)
                {
                    throw ex;
                }

                throw;
            }
        }

        /// <summary>
        /// Determines whether this instance [can execute play].
        /// </summary>
        /// <returns><c>true</c> if this instance [can execute play]; otherwise, <c>false</c>.</returns>
        private bool IsPlayEnabled()
        {
            Trace.LogEnter("AudioManagerVM", "IsPlayEnabled");
            return ObjectFactory.GetInstance<RecorderFunctionality>().IsPlaybackEnabled(new RecordCanExecuteArgs(FilePath, State));
        }

        /// <summary>
        /// Stops playback or recording.
        /// </summary>
        private void Stop()
        {
            Trace.LogEnter("AudioManagerVM", "Stop");

            _audioManager.Stop();
        }

        /// <summary>
        /// Determines whether this instance can execute.
        /// </summary>
        /// <returns><c>true</c> if this instance can execute; otherwise, <c>false</c>.</returns>
        private bool IsStopEnabled()
        {
            Trace.LogEnter("AudioManagerVM", "IsStopEnabled");
            return ObjectFactory.GetInstance<RecorderFunctionality>().IsStopEnabled(new RecordCanExecuteArgs(FilePath, State));
        }

        /// <summary>
        /// Records a new sound.
        /// </summary>
        private void Record()
        {
            Trace.LogEnter("AudioManagerVM", "Record");
            try
            {
                // When the first SpeechMike is out of range, the command returns and nothing is
                // started.
                if (_audioManager.CheckFirstSpeechMikeIsOutOfRange())
                {
                    return;
                }

                _audioManager.SpecialInstruction.Stop();
                // A selection is cleared before every recording start or stop.
                _audioManager.ClearSelection();

                // Pressing record while recording or in insert mode stops instead, so the command
                // toggles.
                if (State == AudioState.Recording || State == AudioState.Insert)
                {
                    _audioManager.Stop();
                }
                else
                {
                    _audioManager.Record();
                }
            }
            catch (COMException comEx)
            {
                var ex = _errorDisplayer.HandleDeviceOpenErrorDuringRecording(comEx);
                if (ex != null)
                {
                    throw ex;
                }

                throw;
            }
        }

        /// <summary>
        /// Determines whether this instance [can execute record].
        /// </summary>
        /// <returns><c>true</c> if this instance [can execute record]; otherwise, <c>false</c>.</returns>
        private bool IsRecordEnabled()
        {
            Trace.LogEnter("AudioManagerVM", "IsRecordEnabled");

            return ObjectFactory.GetInstance<RecorderFunctionality>().IsRecordEnabled(new RecordCanExecuteArgs(FilePath, State, IsDictationOpenedReadOnly));
        }

        /// <summary>
        /// Performs a fast-rewind.
        /// </summary>
        private void FastRewind()
        {
            Trace.LogEnter("AudioManagerVM", "FastRewind");
            try
            {
                if (_audioManager.CheckFirstSpeechMikeIsOutOfRange())
                {
                    return;
                }

                _audioManager.SpecialInstruction.Stop();

                // Pressing fast rewind again ends winding: playback resumes if the setting is on
                // and the state before winding was playing, otherwise it stops.
                if (State == AudioState.FastRewind)
                {
                    if (_audioManager.AudioSettingsFeatures.AutoResumePlaybackAfterPosChange && _audioManager.PreviousState == AudioState.Playing)
                    {
                        _audioManager.Play();
                    }
                    else
                    {
                        _audioManager.Stop();
                    }
                }
                else
                {
                    _audioManager.FastRewind();
                }
            }
            catch (COMException comEx)
            {
                var ex = _errorDisplayer.HandleDeviceOpenErrorDuringPlayback(comEx);
                if (ex != null)
                {
                    throw ex;
                }

                throw;
            }
        }

        /// <summary>
        /// Determines whether this instance [can execute fast rewind].
        /// </summary>
        /// <returns><c>true</c> if this instance [can execute fast rewind]; otherwise, <c>false</c>.</returns>
        private bool IsFastRewindEnabled()
        {
            Trace.LogEnter("AudioManagerVM", "IsFastRewindEnabled");
            return ObjectFactory.GetInstance<RecorderFunctionality>().IsFastRewindEnabled(new RecordCanExecuteArgs(FilePath, State));
        }

        /// <summary>
        /// Performs a fast-forward.
        /// </summary>
        private void FastForward()
        {
            Trace.LogEnter("AudioManagerVM", "FastForward");
            try
            {
                if (_audioManager.CheckFirstSpeechMikeIsOutOfRange())
                {
                    return;
                }

                _audioManager.SpecialInstruction.Stop();

                // Same toggle rule as fast rewind: a second press resumes playback or stops.
                if (State == AudioState.FastForward)
                {
                    if (_audioManager.AudioSettingsFeatures.AutoResumePlaybackAfterPosChange && _audioManager.PreviousState == AudioState.Playing)
                    {
                        _audioManager.Play();
                    }
                    else
                    {
                        _audioManager.Stop();
                    }
                }
                else
                {
                    _audioManager.FastForward();
                }
            }
            catch (COMException comEx)
            {
                var ex = _errorDisplayer.HandleDeviceOpenErrorDuringPlayback(comEx);
                if (ex != null)
                {
                    throw ex;
                }

                throw;
            }
        }

        /// <summary>
        /// Determines whether this instance [can execute fast forward].
        /// </summary>
        /// <returns><c>true</c> if this instance [can execute fast forward]; otherwise, <c>false</c>.</returns>
        private bool IsFastForwardEnabled()
        {
            Trace.LogEnter("AudioManagerVM", "IsFastForwardEnabled");
            return ObjectFactory.GetInstance<RecorderFunctionality>().IsFastForwardEnabled(new RecordCanExecuteArgs(FilePath, State));
        }

        /// <summary>
        /// Save the overwrited sound file.
        /// </summary>
        private void Save()
        {
            Trace.LogEnter("AudioManagerVM", "Save");
            _audioManager.Save();
        }

        /// <summary>
        /// Determines whether this instance [can execute save].
        /// </summary>
        /// <returns><c>true</c> if this instance [can execute save]; otherwise, <c>false</c>.</returns>
        private bool IsSaveEnabled()
        {
            Trace.LogEnter("AudioManagerVM", "IsSaveEnabled");
            return ObjectFactory.GetInstance<RecorderFunctionality>().IsSaveEnabled(new RecordCanExecuteArgs(State, IsDictationOpenedReadOnly));
        }

        /// <summary>
        /// Sets the position to 0.
        /// </summary>
        private void Home()
        {
            Trace.LogEnter("AudioManagerVM", "Home");
            _audioManager.Home();
        }

        /// <summary>
        /// Determines whether this instance [can execute home].
        /// </summary>
        /// <returns><c>true</c> if this instance [can execute home]; otherwise, <c>false</c>.</returns>
        public bool IsHomeEnabled()
        {
            Trace.LogEnter("AudioManagerVM", "IsHomeEnabled");
            return ObjectFactory.GetInstance<RecorderFunctionality>().IsHomeEnabled(new RecordCanExecuteArgs(FilePath, State));
        }

        /// <summary>
        /// Moves to the end position.
        /// </summary>
        private void End()
        {
            Trace.LogEnter("AudioManagerVM", "End");
            _audioManager.End();
        }

        /// <summary>
        /// Determines whether this instance [can execute end].
        /// </summary>
        /// <returns><c>true</c> if this instance [can execute end]; otherwise, <c>false</c>.</returns>
        private bool IsEndEnabled()
        {
            Trace.LogEnter("AudioManagerVM", "IsEndEnabled");
            return ObjectFactory.GetInstance<RecorderFunctionality>().IsEndEnabled(new RecordCanExecuteArgs(FilePath, State));
        }

        /// <summary>
        /// Clears the selection.
        /// </summary>
        private void Unmark()
        {
            Trace.LogEnter("AudioManagerVM", "Unmark");
            _audioManager.ClearSelection();
        }

        /// <summary>
        /// Determines whether this instance can execute unmarking of the selection.
        /// </summary>
        /// <returns><c>true</c> if this instance can execute this command; otherwise, <c>false</c>.</returns>
        private bool IsUnmarkEnabled()
        {
            Trace.LogEnter("AudioManagerVM", "IsUnmarkEnabled");
            return ObjectFactory.GetInstance<RecorderFunctionality>().IsUnmarkEnabled(new SelectionCanExecuteArgs(State, SelectionStart, SelectionEnd, IsDictationOpenedReadOnly, IsRecorder));
        }

        /// <summary>
        /// Updates the ApplicationName in the title.
        /// </summary>
        protected virtual void UpdateBaseTitle()
        {
            Trace.LogEnter("AudioManagerVM", "UpdateBaseTitle");
            var layoutAssistant = ObjectFactory.GetInstance<LayoutAssistant>();
            // Reads the private fields and the read-only flag of the audio manager directly.
            TitleBase = layoutAssistant.GetTitleString(IsRecorder, _titleBarTextStyle, _customTitleBarText, _audioManager.FileName, _audioManager.IsDictationOpenedReadOnly);
        }

        /// <summary>
        /// Updates the title additional info.
        /// </summary>
        protected virtual void UpdateTitleAdditionalInfo()
        {
            Trace.LogEnter("AudioManagerVM", "UpdateTitleAdditionalInfo");
            var layoutAssistant = ObjectFactory.GetInstance<LayoutAssistant>();
            // Called on every length and position change, so the extra title text follows the
            // playback time.
            TitleAdditionalInfo = layoutAssistant.GetAdditionalTitleString(_titleBarAdditionalInfoType, SoundPosition, SoundLength);
        }
        /// <summary>
        /// Deletes the currently selected part of the dictation.
        /// </summary>
        private void DeleteSelection()
        {
            Trace.LogEnter("AudioManagerVM", "DeleteSelection");
            _audioManager.DeleteSelection();
        }

        /// <summary>
        /// Determines whether deleting of the selection is enabled.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if it's enabled, otherwise <c>false</c>.
        /// </returns>
        private bool IsDeleteSelectionEnabled()
        {
            Trace.LogEnter("AudioManagerVM", "IsDeleteSelectionEnabled");
            return ObjectFactory.GetInstance<RecorderFunctionality>().IsDeleteSelectionEnabled(new SelectionCanExecuteArgs(State, SelectionStart, SelectionEnd, IsDictationOpenedReadOnly, IsRecorder));
        }

        /// <summary>
        /// Enables the user to record a special instruction.
        /// </summary>
        private void RecordSpecialInstruction()
        {
            Trace.LogEnter("AudioManagerVM", "RecordSpecialInstruction");
            if (_audioManager.CheckFirstSpeechMikeIsOutOfRange())
            {
                return;
            }

            // The dictation is stopped before the special instruction starts.
            _audioManager.Stop();

            // Outside the mute states this starts recording a special instruction; in a mute state
            // it ends it. Device control is turned off during the special instruction and turned
            // back on when it ends or when starting fails, so the device is not left inactive
            // after an exception.
            if (State != AudioState.MuteRecordingStandby && State != AudioState.MuteRecording)
            {
                _audioManager.DeactivateDeviceControl();
                try
                {
                    _audioManager.SpecialInstruction.Record();
                }
                catch
                {
                    _audioManager.ActivateDeviceControl();
                    throw;
                }
            }
            else
            {
                _audioManager.ActivateDeviceControl();
                _audioManager.SpecialInstruction.Stop();
            }
        }

        /// <summary>
        /// Determines whether [is record special instruction enabled].
        /// </summary>
        /// <returns><c>true</c> if [is record special instruction enabled]; otherwise, <c>false</c>.</returns>
        private bool IsRecordSpecialInstructionEnabled()
        {
            Trace.LogEnter("AudioManagerVM", "IsRecordSpecialInstructionEnabled");
            // Recording requires only a file name, so the file existence flag is passed as false.
            return ObjectFactory.GetInstance<RecorderFunctionality>().IsRecordSpecialInstructionEnabled(new SpecialInstructionCanExecuteArgs(State, IsSpecialInstructionFileNameSet, false));
        }

        /// <summary>
        /// Enables the user to play a special instruction.
        /// </summary>
        private void PlaySpecialInstruction()
        {
            Trace.LogEnter("AudioManagerVM", "PlaySpecialInstruction");

            if (_audioManager.CheckFirstSpeechMikeIsOutOfRange())
            {
                return;
            }

            _audioManager.Stop();

            // Toggles like RecordSpecialInstruction: MutePlaying is the state of a playing special
            // instruction, and pressing again stops it and turns device control back on.
            if (State != AudioState.MutePlaying)
            {
                _audioManager.DeactivateDeviceControl();
                try
                {
                    _audioManager.SpecialInstruction.Play();
                }
                catch
                {
                    _audioManager.ActivateDeviceControl();
                    throw;
                }
            }
            else
            {
                _audioManager.ActivateDeviceControl();
                _audioManager.SpecialInstruction.Stop();
            }
        }

        /// <summary>
        /// Determines whether [is play special instruction enabled].
        /// </summary>
        /// <returns><c>true</c> if [is play special instruction enabled]; otherwise, <c>false</c>.</returns>
        private bool IsPlaySpecialInstructionEnabled()
        {
            Trace.LogEnter("AudioManagerVM", "IsPlaySpecialInstructionEnabled");
            // Playing requires an existing file; the name flag is passed as true because the
            // file's existence already implies a name.
            return ObjectFactory.GetInstance<RecorderFunctionality>().IsPlaySpecialInstructionEnabled(new SpecialInstructionCanExecuteArgs(State, true, DoesSpecialInstructionFileExist));
        }

        /// <summary>
        /// Enables the user to delete a special instruction.
        /// </summary>
        private void DeleteSpecialInstruction()
        {
            Trace.LogEnter("AudioManagerVM", "DeleteSpecialInstruction");
            // The dictation is stopped before the special instruction file is deleted.
            _audioManager.Stop();
            _audioManager.SpecialInstruction.Delete();
        }

        /// <summary>
        /// Determines whether [is delete special instruction enabled].
        /// </summary>
        /// <returns><c>true</c> if [is delete special instruction enabled]; otherwise, <c>false</c>.</returns>
        private bool IsDeleteSpecialInstructionEnabled()
        {
            Trace.LogEnter("AudioManagerVM", "IsDeleteSpecialInstructionEnabled");
            return ObjectFactory.GetInstance<RecorderFunctionality>().IsDeleteSpecialInstructionEnabled(new SpecialInstructionCanExecuteArgs(State, true, DoesSpecialInstructionFileExist));
        }

        /// <summary>
        /// Undoes the deletion of the currently selected part of the dictation.
        /// </summary>
        private void UndoDeleteSelection()
        {
            Trace.LogEnter("AudioManagerVM", "UndoDeleteSelection");
            _audioManager.UndoDeleteSelection();
        }

        /// <summary>
        /// Determines whether undo deleting of the selection is enabled
        /// returns a boolean value to enable or disable the control.
        /// </summary>
        private bool IsUndoDeleteSelectionEnabled()
        {
            Trace.LogEnter("AudioManagerVM", "IsUndoDeleteSelectionEnabled");
            return ObjectFactory.GetInstance<RecorderFunctionality>().IsUndoDeleteSelectionEnabled(new SelectionCanExecuteArgs(State, DeleteHappened));
        }

        internal void SetDefaultControlDeviceHandling(AudioControlDeviceEvent audioControlDeviceEvent, AudioControlDeviceType audioControlDeviceType, bool isEnabled)
        {
            Trace.LogEnter("AudioManagerVM", "SetDefaultControlDeviceHandling", "{0}", isEnabled);

            _audioManager.SetDefaultControlDeviceHandling(audioControlDeviceEvent, audioControlDeviceType, isEnabled);
        }

        internal bool GetEnableCMDForSpokenInstructionSetting()
        {
            Trace.LogEnter("AudioManagerVM", "GetEnableCMDForSpokenInstructionSetting");

            return _audioManager.AudioSettingsFeatures.EnableCMDForSpokenInstruction;
        }

        /// <summary>
        /// Sets the volume.
        /// </summary>
        /// <param name="changeType">Type of the change.</param>
        private void SetVolume(SettingChangeType changeType)
        {
            Trace.LogEnter("AudioManagerVM", "SetVolume");
            var volume = Volume;

            // Volume moves in steps of 5 and is clamped to 0 to 100. Example: 97 plus one step
            // gives 100, 3 minus one step gives 0. Any other change type writes the value back
            // unchanged, which does not notify.
            if (changeType == SettingChangeType.Increase)
            {
                volume = volume + 5;
                if (volume > 100)
                {
                    volume = 100;
                }
            }
            else if (changeType == SettingChangeType.Decrease)
            {
                volume = volume - 5;
                if (volume < 0)
                {
                    volume = 0;
                }
            }

            Volume = volume;
        }

        /// <summary>
        /// Sets the speed.
        /// </summary>
        /// <param name="changeType">Type of the change.</param>
        private void SetSpeed(SettingChangeType changeType)
        {
            Trace.LogEnter("AudioManagerVM", "SetSpeed");
            var speed = Speed;

            // Same step of 5 and range 0 to 100 as volume.
            if (changeType == SettingChangeType.Increase)
            {
                speed = speed + 5;
                if (speed > 100)
                {
                    speed = 100;
                }
            }
            else if (changeType == SettingChangeType.Decrease)
            {
                speed = speed - 5;
                if (speed < 0)
                {
                    speed = 0;
                }
            }

            Speed = speed;
        }

        /// <summary>
        /// Sets the tone.
        /// </summary>
        /// <param name="changeType">Type of the change.</param>
        private void SetTone(SettingChangeType changeType)
        {
            Trace.LogEnter("AudioManagerVM", "SetTone");
            var tone = Tone;

            // Same step of 5 and range 0 to 100 as volume.
            if (changeType == SettingChangeType.Increase)
            {
                tone = tone + 5;
                if (tone > 100)
                {
                    tone = 100;
                }
            }
            else if (changeType == SettingChangeType.Decrease)
            {
                tone = tone - 5;
                if (tone < 0)
                {
                    tone = 0;
                }
            }

            Tone = tone;
        }

        /// <summary>
        /// Sets the recording volume.
        /// </summary>
        /// <param name="changeType">Type of the change.</param>
        private void SetRecordingVolume(SettingChangeType changeType)
        {
            Trace.LogEnter("AudioManagerVM", "SetRecordingVolume");
            var recordingVolume = RecordingVolume;

            // Same step of 5 and range 0 to 100 as playback volume.
            if (changeType == SettingChangeType.Increase)
            {
                recordingVolume = recordingVolume + 5;
                if (recordingVolume > 100)
                {
                    recordingVolume = 100;
                }
            }
            else if (changeType == SettingChangeType.Decrease)
            {
                recordingVolume = recordingVolume - 5;
                if (recordingVolume < 0)
                {
                    recordingVolume = 0;
                }
            }

            RecordingVolume = recordingVolume;
        }

        /// <summary>
        /// Sets the channel mode.
        /// </summary>
        /// <param name="channelMode">The channel mode.</param>
        private void SetChannelMode(AudioChannelMode channelMode)
        {
            Trace.LogEnter("AudioManagerVM", "SetChannelMode");
            this.ChannelMode = channelMode;
        }

        /// <summary>
        /// Converts the spoken instruction positions.
        /// </summary>
        /// <param name="positions">The positions.</param>
        /// <returns></returns>
        private SpokenInstruction[] ConvertSpokenInstructionPositions(int[,] positions)
        {
            Trace.LogEnter("AudioManagerVM", "ConvertSpokenInstructionPositions");
            // Null becomes an empty array, so callers never see a null SpokenInstructions.
            if (positions == null)
            {
                return new SpokenInstruction[0];
            }

            var result = new List<SpokenInstruction>();

            // The positions array has one column per instruction: row 0 is the start and row 1 the
            // end. Example: columns (1000, 1000) and (2000, 3500) become an index marker at 1000
            // and a spoken instruction from 2000 to 3500.
            for (int i = 0; i < positions.GetLength(1); i++)
            {
                result.Add(new SpokenInstruction(positions[0, i], positions[1, i]));
            }

            return result.ToArray();
        }

        /// <summary>
        /// Records a spoken instruction.
        /// </summary>
        private void RecordSpokenInstruction()
        {
            Trace.LogEnter("AudioManagerVM", "RecordSpokenInstruction");

            if (_audioManager.CheckFirstSpeechMikeIsOutOfRange())
            {
                return;
            }

            // Pressing again ends a spoken instruction, also when recording was interrupted into
            // insert mode from spoken instruction recording. Recording goes back to normal
            // recording if that is where it came from, otherwise it stops.
            if (_audioManager.State == AudioState.SpokenInstructionRecording || (_audioManager.State == AudioState.Insert && _audioManager.PreviousState == AudioState.SpokenInstructionRecording))
            {
                // PreviousState is read from the audio manager at the moment of the press.
                if (_audioManager.PreviousState == AudioState.Recording)
                {
                    _audioManager.Record();
                }
                else
                {
                    _audioManager.Stop();
                }
            }
            else
            {
                _audioManager.RecordSpokenInstruction();
            }
        }

        /// <summary>
        /// Determines whether [is record spoken instruction enabled].
        /// </summary>
        /// <returns></returns>
        private bool IsRecordSpokenInstructionEnabled()
        {
            Trace.LogEnter("AudioManagerVM", "IsRecordSpokenInstructionEnabled");
            return ObjectFactory.GetInstance<RecorderFunctionality>().IsRecordSpokenInstructionEnabled(new RecordSpokenCanExecuteArgs(FilePath, State, IsDictationOpenedReadOnly, IsSpokenInstructionEnabled));
        }

        /// <summary>
        /// Goes to next spoken instruction.
        /// </summary>
        private void GoToNextSpokenInstruction()
        {
            Trace.LogEnter("AudioManagerVM", "GoToNextSpokenInstruction");
            _audioManager.Stop();
            // Takes the first instruction that starts after the position and within the length, so
            // the array must be in ascending start order. An instruction exactly at the position
            // is skipped, so repeated presses move forward.
            foreach (var instruction in SpokenInstructions)
            {
                if (instruction.Start > SoundPosition && instruction.Start <= SoundLength)
                {
                    // Goes through the SoundPosition setter, so the audio manager is moved and the
                    // title and text update.
                    SoundPosition = instruction.Start;
                    break;
                }
            }
        }

        /// <summary>
        /// Determines whether [is go to next spoken instruction enabled].
        /// </summary>
        /// <returns></returns>
        private bool IsGoToNextSpokenInstructionEnabled()
        {
            Trace.LogEnter("AudioManagerVM", "IsGoToNextSpokenInstructionEnabled");
            return ObjectFactory.GetInstance<RecorderFunctionality>().IsGoToNextSpokenInstructionEnabled(new SpokenInstructionCanExecuteArgs(FilePath, State, HasSpokenInstruction));
        }

        /// <summary>
        /// Records the index marker.
        /// </summary>
        private void RecordIndexMarker()
        {
            Trace.LogEnter("AudioManagerVM", "RecordIndexMarker");
            _audioManager.RecordIndexMarker();
        }

        /// <summary>
        /// Determines whether [is record index marker enabled].
        /// </summary>
        /// <returns></returns>
        private bool IsRecordIndexMarkerEnabled()
        {
            Trace.LogEnter("AudioManagerVM", "IsRecordIndexMarkerEnabled");
            return ObjectFactory.GetInstance<RecorderFunctionality>().IsRecordIndexMarkerEnabled(new RecordSpokenCanExecuteArgs(FilePath, State, IsDictationOpenedReadOnly, IsSpokenInstructionEnabled));
        }

        /// <summary>
        /// Goes to previous spoken instruction.
        /// </summary>
        private void GoToPreviousSpokenInstruction()
        {
            Trace.LogEnter("AudioManagerVM", "GoToPreviousSpokenInstruction");
            _audioManager.Stop();
            // Walks backwards and takes the last start before the current position; a start equal
            // to the position is skipped, so repeated presses keep moving back. Reverse here is
            // the LINQ extension method on the array.
            foreach (var instruction in SpokenInstructions.Reverse())
            {
                if (SoundPosition > instruction.Start)
                {
                    SoundPosition = instruction.Start;
                    break;
                }
            }
        }

        /// <summary>
        /// Determines whether [is go to previous spoken instruction enabled].
        /// </summary>
        /// <returns></returns>
        private bool IsGoToPreviousSpokenInstructionEnabled()
        {
            Trace.LogEnter("AudioManagerVM", "IsGoToPreviousSpokenInstructionEnabled");
            return ObjectFactory.GetInstance<RecorderFunctionality>().IsGoToPreviousSpokenInstructionEnabled(new SpokenInstructionCanExecuteArgs(FilePath, State, HasSpokenInstruction));
        }

        /// <summary>
        /// Sets the audio settings.
        /// </summary>
        /// <param name="windowInteropHelper">The window interop helper.</param>
        private void SetAudioSettings(WindowInteropHelper windowInteropHelper)
        {
            Trace.LogEnter("AudioManagerVM", "SetAudioSettings");
            _audioManager.AudioSettingsFeatures.ShowPreferencesDialog(
                 windowInteropHelper.Handle.ToInt32(), IsRecorder);
            // Audio controls are reinitialized after the dialog closes so changed preferences take
            // effect.
            _audioManager.InitAudioControls();
        }

        /// <summary>
        /// Finishes this instance.
        /// </summary>
        private void Finish()
        {
            Trace.LogEnter("AudioManagerVM", "Finish");
            // Listeners run before the audio manager finishes the dictation.
            OnCommandExecuting(UIControlEvent.Finish);
            _audioManager.Finish();
        }

        /// <summary>
        /// Defines whether the finish button is enabled.
        /// </summary>
        /// <returns></returns>
        private bool IsFinishEnabled()
        {
            Trace.LogEnter("AudioManagerVM", "IsFinishEnabled");
            return
              ObjectFactory.GetInstance<RecorderFunctionality>().IsFinishEnabled(
                new FinishCanExecuteArgs
                {
                    SoundPosition = SoundPosition,
                    SoundLength = SoundLength,
                    ShouldCheckSoundPosition = ShouldCheckSoundPosition
                });
        }

        /// <summary>
        /// Suspends the dictation (moves the dictation back to inbox).
        /// </summary>
        private void Suspend()
        {
            Trace.LogEnter("AudioManagerVM", "Suspend");
            OnCommandExecuting(UIControlEvent.Suspend);
            _audioManager.Suspend();
        }

        /// <summary>
        /// Determines whether suspending of the currently loaded dictation is enabled.
        /// </summary>
        private bool IsSuspendEnabled()
        {
            Trace.LogEnter("AudioManagerVM", "IsSuspendEnabled");
            return ObjectFactory.GetInstance<RecorderFunctionality>().IsSuspendEnabled(_audioManager.IsSequencedRecording);
        }

        /// <summary>
        /// Defines whether exit is enabled.
        /// </summary>
        private bool IsExitEnabled()
        {
            Trace.LogEnter("AudioManagerVM", "IsExitEnabled");
            return ObjectFactory.GetInstance<RecorderFunctionality>().IsExitEnabled(_audioManager.IsCancelVisible);
        }

        /// <summary>
        /// Defines whether close is enabled.
        /// </summary>
        private bool IsCloseEnabled()
        {
            Trace.LogEnter("AudioManagerVM", "IsCloseEnabled");
            return ObjectFactory.GetInstance<RecorderFunctionality>().IsCloseEnabled(_audioManager.IsCancelVisible);
        }

        public void ActivateDeviceControl()
        {
            Trace.LogEnter("AudioManagerVM", "ActivateDeviceControl");
            _audioManager.ActivateDeviceControl();
        }

        /// <summary>
        /// Selects the spoken instruction.
        /// </summary>
        /// <param name="spokenInstruction">The spoken instruction.</param>
        private void SelectSpokenInstruction(SpokenInstruction spokenInstruction)
        {
            Trace.LogEnter("AudioManagerVM", "SelectSpokenInstruction");
            // Selecting an instruction sets both ends through the setters, which set
            // UseRealSelectionWidth to true. It is set to false only afterwards, so this order
            // must be kept.
            SelectionStart = spokenInstruction.Start;
            SelectionEnd = spokenInstruction.End;
            UseRealSelectionWidth = false;
        }
        #endregion

        /// <summary>
        /// Gets or sets a value indicating whether [use real selection width].
        /// </summary>
        /// <value><c>true</c> if [use real selection width]; otherwise, <c>false</c>.</value>
        [NotNotifyProperty]
        public virtual bool UseRealSelectionWidth
        {
            get
            {
                return _UseRealSelectionWidth;
            }

            set
            {
                if (_UseRealSelectionWidth != value)
                {
                    _UseRealSelectionWidth = value;
                    RaisePropertyChanged(_UseRealSelectionWidthChangedArgs);
                }
            }
        }

        #region CustomCommandHandling

        /// <summary>
        /// Invokes CommandExecuting event with the value of Custom1
        /// </summary>
        private void Custom1Executed()
        {
            Trace.LogEnter("AudioManagerVM", "Custom1Executed");
            OnCommandExecuting(UIControlEvent.Custom1);
        }

        /// <summary>
        /// Invokes CommandExecuting event with the value of Custom2
        /// </summary>
        private void Custom2Executed()
        {
            Trace.LogEnter("AudioManagerVM", "Custom2Executed");
            OnCommandExecuting(UIControlEvent.Custom2);
        }

        /// <summary>
        /// Invokes CommandExecuting event with the value of Custom3
        /// </summary>
        private void Custom3Executed()
        {
            Trace.LogEnter("AudioManagerVM", "Custom3Executed");
            OnCommandExecuting(UIControlEvent.Custom3);
        }

        /// <summary>
        /// Invokes CommandExecuting event with the value of Custom4
        /// </summary>
        private void Custom4Executed()
        {
            Trace.LogEnter("AudioManagerVM", "Custom4Executed");
            OnCommandExecuting(UIControlEvent.Custom4);
        }

        /// <summary>
        /// Determines CommandExecuting event of Custom1, Custom2, Custom3 and Custom4 can execute
        /// </summary>
        /// <returns>Whether CommandExecuting event of Custom can execute</returns>
        private bool IsCustomEnabled()
        {
            Trace.LogEnter("AudioManagerVM", "IsCustomEnabled");
            return ObjectFactory.GetInstance<RecorderFunctionality>().IsCustomEnabled(new AudioStateCanExecuteArgs(State));
        }
        #endregion

        #region CollectOnlineTime
        private void CalculateOnlineTime(AudioState newState)
        {
            Trace.LogEnter("AudioManagerVM", "CalculateOnlineTime", "{0}", newState);

            // Opening a file after Closed starts a new total; Invalid does not reset it.
            if (State == AudioState.Closed && newState != AudioState.Invalid && newState != AudioState.Closed)
            {
                TotalOnlineTimeMiliSeconds = 0;
            }

            switch (newState)
            {
                // Active states end the previous span and start a new one, so moving between two
                // active states, such as playing and winding, still counts with no gap.
                case AudioState.Playing:
                case AudioState.FastForward:
                case AudioState.FastRewind:
                case AudioState.Recording:
                case AudioState.SpokenInstructionRecording:
                case AudioState.MuteRecording:
                case AudioState.MutePlaying:
                    CollectOnlineTime();
                    _onlineTimeStart = DateTime.Now;
                    break;

                // Pause and standby states end the running span without starting another.
                case AudioState.Stop:
                case AudioState.Insert:
                case AudioState.RecordingStandby:
                case AudioState.MutePlayRecordingStandby:
                case AudioState.MuteRecordingStandby:
                    CollectOnlineTime();
                    break;

                // Closed and Invalid drop the running span without adding it, so time since the
                // last active state change up to a close is not counted. Any other state does the
                // same.
                case AudioState.Invalid:
                case AudioState.Closed:
                    _onlineTimeStart = null;
                    break;
                default:
                    _onlineTimeStart = null;
                    break;
            }
        }

        private void CollectOnlineTime()
        {
            Trace.LogEnter("AudioManagerVM", "CollectOnlineTime");

            if (_onlineTimeStart != null)
            {
                // DateTime.Now is local time, so a clock change during a span changes the measured
                // time and can even make it negative.
                TotalOnlineTimeMiliSeconds += (long)(DateTime.Now - _onlineTimeStart.Value).TotalMilliseconds;
            }

            _onlineTimeStart = null;
        }
        #endregion

        /// <summary>
        /// Occur before a command execute
        /// </summary>
        public virtual event Action<UIControlEvent> CommandExecuting;

        /// <summary>
        /// Raises the <see cref="E:CommandExecuting"/> event.
        /// </summary>
        /// <param name="uiControlEvent">The ui control event.</param>
        public void OnCommandExecuting(UIControlEvent uiControlEvent)
        {
            Trace.LogEnter("AudioManagerVM", "OnCommandExecuting");

            // Copy the delegate into a local before the null check if handlers may be removed from
            // another thread.
            if (this.CommandExecuting != null)
            {
                this.CommandExecuting(uiControlEvent);
            }
        }
    }
}
