/*
 * Routes SpeechMike device events into the recognition view model. A single lazily created
 * instance is set up by Initialize, which subscribes to the dictation's device event and the view
 * model's LED event and builds two lookup tables from user hotkeys and Dragon command bindings;
 * Deinitialize removes those subscriptions. Each device event enters HandleSpeechMikeEvents, which
 * first turns it into a recorder action through GetFunctionality and then, for the button and
 * foot-switch events in its switch, looks it up in the tables through
 * HandleSpeechMikeFunctionEvents. Pressing a start-recording or start-editing hotkey arms a
 * one-shot timer whose tick sends the start action, unless another device event arrives first and
 * stops the timer. Push-to-talk, record-standby and auto-stop flags are set from outside through
 * write-only properties and are read on each event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Toolbar;
using SpeechExec.Recognition.Settings.UI.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.ViewModel;
using Zentevik.GALNENIA.SpeechExec.UICommon.Enums;
using System.Diagnostics;
using Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings.DSUserData;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Recognition.Helpers
{
    public sealed class RecognitionSpeechMikeHelper
    {
        /// <summary>
        /// Delay in milliseconds before a held start hotkey sends its start action; it is only
        /// copied into the timer in Initialize, so a change applies from the next Initialize.
        /// </summary>
        public static int DEVICE_EVENT_TIMER_INTERVAL = 200;

        #region private variables

        /// <summary>
        /// A WinForms timer, so Tick runs on the UI thread; it is used as a one-shot because the
        /// tick handler stops it first.
        /// </summary>
        private Timer _deviceEventTimer = new Timer();
        private OnlineViewModel _onlineViewModel;
        private static RecognitionSpeechMikeHelper _i = null;
        /// <summary>
        /// Set by a Stop press and cleared by a Stop release in GetFunctionality; while set,
        /// PlayStop presses map to no action.
        /// </summary>
        private bool _isIgnore;
        private bool _isPushToTalk;
        private bool _isRecordStandbyEnabled;
        /// <summary>
        /// Filled only in Initialize, keyed by the binding key that a device button maps to; a
        /// hotkey found here takes precedence over a Dragon command bound to the same key.
        /// </summary>
        private Dictionary<GALNENIA.SpeechExec.UICommon.Enums.DragonCommandBindingKeys, HotkeyItem> _smFunctionHotkeys;
        private Dictionary<GALNENIA.SpeechExec.UICommon.Enums.DragonCommandBindingKeys, string> _dragonCommandBindings;
        /// <summary>
        /// The start action that the next timer tick will send, recorded when the timer is armed.
        /// </summary>
        private RecorderToolbarItems _functionalityTimerEvent;
        private Zentevik.GALNENIA.SpeechExec.SpeechExecDictation _dictation;

        #endregion

        #region Constructor
        private RecognitionSpeechMikeHelper()
        {
            Trace.LogEnter(GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name);
        }
        #endregion

        public void Initialize(OnlineViewModel model)
        {
            // Passes no dictation, so _dictation stays null and the early-return guard never stops
            // a later call from rebuilding the tables.
            Initialize(model, null, null, null);
        }

        public void Initialize(OnlineViewModel model, HotkeyItem[] userHotkeys, DragonCommandBindingDataTable dragonCommandBindings, Zentevik.GALNENIA.SpeechExec.SpeechExecDictation dictation)
        {
            Trace.LogEnter(GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name);

            // Once a dictation is attached, further calls change nothing until Deinitialize sets
            // _dictation back to null.
            if (_dictation != null)
            {
                return;
            }

            this._dictation = dictation;

            if (_onlineViewModel != model)
                _onlineViewModel = model;

            try
            {
                // Removing a delegate that is not subscribed does nothing, so removing first keeps
                // a repeated Initialize from subscribing the LED handler twice.
                _onlineViewModel.SpeechMikeLedOnOff -= new Action<bool>(OnlineViewModel_SpeechMikeLedOnOff);
            }
            catch
            {
            }
            _onlineViewModel.SpeechMikeLedOnOff += new Action<bool>(OnlineViewModel_SpeechMikeLedOnOff);

            _smFunctionHotkeys = new Dictionary<GALNENIA.SpeechExec.UICommon.Enums.DragonCommandBindingKeys, HotkeyItem>();
            if (userHotkeys != null)
            {
                foreach (HotkeyItem hotkeyItem in userHotkeys)
                {
                    // A hotkey is kept only if it is a SpeechMike item on the Recognizer tab with
                    // a nonzero SpeechMikeCode and a button that maps to a binding key. Two kept
                    // hotkeys with the same key make Add throw, which leaves the rest of
                    // Initialize undone.
                    if ((hotkeyItem != null) && (hotkeyItem.IsSpeechMikeItem) && (hotkeyItem.HotkeyTab.HasFlag(Enums.HotkeyTab.Recognizer)) &&
                        (hotkeyItem.SpeechMikeCode != 0) && hotkeyItem.DeviceButtonCode.ToDragonCommandBindingKeys().HasValue)
                    {
                        _smFunctionHotkeys.Add(hotkeyItem.DeviceButtonCode.ToDragonCommandBindingKeys().Value, hotkeyItem);
                    }
                }
            }

            _dragonCommandBindings = new Dictionary<GALNENIA.SpeechExec.UICommon.Enums.DragonCommandBindingKeys, string>();
            if (dragonCommandBindings != null)
            {
                foreach (DragonCommandBindingRow dragonCommandBindingRow in dragonCommandBindings)
                {
                    // Rows with an empty command are skipped, so their key is absent and finds no
                    // Dragon command; keys must still be unique, as Add throws on a repeat.
                    if (!string.IsNullOrEmpty(dragonCommandBindingRow.DragonCommand))
                    {
                        _dragonCommandBindings.Add(dragonCommandBindingRow.DragonCommandBindingKey, dragonCommandBindingRow.DragonCommand);
                    }
                }
            }

            if (_dictation != null)
            {
                // Without this subscription no device events reach HandleSpeechMikeEvents, so it
                // happens only when a dictation is supplied.
                _dictation.DeviceControlEvent += new Zentevik.GALNENIA.SpeechExec.DeviceControlDelegate(HandleSpeechMikeEvents);
            }

            _isIgnore = false;
            _deviceEventTimer.Interval = DEVICE_EVENT_TIMER_INTERVAL;
            // The same remove-then-add pattern keeps the tick handler single when Initialize runs
            // again.
            _deviceEventTimer.Tick -= new EventHandler(DeviceEventTimer_Tick);
            _deviceEventTimer.Tick += new EventHandler(DeviceEventTimer_Tick);
        }
        
        public void Deinitialize()
        {
            Trace.LogEnter(GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name);

            // Stopping first keeps a pending start action from firing after teardown.
            DeviceEventTimer_Stop();

            // Turns the device LED off directly, before the LED event subscription is removed.
            OnlineViewModel_SpeechMikeLedOnOff(false);

            try
            {
                if (_onlineViewModel != null)
                    _onlineViewModel.SpeechMikeLedOnOff -= new Action<bool>(OnlineViewModel_SpeechMikeLedOnOff);
            }
            catch
            {
            }
            if (_dictation != null)
            {
                try
                {
                    _dictation.DeviceControlEvent -= new Zentevik.GALNENIA.SpeechExec.DeviceControlDelegate(HandleSpeechMikeEvents);
                }
                catch
                {
                }
                // Clearing _dictation lets the next Initialize with a dictation run in full; the
                // view model reference is kept.
                _dictation = null;
            }

            _isIgnore = false;
        }

        private void DeviceEventTimer_Start(RecorderToolbarItems functionality)
        {
            _functionalityTimerEvent = functionality;
            _deviceEventTimer.Start();
        }

        private void DeviceEventTimer_Stop()
        {
            _deviceEventTimer.Stop();
        }

        private void DeviceEventTimer_Tick(object sender, EventArgs e)
        {
            // Stopping at once makes each arming fire at most one tick.
            DeviceEventTimer_Stop();

            // Only the two start actions are ever armed; any other recorded value does nothing
            // here.
            if ((_functionalityTimerEvent == RecorderToolbarItems.TbItemStartRecording) ||
                (_functionalityTimerEvent == RecorderToolbarItems.TbItemStartEditing))
            {
                _onlineViewModel.ProcessSpeechMikeAction(_functionalityTimerEvent, _isRecordStandbyEnabled);
            }
        }

        private void HandleSpeechMikeFunctionEvents(Zentevik.GALNENIA.SpeechExec.enAudioControlDeviceEvent spEvent)
        {
            Trace.LogEnter(GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name);
            bool isReleaseEvent = IsReleaseEvent(spEvent);

            // Events with no binding key are ignored.
            GALNENIA.SpeechExec.UICommon.Enums.DragonCommandBindingKeys? dragonCommandBindingKey = spEvent.ToDragonCommandBindingKeys();
            if (!dragonCommandBindingKey.HasValue)
            {
                return;
            }
            GALNENIA.SpeechExec.UICommon.Enums.DragonCommandBindingKeys idxSmEvent = dragonCommandBindingKey.Value;

            HotkeyItem hotkey = _smFunctionHotkeys.ContainsKey(idxSmEvent) ? _smFunctionHotkeys[idxSmEvent] : null;
            string dragonCommand = _dragonCommandBindings.ContainsKey(idxSmEvent) ? _dragonCommandBindings[idxSmEvent] : null;

            // With neither a hotkey nor a command bound to the key there is nothing to do.
            if ((hotkey == null) && (string.IsNullOrEmpty(dragonCommand)))
                return;

            if (hotkey != null)
            {
                RecorderToolbarItems? recToolbarItem;
                Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems? rtfToolbarItems;
                // The hotkey's function id resolves to either a recorder toolbar item or an RTF
                // toolbar item; the recorder item is checked first.
                RecognitionToolbar.GetToolbarItem(hotkey.Function.FuncID, out recToolbarItem, out rtfToolbarItems);
                if (recToolbarItem != null)
                {
                    switch (recToolbarItem.Value)
                    {
                        case RecorderToolbarItems.TbItemStartRecording:
                            // A release sends the follow-up action at once; a press sends the
                            // pressed action and arms the timer so the start action itself follows
                            // after the delay.
                            if (isReleaseEvent)
                                _onlineViewModel.ProcessSpeechMikeAction(RecorderToolbarItems.TbItemAutoIncorDCphWhilstRecording, _isRecordStandbyEnabled);
                            else
                            {
                                _onlineViewModel.ProcessSpeechMikeAction(RecorderToolbarItems.TbItemStartRecordingPressed, _isRecordStandbyEnabled);
                                // Any device event within the delay reaches
                                // HandleSpeechMikeEvents, which stops the timer, so the start
                                // action is sent only if that time passes with no new event.
                                DeviceEventTimer_Start(RecorderToolbarItems.TbItemStartRecording);
                            }
                            break;
                        case RecorderToolbarItems.TbItemStartEditing:
                            if (isReleaseEvent)
                                _onlineViewModel.ProcessSpeechMikeAction(RecorderToolbarItems.TbItemAutoIncorrCphOsSpchBack, _isRecordStandbyEnabled);
                            else
                            {
                                _onlineViewModel.ProcessSpeechMikeAction(RecorderToolbarItems.TbItemStartEditingPressed, _isRecordStandbyEnabled);
                                DeviceEventTimer_Start(RecorderToolbarItems.TbItemStartEditing);
                            }
                            break;
                        default:
                            // Other recorder items act on press only, and release is ignored.
                            if (!isReleaseEvent)
                                _onlineViewModel.ProcessSpeechMikeAction(recToolbarItem.Value, _isRecordStandbyEnabled);
                            break;
                    }
                }
                else if (rtfToolbarItems != null)
                {
                    // RTF items also act on press only.
                    if (!isReleaseEvent)
                        _onlineViewModel.ExecuteFunctionality(rtfToolbarItems.Value, true);
                }
            }
            else
            {
                // Reached only when no hotkey exists, so the command is non-empty here; it runs on
                // press only.
                if (!isReleaseEvent)
                    _onlineViewModel.Mimic(dragonCommand);
            }
        }

        public static bool IsPressEvent(Zentevik.GALNENIA.SpeechExec.enAudioControlDeviceEvent ControlDeviceEvent)
        {
            // Decided by the enum member's name, so long and double presses such as
            // SAudioEventStopLongPressed count as presses too.
            return ControlDeviceEvent.ToString().EndsWith("Pressed");
        }

        public static bool IsReleaseEvent(Zentevik.GALNENIA.SpeechExec.enAudioControlDeviceEvent ControlDeviceEvent)
        {
            // The release members end in "Release" (SAudioEventStopRelease, SAudioEventRewRelease).
            string name = ControlDeviceEvent.ToString();
            // For example SAudioEventStopRelease gives true, while SAudioEventStopPressed gives
            // false here and true in IsPressEvent.
            return name.EndsWith("Release") || name.EndsWith("Released");
        }


        /// <summary>
        /// Public, yet it changes _isIgnore, so each call for a Stop event affects how a later
        /// PlayStop press maps. Unlisted events give TbItemNone.
        /// </summary>
        public RecorderToolbarItems GetFunctionality(Zentevik.GALNENIA.SpeechExec.enAudioControlDeviceEvent deviceEvent)
        {
            switch (deviceEvent)
            {
                case Zentevik.GALNENIA.SpeechExec.enAudioControlDeviceEvent.SAudioEventStopPressed:
                    // Example: Stop press gives RecordingToggle and sets the flag; a PlayStop
                    // press before the Stop release then gives None.
                    _isIgnore = true;
                    return RecorderToolbarItems.TbItemRecordingToggle;
                case Zentevik.GALNENIA.SpeechExec.enAudioControlDeviceEvent.SAudioEventStopLongPressed:
                    return RecorderToolbarItems.TbItemRecordStandby;
                case Zentevik.GALNENIA.SpeechExec.enAudioControlDeviceEvent.SAudioEventStopRelease:
                    _isIgnore = false;
                    // On release, recording stops only in push-to-talk mode; otherwise the press
                    // toggle stands.
                    return _isPushToTalk ? RecorderToolbarItems.TbItemStopRecording : RecorderToolbarItems.TbItemNone;
                case Zentevik.GALNENIA.SpeechExec.enAudioControlDeviceEvent.SAudioEventFwdPressed:
                    return RecorderToolbarItems.TbItemNextAudioFile;
                case Zentevik.GALNENIA.SpeechExec.enAudioControlDeviceEvent.SAudioEventLongFwdPressed:
                    return RecorderToolbarItems.TbItemFastForwardAudio;
                case Zentevik.GALNENIA.SpeechExec.enAudioControlDeviceEvent.SAudioEventRewRelease:
                    return RecorderToolbarItems.TbItemPlayAudio;
                case Zentevik.GALNENIA.SpeechExec.enAudioControlDeviceEvent.SAudioEventPlayStopPressed:
                    return !_isIgnore ? RecorderToolbarItems.TbItemStopRecording : RecorderToolbarItems.TbItemNone;
                case Zentevik.GALNENIA.SpeechExec.enAudioControlDeviceEvent.SAudioEventLongRewPressed:
                    return RecorderToolbarItems.TbItemRewindAudio;
                default:
                    return RecorderToolbarItems.TbItemNone;
            }
        }
        public void HandleSpeechMikeEvents(Zentevik.GALNENIA.SpeechExec.enAudioControlDeviceEvent ControlDeviceEvent, Zentevik.GALNENIA.SpeechExec.enAudioControlDevice ControlSource)
        {
            Trace.LogEnter(GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name
                , "ControlDeviceEvent: {0}, ControlSource: {1}, _isPushToTalk: {2}"
                , ControlDeviceEvent, ControlSource, _isPushToTalk);

            // Every event apart from releases and pick-up or put-down hides the Dragon correction
            // window.
            if (!IsReleaseEvent(ControlDeviceEvent) && !IsPickedUpOrLaidDownEvent(ControlDeviceEvent))
                Zentevik.GALNENIA.SpeechExec.Recognition.Helpers.SingletonManager.DragonWrapper.HideDragonCorrectionWindow();

            // Cancels any start action armed by an earlier press.
            DeviceEventTimer_Stop();

            // While the out-of-range state is unhandled, events are dropped; the first press marks
            // it handled and is itself consumed.
            if (!_onlineViewModel.IsSMAOutOfRangeHandled)
            {
                if (IsPressEvent(ControlDeviceEvent))
                    _onlineViewModel.OnSMAOutOfRangeHandled();
                return;
            }

            // Runs for every event before the switch, often with TbItemNone, so Stop and
            // navigation keys act here, and listed buttons act in the switch as well.
            _onlineViewModel.ProcessSpeechMikeAction(GetFunctionality(ControlDeviceEvent), _isRecordStandbyEnabled);

            switch (ControlDeviceEvent)
            {
                case GALNENIA.SpeechExec.enAudioControlDeviceEvent.SAudioEventOutOfRange:
                    _onlineViewModel.OnSMAOutOfRange();
                    break;
                case GALNENIA.SpeechExec.enAudioControlDeviceEvent.SAudioEventFullStopPressed:
                case GALNENIA.SpeechExec.enAudioControlDeviceEvent.SAudioEventFullStopLongPressed:
                case GALNENIA.SpeechExec.enAudioControlDeviceEvent.SAudioEventFootSwitchUP:
                case GALNENIA.SpeechExec.enAudioControlDeviceEvent.SAudioEventFootSwitchDOWN:
                case GALNENIA.SpeechExec.enAudioControlDeviceEvent.SAudioEventFootSwitchSTOP:
                case GALNENIA.SpeechExec.enAudioControlDeviceEvent.SAudioEventFootSwitchREW:
                case GALNENIA.SpeechExec.enAudioControlDeviceEvent.SAudioEventFootSwitchBACK:
                case GALNENIA.SpeechExec.enAudioControlDeviceEvent.SAudioEventFootSwitchFWD:
                case GALNENIA.SpeechExec.enAudioControlDeviceEvent.SAudioEventFootSwitchPRESS:
                case GALNENIA.SpeechExec.enAudioControlDeviceEvent.SAudioEventCommandINSERT:
                case GALNENIA.SpeechExec.enAudioControlDeviceEvent.SAudioEventCommandDELETE:
                case GALNENIA.SpeechExec.enAudioControlDeviceEvent.SAudioEventLoginPressed:
                case GALNENIA.SpeechExec.enAudioControlDeviceEvent.SAudioEventButton5:
                case GALNENIA.SpeechExec.enAudioControlDeviceEvent.SAudioEventButton6:
                case GALNENIA.SpeechExec.enAudioControlDeviceEvent.SAudioEventButton7:
                case GALNENIA.SpeechExec.enAudioControlDeviceEvent.SAudioEventButton8:
                case GALNENIA.SpeechExec.enAudioControlDeviceEvent.SAudioEventButton9:
                case GALNENIA.SpeechExec.enAudioControlDeviceEvent.SAudioEventButton10:
                case GALNENIA.SpeechExec.enAudioControlDeviceEvent.SAudioEventButton11:
                case GALNENIA.SpeechExec.enAudioControlDeviceEvent.SAudioEventButton12:
                case GALNENIA.SpeechExec.enAudioControlDeviceEvent.SAudioEventButton13:
                case GALNENIA.SpeechExec.enAudioControlDeviceEvent.SAudioEventButton14:
                case GALNENIA.SpeechExec.enAudioControlDeviceEvent.SAudioEventButton15:
                case GALNENIA.SpeechExec.enAudioControlDeviceEvent.SAudioEventButton16:
                case GALNENIA.SpeechExec.enAudioControlDeviceEvent.SAudioEventButton17:
                case GALNENIA.SpeechExec.enAudioControlDeviceEvent.SAudioEventButton18:
                case GALNENIA.SpeechExec.enAudioControlDeviceEvent.SAudioEventCradleButtonDoublePressed:
                case GALNENIA.SpeechExec.enAudioControlDeviceEvent.SAudioEventCradleButtonLongPressed:
                    HandleSpeechMikeFunctionEvents(ControlDeviceEvent);
                    break;
                case GALNENIA.SpeechExec.enAudioControlDeviceEvent.SpeechMikePremium_SpeechMicPutOnDesk:
                    // Only stops a recording in progress, and only when the auto-stop option has
                    // been enabled through its property.
                    if (SpeechMikePremium_AutoStopAfterPutOnDesk)
                    {
                        // Auto-stop when device is put down
                        if (_onlineViewModel.CurrentState == Zentevik.GALNENIA.SpeechExec.Recognition.Enums.RecognitionState.RecordingStarted)
                        {
                            _onlineViewModel.StopAsync();
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        private bool IsPickedUpOrLaidDownEvent(GALNENIA.SpeechExec.enAudioControlDeviceEvent ControlDeviceEvent)
        {
            // True only for the two SpeechMike Premium put-on-desk and pick-up events.
            return (ControlDeviceEvent == GALNENIA.SpeechExec.enAudioControlDeviceEvent.SpeechMikePremium_SpeechMicPutOnDesk) || (ControlDeviceEvent == GALNENIA.SpeechExec.enAudioControlDeviceEvent.SpeechMikePremium_SpeechMicPickedUp);
        }

        private void OnlineViewModel_SpeechMikeLedOnOff(bool onOff)
        {
            Trace.LogEnter(GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name);
            try
            {
                SpeechMagic.SmXAudioLib.SmXAudioLEDState ledState = onOff ? SpeechMagic.SmXAudioLib.SmXAudioLEDState.SmLightCombinationLocalOnline : SpeechMagic.SmXAudioLib.SmXAudioLEDState.SmLightOff;
                // The LED is written only when its state differs; any failure in the audio library
                // is swallowed, so a missing device does not break the caller.
                if (RecognitionHelper.SmAudio.LEDState != ledState)
                    RecognitionHelper.SmAudio.LEDState = ledState;
            }
            catch
            {
            }
        }

        #region Public Properties

        public static RecognitionSpeechMikeHelper I
        {
            get
            {
                // Created on first access with no locking; later accesses return the same
                // instance.
                if (_i == null)
                    _i = new RecognitionSpeechMikeHelper();

                return _i;
            }
        }
        /// <summary>
        /// Write-only; read in GetFunctionality when Stop is released.
        /// </summary>
        public bool IsPushToTalk
        {
            set { _isPushToTalk = value; }
        }
        /// <summary>
        /// Write-only; passed along with each action sent to the view model.
        /// </summary>
        public bool IsRecordStandbyEnabled
        {
            set { _isRecordStandbyEnabled = value; }
        }
        /// <summary>
        /// Readable only inside this class, where the put-on-desk event checks it.
        /// </summary>
        public bool SpeechMikePremium_AutoStopAfterPutOnDesk { private get; set; }
        #endregion
    }
}
