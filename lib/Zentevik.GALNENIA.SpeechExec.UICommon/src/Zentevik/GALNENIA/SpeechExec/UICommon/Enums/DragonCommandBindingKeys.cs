namespace Zentevik.GALNENIA.SpeechExec.UICommon.Enums
{
	/// <summary>
	/// The device buttons a recognition command can be bound to in the user's settings.
	/// </summary>
	public enum DragonCommandBindingKeys
	{
		Play,
		Stop,
		Pause,
		Record,
		Insert,
		Forward,
		Rewind,
		Next,
		Previous,
		Prompt
	}
}
