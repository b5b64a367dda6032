using SpExec.Recorder.Types.Audio;

namespace SpExec.Functionality.Recorder.Args
{
	/// <summary>
	/// The input of the open rule.
	/// </summary>
	public class OpenCanExecuteArgs
	{
		/// <summary>
		/// Creates the arguments.
		/// </summary>
		public OpenCanExecuteArgs(AudioState state, string filePath)
		{
			State = state;
			FilePath = filePath;
		}

		/// <summary>
		/// The state of the audio.
		/// </summary>
		public AudioState State { get; private set; }

		/// <summary>
		/// The path of the dictation file.
		/// </summary>
		public string FilePath { get; private set; }
	}
}
