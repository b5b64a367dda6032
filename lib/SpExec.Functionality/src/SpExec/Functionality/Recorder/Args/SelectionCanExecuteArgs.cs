using SpExec.Recorder.Types.Audio;

namespace SpExec.Functionality.Recorder.Args
{
	/// <summary>
	/// The input of the selection rules.
	/// </summary>
	public class SelectionCanExecuteArgs
	{
		/// <summary>
		/// Arguments of the unmark and delete rules.
		/// </summary>
		public SelectionCanExecuteArgs(AudioState state, int selectionStart, int selectionEnd, bool isDictationOpenedReadOnly, bool isRecorder)
		{
			State = state;
			SelectionStart = selectionStart;
			SelectionEnd = selectionEnd;
			IsDictationOpenedReadOnly = isDictationOpenedReadOnly;
			IsRecorder = isRecorder;
		}

		/// <summary>
		/// Arguments of the undo rule.
		/// </summary>
		public SelectionCanExecuteArgs(AudioState state, bool deleteHappened)
		{
			State = state;
			DeleteHappened = deleteHappened;
		}

		/// <summary>
		/// The state of the audio.
		/// </summary>
		public AudioState State { get; private set; }

		/// <summary>
		/// Start of the selection in ms, -1 for none.
		/// </summary>
		public int SelectionStart { get; private set; }

		/// <summary>
		/// End of the selection in ms, -1 for none.
		/// </summary>
		public int SelectionEnd { get; private set; }

		/// <summary>
		/// Whether the dictation is opened read-only.
		/// </summary>
		public bool IsDictationOpenedReadOnly { get; private set; }

		/// <summary>
		/// Whether the window is the recorder (not the player).
		/// </summary>
		public bool IsRecorder { get; private set; }

		/// <summary>
		/// Whether a deletion can be undone.
		/// </summary>
		public bool DeleteHappened { get; private set; }
	}
}
