namespace Zentevik.GALNENIA.SpeechExec.AudioManager.Enums
{
	/// <summary>
	/// The buttons of a SpeechMike whose event can be configured.
	/// </summary>
	public enum SpeechMikeButton
	{
		Record,
		Stop,
		Play,
		FastForward,
		FastRewind,
		Insert,
		EndOfLetter,
		Command,
		Function1,
		Function2,
		Function3,
		Function4,
		Trigger
	}
}
