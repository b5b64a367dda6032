namespace Zentevik.GALNENIA.SpeechExec.AudioManager.Enums
{
	/// <summary>
	/// What a foot control pedal sends.
	/// </summary>
	public enum SpeechMikeControlDeviceEvent
	{
		/// <summary>Stop.</summary>
		MaskStop,
		/// <summary>Play while pressed.</summary>
		MaskPlay,
		/// <summary>Play / stop on each press.</summary>
		MaskPlayStopToggle,
		/// <summary>Forward to the end (EOL).</summary>
		MaskForward,
		/// <summary>Rewind.</summary>
		MaskRewind,
		/// <summary>Fast forward.</summary>
		MaskFastForward,
		/// <summary>Record.</summary>
		MaskRecord,
		/// <summary>Insert.</summary>
		MaskIns,
		/// <summary>Priority.</summary>
		MaskPriority,
		/// <summary>Command.</summary>
		MaskCommand,
		/// <summary>Trigger.</summary>
		MaskTrigger,
		/// <summary>Nothing.</summary>
		NoEvent
	}
}
