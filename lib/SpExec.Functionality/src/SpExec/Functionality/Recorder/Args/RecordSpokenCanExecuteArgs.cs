using SpExec.Recorder.Types.Audio;

namespace SpExec.Functionality.Recorder.Args
{
	/// <summary>
	/// The input of the spoken instruction and index marker recording rules.
	/// </summary>
	public class RecordSpokenCanExecuteArgs
	{
		/// <summary>
		/// Creates the arguments.
		/// </summary>
		public RecordSpokenCanExecuteArgs(string filePath, AudioState state, bool isDictationOpenedReadOnly, bool isSpokenInstructionEnabled)
		{
			FilePath = filePath;
			State = state;
			IsDictationOpenedReadOnly = isDictationOpenedReadOnly;
			IsSpokenInstructionEnabled = isSpokenInstructionEnabled;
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
		/// Whether the dictation is opened read-only.
		/// </summary>
		public bool IsDictationOpenedReadOnly { get; private set; }

		/// <summary>
		/// Whether the file supports spoken instructions.
		/// </summary>
		public bool IsSpokenInstructionEnabled { get; private set; }
	}
}
