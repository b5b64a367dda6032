namespace SpExec.Recorder.Types.Audio
{
	/// <summary>
	/// Which channels of a stereo dictation are played.
	/// </summary>
	public enum AudioChannelMode
	{
		/// <summary>Both channels, each on its side.</summary>
		Stereo,
		/// <summary>Both channels mixed on both sides.</summary>
		Mono,
		/// <summary>The left channel only.</summary>
		Left,
		/// <summary>The right channel only.</summary>
		Right
	}
}
