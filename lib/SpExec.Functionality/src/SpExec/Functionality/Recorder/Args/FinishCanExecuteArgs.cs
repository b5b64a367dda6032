namespace SpExec.Functionality.Recorder.Args
{
	/// <summary>
	/// The input of the finish rule.
	/// </summary>
	public class FinishCanExecuteArgs
	{
		/// <summary>
		/// The position in ms.
		/// </summary>
		public int SoundPosition { get; set; }

		/// <summary>
		/// The length in ms.
		/// </summary>
		public int SoundLength { get; set; }

		/// <summary>
		/// Whether the dictation must have been played to its end.
		/// </summary>
		public bool ShouldCheckSoundPosition { get; set; }
	}
}
