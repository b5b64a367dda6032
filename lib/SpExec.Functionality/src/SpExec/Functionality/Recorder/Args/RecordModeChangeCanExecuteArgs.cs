using SpExec.Recorder.Types.Audio;

namespace SpExec.Functionality.Recorder.Args
{
	/// <summary>
	/// The input of the record mode and marking rules.
	/// </summary>
	public class RecordModeChangeCanExecuteArgs
	{
		/// <summary>
		/// Creates the arguments.
		/// </summary>
		public RecordModeChangeCanExecuteArgs(bool isRecorder, bool isDictationOpenedReadOnly, AudioState state, bool forceAppendMode)
		{
			IsRecorder = isRecorder;
			IsDictationOpenedReadOnly = isDictationOpenedReadOnly;
			State = state;
			ForceAppendMode = forceAppendMode;
		}

		/// <summary>
		/// Whether the window is the recorder (not the player).
		/// </summary>
		public bool IsRecorder { get; private set; }

		/// <summary>
		/// Whether the dictation is opened read-only.
		/// </summary>
		public bool IsDictationOpenedReadOnly { get; private set; }

		/// <summary>
		/// The state of the audio.
		/// </summary>
		public AudioState State { get; private set; }

		/// <summary>
		/// Whether the audio layer forces append mode.
		/// </summary>
		public bool ForceAppendMode { get; private set; }
	}
}
