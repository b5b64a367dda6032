namespace SpExec.Recorder.Types.Audio
{
	/// <summary>
	/// How a new recording goes into the dictation at the current position.
	/// </summary>
	public enum RecordMode
	{
		/// <summary>The recording replaces the audio after the position.</summary>
		Overwrite,
		/// <summary>The recording is put in at the position; the rest moves back.</summary>
		Insert,
		/// <summary>The recording always goes to the end.</summary>
		Append
	}
}
