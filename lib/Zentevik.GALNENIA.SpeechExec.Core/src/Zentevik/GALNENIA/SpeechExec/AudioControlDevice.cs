namespace Zentevik.GALNENIA.SpeechExec
{
	/// <summary>
	/// A button event of an audio control device (SpeechMike, foot control), in the three vocabularies the
	/// callers use: the recorder's (PLAY_START …), the device's trigger names (PlayTriggerPlayBtn …) and
	/// the audio library's (SAudioEvent…).
	/// </summary>
	public enum enAudioControlDeviceEvent
	{
		None = 0,
		PLAY_START, PLAY_STOP, STOP_START, STOP_STOP, PAUSE_START, PAUSE_STOP, RECORD_START, RECORD_STOP,
		RECORD_INSERT_START, RECORD_INSERT_STOP, INSERT_START, INSERT_STOP, FORWARD_START, FORWARD_STOP,
		FORWARD_START_SHORTCUT, FORWARD_STOP_SHORTCUT, REWIND_START, REWIND_STOP, REWIND_STRONGER_START,
		REWIND_STRONGER_STOP, NEXT_START, NEXT_STOP, PREVIOUS_START, PREVIOUS_STOP, PROMPT_START, PROMPT_STOP,
		PlayTriggerPlayBtn = 100, PlayTriggerDock, PlayHoldStopPlayBtn, PlayHoldStopDock, StopTriggerDock, RecordTriggerRecBtn,
		FastforwardTrigger, FastforwardHoldStop, RewindTrigger, RewindHoldStop, InsertSelectedTrigger, SelectSelectedInsert,
		DeleteSelected, Function1, Function2, Function3, Function4, OutOfReach,
		SpeechMikePremium_SpeechMicPickedUp, SpeechMikePremium_SpeechMicPutOnDesk,
		SAudioEventPlayStopPressed = 200, SAudioEventStopPressed, SAudioEventStopRelease, SAudioEventStopLongPressed,
		SAudioEventFullStopPressed, SAudioEventFullStopLongPressed, SAudioEventFwdPressed, SAudioEventLongFwdPressed,
		SAudioEventRewRelease, SAudioEventLongRewPressed, SAudioEventCommandDELETE,
		SAudioEventLoginPressed, SAudioEventOutOfRange, SAudioEventCradleButtonDoublePressed, SAudioEventCradleButtonLongPressed,
		SAudioEventFootSwitchUP, SAudioEventFootSwitchDOWN, SAudioEventFootSwitchBACK,
		SAudioEventButton5, SAudioEventButton6, SAudioEventButton7, SAudioEventButton8, SAudioEventButton9, SAudioEventButton10,
		SAudioEventButton11, SAudioEventButton12, SAudioEventButton13, SAudioEventButton14, SAudioEventButton15,
		SAudioEventButton16, SAudioEventButton17, SAudioEventButton18,
		// The foot switch's pedals and the insert button send the recorder's events of the same buttons, so
		// their hotkeys and engine commands are found under the recorder's names.
		SAudioEventFootSwitchPRESS = PLAY_START, SAudioEventFootSwitchSTOP = STOP_START, SAudioEventFootSwitchFWD = FORWARD_START,
		SAudioEventFootSwitchREW = REWIND_START, SAudioEventCommandINSERT = INSERT_START
	}

	/// <summary>
	/// The kind of device an event came from.
	/// </summary>
	public enum enAudioControlDevice
	{
		/// <summary>Unknown.</summary>
		None = 0,
		/// <summary>A SpeechMike (hand-held microphone with buttons).</summary>
		SpeechMike,
		/// <summary>A foot control.</summary>
		FootControl,
		/// <summary>The keyboard.</summary>
		Keyboard
	}

	/// <summary>
	/// Handler of a device button event.
	/// </summary>
	public delegate void DeviceControlDelegate(enAudioControlDeviceEvent controlDeviceEvent, enAudioControlDevice controlSource);
}
