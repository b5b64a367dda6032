namespace SpExec.Recorder.Types.Audio
{
	/// <summary>
	/// A device event the recorder may handle itself instead of the audio layer's default.
	/// </summary>
	public enum AudioControlDeviceEvent
	{
		/// <summary>A SpeechMike Premium was put into its cradle (or on the desk).</summary>
		SpeechMikePremiumSwitchedToCradle,
		/// <summary>A SpeechMike Premium was taken from its cradle.</summary>
		SpeechMikePremiumSwitchedFromCradle
	}
}
