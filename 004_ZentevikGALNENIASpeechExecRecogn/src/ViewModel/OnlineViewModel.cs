using System;
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Helpers;
using Zentevik.GALNENIA.SpeechExec.Recognition.Models;
using Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums;
using global::SpeechExec.Recognition.Settings.UI.Enums;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.ViewModel
{
    /// <summary>
    /// The view model of the live dictation editor: the online state machine driven by toolbar and
    /// SpeechMike actions (through <see cref="OnlineViewModelStateHelper"/>), the SpeechMike light,
    /// editor functions and spoken commands for the engine.
    /// </summary>
    public class OnlineViewModel
    {
        private bool _isSMAOutOfRangeHandled = true;
        private readonly OnlineViewModelStateHelper _stateHelper = new OnlineViewModelStateHelper();

        /// <summary>Raised after the state changed (old state, new state).</summary>
        public event Action<RecognitionState, RecognitionState> StateChanged;

        /// <summary>Raised before a state change with the editor actions it needs.</summary>
        public event Action<ActionsBeforeViewModelStateChange> ActionsBeforeStateChange;

        /// <summary>Raised when a state change needs the engine to stop first.</summary>
        public event Action StopNeeded;

        /// <summary>Raised to carry out an editor function in the editor.</summary>
        public event Action<RTFToolbarItems, bool> FunctionalityExecuted;

        /// <summary>Raised to switch the SpeechMike light on or off.</summary>
        public event Action<bool> SpeechMikeLedOnOff;

        /// <summary>The recognition state.</summary>
        public RecognitionState CurrentState { get; set; }

        /// <summary>The state being entered.</summary>
        public RecognitionState NextState { get; set; }

        /// <summary>Whether the document is read-only.</summary>
        public bool IsReadOnly { get; set; }

        /// <summary>Whether the last out-of-range notice was acknowledged.</summary>
        public bool IsSMAOutOfRangeHandled
        {
            get { return _isSMAOutOfRangeHandled; }
        }

        /// <summary>The SpeechMike went out of range.</summary>
        public void OnSMAOutOfRange()
        {
            _isSMAOutOfRangeHandled = false;
        }

        /// <summary>The out-of-range notice was acknowledged.</summary>
        public void OnSMAOutOfRangeHandled()
        {
            _isSMAOutOfRangeHandled = true;
        }

        /// <summary>The state the engine reports.</summary>
        public RecognitionState DragonState
        {
            get { return OnlineRecognizerModel.I.RecognitionState; }
        }

        /// <summary>Carries out a SpeechMike function.</summary>
        public void ProcessSpeechMikeAction(RecorderToolbarItems item, bool isRecordStandbyEnabled)
        {
            Trace.LogEnter("OnlineViewModel", "ProcessSpeechMikeAction", "{0}", item);
            RecorderToolbarItems command = ToCommand(item);
            if (command != RecorderToolbarItems.None)
            {
                RequestState(_stateHelper.GetNextState(command, this, DragonState, true, isRecordStandbyEnabled));
            }
        }

        /// <summary>Carries out a recorder command of the toolbar.</summary>
        public void ProcessToolbarAction(RecorderToolbarItems command)
        {
            Trace.LogEnter("OnlineViewModel", "ProcessToolbarAction", "{0}", command);
            RequestState(_stateHelper.GetNextState(command, this, DragonState, false, false));
        }

        /// <summary>Carries out an editor function.</summary>
        public void ExecuteFunctionality(RTFToolbarItems item, bool value)
        {
            Trace.LogEnter("OnlineViewModel", "ExecuteFunctionality", "{0}", item);
            Action<RTFToolbarItems, bool> handler = FunctionalityExecuted;
            if (handler != null)
            {
                handler(item, value);
            }
        }

        /// <summary>Sends a spoken command to the engine.</summary>
        public void Mimic(string command)
        {
            Trace.LogEnter("OnlineViewModel", "Mimic", "{0}", command);
            SingletonManager.DragonWrapper.Mimic(command);
        }

        /// <summary>Stops the dictation.</summary>
        public void StopAsync()
        {
            Trace.LogEnter("OnlineViewModel", "StopAsync");
            NextState = RecognitionState.Stopped;
            SetCurrentState(RecognitionState.Stopped);
        }

        /// <summary>
        /// Enters <paramref name="newState"/> (NoState: nothing changes): the editor actions and the
        /// engine stop it needs are announced first; the engine takes the state over.
        /// </summary>
        public void RequestState(RecognitionState newState)
        {
            Trace.LogEnter("OnlineViewModel", "RequestState", "{0}", newState);
            if (newState == RecognitionState.NoState)
            {
                return;
            }
            ActionsBeforeViewModelStateChange actions = _stateHelper.GetActionsBeforeViewModelStateChange(CurrentState, newState);
            Action<ActionsBeforeViewModelStateChange> actionsHandler = ActionsBeforeStateChange;
            if (actions != ActionsBeforeViewModelStateChange.None && actionsHandler != null)
            {
                actionsHandler(actions);
            }
            if (_stateHelper.IsStopNeeded(CurrentState, newState, DragonState))
            {
                Action stopHandler = StopNeeded;
                if (stopHandler != null)
                {
                    stopHandler();
                }
            }
            NextState = newState;
            if (!_stateHelper.IsOnlyUIStateChange(CurrentState, newState))
            {
                OnlineRecognizerModel.I.SetRecognitionState(newState);
            }
            SetCurrentState(newState);
        }

        /// <summary>The engine reports a new state.</summary>
        public void OnDragonStateChanged(RecognitionState dragonState)
        {
            Trace.LogEnter("OnlineViewModel", "OnDragonStateChanged", "{0}", dragonState);
            OnlineRecognizerModel.I.SetRecognitionState(dragonState);
            RecognitionState newState = _stateHelper.GetNextStateForDragonEvent(dragonState);
            if (newState != RecognitionState.NoState)
            {
                SetCurrentState(newState);
            }
        }

        /// <summary>The recorder command a SpeechMike function stands for (None: no state change).</summary>
        private static RecorderToolbarItems ToCommand(RecorderToolbarItems item)
        {
            switch (item)
            {
                case RecorderToolbarItems.TbItemRecordingToggle:
                    return RecorderToolbarItems.CMD_TOGGLE_RECORDING;
                case RecorderToolbarItems.TbItemRecordStandby:
                    return RecorderToolbarItems.CMD_TOGGLE_DICTATION;
                case RecorderToolbarItems.TbItemStopRecording:
                    return RecorderToolbarItems.CMD_SM_DEVICE_STOP;
                case RecorderToolbarItems.TbItemStartRecording:
                    return RecorderToolbarItems.CMD_SM_BUTTON_1;
                case RecorderToolbarItems.TbItemStartEditing:
                    return RecorderToolbarItems.CMD_SM_BUTTON_2;
                case RecorderToolbarItems.TbItemAutoIncorDCphWhilstRecording:
                case RecorderToolbarItems.TbItemAutoIncorrCphOsSpchBack:
                    return RecorderToolbarItems.CMD_CORRECT_NONEXTORIA;
                case RecorderToolbarItems.TbItemPlayAudio:
                    return RecorderToolbarItems.CMD_START_PLAYBACK;
            }
            if (item >= RecorderToolbarItems.CMD_START_PLAYBACK && item < RecorderToolbarItems.TbItemNone)
            {
                return item;
            }
            return RecorderToolbarItems.None;
        }

        private void SetCurrentState(RecognitionState newState)
        {
            RecognitionState oldState = CurrentState;
            CurrentState = newState;
            OnSpeechMikeLedOnOff(newState == RecognitionState.Recording || newState == RecognitionState.RecordingStarted);
            Action<RecognitionState, RecognitionState> handler = StateChanged;
            if (handler != null && oldState != newState)
            {
                handler(oldState, newState);
            }
        }

        /// <summary>Switches the SpeechMike light.</summary>
        protected void OnSpeechMikeLedOnOff(bool on)
        {
            Action<bool> handler = SpeechMikeLedOnOff;
            if (handler != null)
            {
                handler(on);
            }
        }
    }
}
