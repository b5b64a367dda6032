namespace Zentevik.GALNENIA.SpeechExec.AudioManager.Enums
{
	/// <summary>
	/// The event a SpeechMike button sends.
	/// </summary>
	public enum SpeechMikeConfigurationEvent
	{
		NoEvent,
		Record,
		Stop,
		Play,
		PlayStopToggle,
		FastForward,
		FastRewind,
		Insert,
		EndOfLetter,
		Priority,
		Command,
		Function1,
		Function2,
		Function3,
		Function4,
		BarcodeScan
	}
}
