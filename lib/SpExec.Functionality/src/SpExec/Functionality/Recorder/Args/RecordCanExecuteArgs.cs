using SpExec.Recorder.Types.Audio;

namespace SpExec.Functionality.Recorder.Args
{
	/// <summary>
	/// The input of the transport rules (play, stop, record, wind, home, end, save).
	/// </summary>
	public class RecordCanExecuteArgs
	{
		/// <summary>
		/// Arguments for a file in a state; the dictation counts as writable.
		/// </summary>
		public RecordCanExecuteArgs(string filePath, AudioState state)
		{
			FilePath = filePath;
			State = state;
		}

		/// <summary>
		/// Arguments for a file in a state, with its read-only flag.
		/// </summary>
		public RecordCanExecuteArgs(string filePath, AudioState state, bool isDictationOpenedReadOnly)
		{
			FilePath = filePath;
			State = state;
			IsDictationOpenedReadOnly = isDictationOpenedReadOnly;
		}

		/// <summary>
		/// Arguments without a file path, for rules that need none (save).
		/// </summary>
		public RecordCanExecuteArgs(AudioState state, bool isDictationOpenedReadOnly)
		{
			State = state;
			IsDictationOpenedReadOnly = isDictationOpenedReadOnly;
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
	}
}
