using SpExec.Recorder.Types.Audio;

namespace SpExec.Functionality.Recorder.Args
{
	/// <summary>
	/// The input of the spoken instruction navigation rules.
	/// </summary>
	public class SpokenInstructionCanExecuteArgs
	{
		/// <summary>
		/// Creates the arguments.
		/// </summary>
		public SpokenInstructionCanExecuteArgs(string filePath, AudioState state, bool hasSpokenInstruction)
		{
			FilePath = filePath;
			State = state;
			HasSpokenInstruction = hasSpokenInstruction;
		}

		/// <summary>
		/// The path of the dictation file.
		/// </summary>
		public string FilePath { get; private set; }

		/// <summary>
		/// The state of the audio.
		/// </summary>
		public AudioState State { get; private set; }

		/// <summary>
		/// Whether the file has spoken instructions or index markers.
		/// </summary>
		public bool HasSpokenInstruction { get; private set; }
	}
}
