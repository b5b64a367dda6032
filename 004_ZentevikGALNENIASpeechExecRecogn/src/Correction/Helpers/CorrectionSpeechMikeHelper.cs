/*
 * Routes SpeechMike device events to the correction view model and to PlayManager.I during
 * correction. One shared instance is reached through I. Initialize takes a view model, the user
 * hotkeys and a dictation, builds a table of function-button hotkeys and subscribes
 * HandleSpeechMikeEvents to the dictation's DeviceControlEvent. Deinitialize must run before
 * Initialize is called again. Transport buttons mostly set PlayManager.I.NextAction, Function1 to
 * Function4 are mapped through the hotkey table to a recorder or RTF toolbar action, and a timer
 * started by a rewind or forward trigger switches to continuous winding unless another device
 * event stops it first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Correction.UI.Toolbar;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline;
using Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.Helpers;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.Managers;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.ViewModels;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Recognition.Helpers;
using SpeechExec.Recognition.Settings.UI.Enums;
using SpExec.Recorder.Types.Audio;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.Helpers
{
    /// <summary>
    /// Encapsulates the SpeechMike interaction inside <see cref="CorrectionViewModel"/>.
    /// </summary>
    public sealed class CorrectionSpeechMikeHelper
    {
        /// <summary>
        /// Target of player and RTF commands and the source of the out-of-range and read-only
        /// state; it is replaced only when Initialize receives a different instance.
        /// </summary>
        private CorrectionViewModel _correctionVM;


        private static CorrectionSpeechMikeHelper _i;

        /// <summary>
        /// Maps a SpeechMike function code (1 to 4) to the user's hotkey; rebuilt from scratch on
        /// each Initialize call.
        /// </summary>
        private Dictionary<int, HotkeyItem> _smFunctionHotkeys;

        /// <summary>
        /// Event stored by StartDeviceEventTimer and read when the timer elapses; only
        /// RewindTrigger and FastforwardTrigger lead to any action there.
        /// </summary>
        private enAudioControlDeviceEvent _deviceEventTimerEvent;
        /// <summary>
        /// A non-null value marks the helper as initialized, and Initialize throws while it is set.
        /// </summary>
        private SpeechExecDictation _dictation;
        /// <summary>
        /// Created once with the singleton and reused across Initialize and Deinitialize cycles.
        /// </summary>
        private System.Timers.Timer _deviceEventTimer = new System.Timers.Timer();

        #region Constructor

        private CorrectionSpeechMikeHelper()
        {
            Trace.LogEnter("CorrectionSpeechMikeHelper", "CorrectionSpeechMikeHelper");
        }

        #endregion

        #region 'Mehods'

        /// <summary>
        /// Initializes CorrectionSpeechMikeHelper instance using given dictation object.
        /// </summary>
        /// <param name="dictation">Dictation object.</param>
        public void Initialize(CorrectionViewModel model, HotkeyItem[] userHotkeys, SpeechExecDictation dictation)
        {
            Trace.LogEnter("CorrectionSpeechMikeHelper", "Initialize");

            if (_dictation != null)
            {
                throw new Exception("CorrectionSpeechMikeHelper was not deinitialized "
                    + "before calling initialize again!");
            }

            _dictation = dictation;

            if (this._correctionVM != model)
            {
                _correctionVM = model;
            }

            _smFunctionHotkeys = new System.Collections.Generic.Dictionary<int, HotkeyItem>();

            if (userHotkeys != null)
            {
                foreach (var hotkey in userHotkeys)
                {
                    // A hotkey is kept only if it is non-null, flagged as a SpeechMike item, has
                    // the SpeechMike bit in its tab flags and has a nonzero code; a repeated
                    // SpeechMikeCode makes Dictionary.Add throw an ArgumentException.
                    if (hotkey != null && hotkey.IsSpeechMikeItem &&
                        ((hotkey.HotkeyTab & Tabs.SpeechMike) == Tabs.SpeechMike) &&
                        hotkey.SpeechMikeCode != 0)
                    {
                        _smFunctionHotkeys.Add(hotkey.SpeechMikeCode, hotkey);
                    }
                }
            }



            // With a null dictation nothing is subscribed and _dictation stays null, so a later
            // Initialize is not rejected by the guard above.
            if (_dictation != null)
            {
                _dictation.DeviceControlEvent += HandleSpeechMikeEvents;
            }


            _deviceEventTimer.Interval = RecognitionSpeechMikeHelper.DEVICE_EVENT_TIMER_INTERVAL;
            _deviceEventTimer.Elapsed += DeviceEventTimer_Elapsed;


        }

        /// <summary>
        /// Deinitializes CorrectionSpeechMikeHelper instance.
        /// </summary>
        public void Deinitialize()
        {
            Trace.LogEnter("CorrectionSpeechMikeHelper", "Deinitialize");

            // Stopped first so that a pending rewind or forward switch cannot fire after the
            // session has ended.
            _deviceEventTimer.Stop();

            if (_dictation != null)
            {
                try
                {
                    // Any exception from unsubscribing is swallowed so that _dictation is still
                    // cleared and Initialize can run again.
                    _dictation.DeviceControlEvent -= HandleSpeechMikeEvents;
                }
                catch { }

                _dictation = null;
            }

        }


        /// <summary>
        /// Triggers the device event timer handler immediately.
        /// </summary>
        public void TickDeviceEventTimer()
        {
            // Sender and arguments are passed as null because the handler reads neither; it acts
            // on whichever event was last stored in _deviceEventTimerEvent.
            DeviceEventTimer_Elapsed(null, null);
        }


        /// <summary>
        /// Starts a timer and triggers DeviceEventTimer_Elapsed when timer has elapsed.
        /// </summary>
        /// <param name="ControlDeviceEvent">enAudioControlDeviceEvent</param>
        private void StartDeviceEventTimer(enAudioControlDeviceEvent ControlDeviceEvent)
        {
            _deviceEventTimerEvent = ControlDeviceEvent;

            _deviceEventTimer.Interval = RecognitionSpeechMikeHelper.DEVICE_EVENT_TIMER_INTERVAL;
            // Every device event stops the timer in HandleSpeechMikeEvents, so this start always
            // begins a fresh full interval.
            _deviceEventTimer.Start();
        }


        private void DeviceEventTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Stopping on the first tick makes the timer fire only once per StartDeviceEventTimer
            // call.
            _deviceEventTimer.Stop();

            // For example, holding rewind sends RewindTrigger, which steps back once, keeps
            // playing and starts the timer. If no further event arrives within the interval,
            // NextAction becomes Rewinding. If RewindHoldStop comes sooner, the timer is stopped
            // and playback simply continues.
            switch (_deviceEventTimerEvent)
            {
                case enAudioControlDeviceEvent.RewindTrigger:
                    PlayManager.I.NextAction = AudioState.Rewinding;
                    break;
                case enAudioControlDeviceEvent.FastforwardTrigger:
                    PlayManager.I.NextAction = AudioState.FastForwarding;
                    break;
            }

        }

        private void HandleSpeechMikeFunctionEvents(enAudioControlDeviceEvent spEvent)
        {
            Trace.LogEnter("SpeechMikeHelper", "HandleSpeechMikeFunctionEvents");

            // Function1 to Function4 become codes 1 to 4, the keys used in _smFunctionHotkeys; any
            // other event stays at -1 and returns without action.
            int functionMask = -1;
            switch (spEvent)
            {
                case enAudioControlDeviceEvent.Function1:
                    functionMask = 1;
                    break;
                case enAudioControlDeviceEvent.Function2:
                    functionMask = 2;
                    break;
                case enAudioControlDeviceEvent.Function3:
                    functionMask = 3;
                    break;
                case enAudioControlDeviceEvent.Function4:
                    functionMask = 4;
                    break;
            }

            if (functionMask == -1 || !_smFunctionHotkeys.ContainsKey(functionMask))
            {
                return;
            }

            HotkeyItem hotkeyItem = _smFunctionHotkeys[functionMask];

            if (hotkeyItem == null)
            {
                return;
            }

            RecorderToolbarItems? ri;
            RTFToolbarItems? rt;
            CorrectionToolbar.GetToolbarItem(hotkeyItem.Function.FuncID, out ri, out rt);

            // A recorder action takes precedence over an RTF action when both outputs have values.
            if (ri.HasValue)
            {
                _correctionVM.ExecutePlayerFunctionality(ri.Value);
            }
            else if (rt.HasValue)
            {
                _correctionVM.ExecuteRTFFunctionality(rt.Value, true);
            }
        }


        /// <summary>
        /// Handles device events from SpeechMike
        /// </summary>
        public void HandleSpeechMikeEvents(enAudioControlDeviceEvent ControlDeviceEvent, enAudioControlDevice ControlSource)
        {
            Trace.LogEnter("CorrectionSpeechMikeHelper", "HandleSpeechMikeEvents", "ControlDeviceEvent: {0}, ControlSource: {1}", ControlDeviceEvent, ControlSource);

            // Any incoming event cancels a pending rewind or forward switch before it is handled.
            _deviceEventTimer.Stop();

            // While the out-of-range state is unhandled, all events are dropped. The first press
            // event only calls OnSMAOutOfRangeHandled and is not executed as a command itself.
            if (!_correctionVM.IsSMAOutOfRangeHandled)
            {
                if (RecognitionSpeechMikeHelper.IsPressEvent(ControlDeviceEvent))
                {
                    _correctionVM.OnSMAOutOfRangeHandled();
                }

                return;
            }


            switch (ControlDeviceEvent)
            {
                case enAudioControlDeviceEvent.PlayTriggerPlayBtn:
                case enAudioControlDeviceEvent.PlayTriggerDock:
                    PlayManager.I.NextAction = AudioState.Playing;
                    break;
                case enAudioControlDeviceEvent.PlayHoldStopPlayBtn:
                case enAudioControlDeviceEvent.PlayHoldStopDock:
                    PlayManager.I.NextAction = AudioState.Paused;
                    break;
                case enAudioControlDeviceEvent.RecordTriggerRecBtn:
                    // Recording is skipped for read-only documents.
                    if (!_correctionVM.IsReadOnly)
                        _correctionVM.ExecutePlayerFunctionality(RecorderToolbarItems.Record);
                    break;
                case enAudioControlDeviceEvent.RewindTrigger:
                    PlayManager.I.NextAction = AudioState.Playing;
                    this.StartDeviceEventTimer(ControlDeviceEvent);
                    _correctionVM.ExecutePlayerFunctionality(RecorderToolbarItems.RewindOne);
                    break;
                case enAudioControlDeviceEvent.FastforwardTrigger:
                    PlayManager.I.NextAction = AudioState.Playing;
                    this.StartDeviceEventTimer(ControlDeviceEvent);
                    _correctionVM.ExecutePlayerFunctionality(RecorderToolbarItems.ForwardOne);
                    break;
                case enAudioControlDeviceEvent.RewindHoldStop:
                    // On releasing rewind, playback resumes only if audio is rewinding or playing,
                    // and not when NextAction has already moved to fast-forwarding, so that the
                    // other button's winding is not cut short.
                    if (PlayManager.I.AudioState != AudioState.Rewinding && PlayManager.I.AudioState != AudioState.Playing)
                        break;
                    if (PlayManager.I.NextAction == AudioState.FastForwarding)
                        break;
                    PlayManager.I.NextAction = AudioState.Playing;
                    break;
                case enAudioControlDeviceEvent.FastforwardHoldStop:
                    // Mirrors the RewindHoldStop rule with the directions swapped.
                    if (PlayManager.I.AudioState != AudioState.FastForwarding && PlayManager.I.AudioState != AudioState.Playing)
                        break;
                    if (PlayManager.I.NextAction == AudioState.Rewinding)
                        break;
                    PlayManager.I.NextAction = AudioState.Playing;
                    break;
                case enAudioControlDeviceEvent.StopTriggerDock:
                    // Toggles: any state other than Paused requests a pause, and Paused requests
                    // playing.
                    if (PlayManager.I.AudioState != AudioState.Paused)
                        PlayManager.I.NextAction = AudioState.Paused;
                    else
                        PlayManager.I.NextAction = AudioState.Playing;
                    break;
                case enAudioControlDeviceEvent.SelectSelectedInsert:
                case enAudioControlDeviceEvent.InsertSelectedTrigger:
                case enAudioControlDeviceEvent.DeleteSelected:
                    // Selection and delete buttons have no effect during correction.
                    return;
                case enAudioControlDeviceEvent.Function1:
                case enAudioControlDeviceEvent.Function2:
                case enAudioControlDeviceEvent.Function3:
                case enAudioControlDeviceEvent.Function4:
                    this.HandleSpeechMikeFunctionEvents(ControlDeviceEvent);
                    break;
                case enAudioControlDeviceEvent.OutOfReach:
                    _correctionVM.OnSMAOutOfRange();
                    break;
            }

        }


        #endregion

        #region 'Singleton'

        public static CorrectionSpeechMikeHelper I
        {
            get
            {
                // Lazily created without locking; the constructor only traces, so all working
                // state comes from Initialize.
                if (_i == null)
                {
                    _i = new CorrectionSpeechMikeHelper();
                }

                return _i;
            }
        }

        #endregion
    }
}
