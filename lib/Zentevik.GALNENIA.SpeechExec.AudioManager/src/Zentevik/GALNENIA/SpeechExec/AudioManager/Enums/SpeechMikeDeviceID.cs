namespace Zentevik.GALNENIA.SpeechExec.AudioManager.Enums
{
	/// <summary>
	/// The foot control models whose pedals can be read and written.
	/// </summary>
	public enum SpeechMikeDeviceID
	{
		/// <summary>Three-pedal foot control (LFH 6212).</summary>
		FootControl2310,
		/// <summary>Three-pedal foot control with aux pedal (LFH 6220).</summary>
		FootControl2320,
		/// <summary>Four-pedal foot control (LFH 2330).</summary>
		FootControl2330
	}
}
