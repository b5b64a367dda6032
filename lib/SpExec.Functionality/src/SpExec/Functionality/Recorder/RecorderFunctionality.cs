using SpExec.Functionality.Recorder.Args;
using SpExec.Recorder.Types.Audio;
using Zentevik.GALNENIA.SpeechExec;

namespace SpExec.Functionality.Recorder
{
	/// <summary>
	/// The rules that decide which recorder command is enabled. A dictation is open in every state
	/// but Closed and Invalid; while something records, nothing may move the position or change the
	/// file; a special instruction (the Mute states) runs beside the dictation with the device
	/// control off.
	/// </summary>
	public class RecorderFunctionality
	{
		/// <summary>
		/// Whether a dictation is open in the state.
		/// </summary>
		protected static bool IsOpen(AudioState state)
		{
			return state != AudioState.Closed && state != AudioState.Invalid;
		}

		/// <summary>
		/// Whether the dictation or a spoken instruction is being recorded.
		/// </summary>
		protected static bool IsRecording(AudioState state)
		{
			return state == AudioState.Recording || state == AudioState.Insert || state == AudioState.SpokenInstructionRecording;
		}

		/// <summary>
		/// Whether a special instruction is being recorded (or waits to be).
		/// </summary>
		protected static bool IsSpecialInstructionRecording(AudioState state)
		{
			return state == AudioState.MuteRecording || state == AudioState.MuteRecordingStandby;
		}

		/// <summary>
		/// Whether a special instruction is being played.
		/// </summary>
		protected static bool IsSpecialInstructionPlaying(AudioState state)
		{
			return state == AudioState.MutePlaying || state == AudioState.MutePlayRecordingStandby;
		}

		/// <summary>
		/// Whether the state allows moving through an open dictation: open, not recording and no
		/// special instruction being recorded.
		/// </summary>
		private static bool CanNavigate(string filePath, AudioState state)
		{
			return !string.IsNullOrEmpty(filePath) && IsOpen(state) && !IsRecording(state) && !IsSpecialInstructionRecording(state);
		}

		/// <summary>
		/// A file can be opened when a path is given and no dictation is open.
		/// </summary>
		public virtual bool IsOpenEnabled(OpenCanExecuteArgs args)
		{
			Trace.LogEnter("RecorderFunctionality", "IsOpenEnabled", "{0}, {1}", args.State, args.FilePath);
			return !string.IsNullOrEmpty(args.FilePath) && !IsOpen(args.State);
		}

		/// <summary>
		/// Play (and pause) works on an open dictation unless a special instruction is being recorded;
		/// playing during a recording switches from recording to playback.
		/// </summary>
		public virtual bool IsPlaybackEnabled(RecordCanExecuteArgs args)
		{
			Trace.LogEnter("RecorderFunctionality", "IsPlaybackEnabled", "{0}", args.State);
			return !string.IsNullOrEmpty(args.FilePath) && IsOpen(args.State) && !IsSpecialInstructionRecording(args.State);
		}

		/// <summary>
		/// Stop works while the dictation runs; a special instruction is ended by its own command,
		/// which also turns device control back on.
		/// </summary>
		public virtual bool IsStopEnabled(RecordCanExecuteArgs args)
		{
			Trace.LogEnter("RecorderFunctionality", "IsStopEnabled", "{0}", args.State);
			return !string.IsNullOrEmpty(args.FilePath) && IsOpen(args.State) && args.State != AudioState.Stop
				&& !IsSpecialInstructionRecording(args.State) && !IsSpecialInstructionPlaying(args.State);
		}

		/// <summary>
		/// Recording (and stopping it) works on an open, writable dictation unless a special
		/// instruction is being recorded.
		/// </summary>
		public virtual bool IsRecordEnabled(RecordCanExecuteArgs args)
		{
			Trace.LogEnter("RecorderFunctionality", "IsRecordEnabled", "{0}, {1}", args.State, args.IsDictationOpenedReadOnly);
			return !string.IsNullOrEmpty(args.FilePath) && IsOpen(args.State) && !args.IsDictationOpenedReadOnly && !IsSpecialInstructionRecording(args.State);
		}

		/// <summary>
		/// Winding back works when the position may move.
		/// </summary>
		public virtual bool IsFastRewindEnabled(RecordCanExecuteArgs args)
		{
			Trace.LogEnter("RecorderFunctionality", "IsFastRewindEnabled", "{0}", args.State);
			return CanNavigate(args.FilePath, args.State);
		}

		/// <summary>
		/// Winding forward works when the position may move.
		/// </summary>
		public virtual bool IsFastForwardEnabled(RecordCanExecuteArgs args)
		{
			Trace.LogEnter("RecorderFunctionality", "IsFastForwardEnabled", "{0}", args.State);
			return CanNavigate(args.FilePath, args.State);
		}

		/// <summary>
		/// Going to the start works when the position may move.
		/// </summary>
		public virtual bool IsHomeEnabled(RecordCanExecuteArgs args)
		{
			Trace.LogEnter("RecorderFunctionality", "IsHomeEnabled", "{0}", args.State);
			return CanNavigate(args.FilePath, args.State);
		}

		/// <summary>
		/// Going to the end works when the position may move.
		/// </summary>
		public virtual bool IsEndEnabled(RecordCanExecuteArgs args)
		{
			Trace.LogEnter("RecorderFunctionality", "IsEndEnabled", "{0}", args.State);
			return CanNavigate(args.FilePath, args.State);
		}

		/// <summary>
		/// Saving works on an open, writable dictation that is not being recorded.
		/// </summary>
		public virtual bool IsSaveEnabled(RecordCanExecuteArgs args)
		{
			Trace.LogEnter("RecorderFunctionality", "IsSaveEnabled", "{0}, {1}", args.State, args.IsDictationOpenedReadOnly);
			return IsOpen(args.State) && !args.IsDictationOpenedReadOnly && !IsRecording(args.State) && !IsSpecialInstructionRecording(args.State);
		}

		/// <summary>
		/// The record mode can change in the recorder on a writable dictation, when append mode is not
		/// forced and nothing records.
		/// </summary>
		public virtual bool IsRecordModeChangeEnabled(RecordModeChangeCanExecuteArgs args)
		{
			Trace.LogEnter("RecorderFunctionality", "IsRecordModeChangeEnabled", "{0}, {1}, {2}, {3}", args.IsRecorder, args.IsDictationOpenedReadOnly, args.State, args.ForceAppendMode);
			return args.IsRecorder && !args.IsDictationOpenedReadOnly && !args.ForceAppendMode && !IsRecording(args.State) && !IsSpecialInstructionRecording(args.State);
		}

		/// <summary>
		/// Marking a selection follows the record mode rule (a selection is only of use where the mode
		/// may change) and needs an open dictation.
		/// </summary>
		public virtual bool IsMarkingEnabled(RecordModeChangeCanExecuteArgs args)
		{
			Trace.LogEnter("RecorderFunctionality", "IsMarkingEnabled", "{0}", args.State);
			return IsOpen(args.State) && IsRecordModeChangeEnabled(args);
		}

		/// <summary>
		/// A selection can be removed when one is marked and nothing records.
		/// </summary>
		public virtual bool IsUnmarkEnabled(SelectionCanExecuteArgs args)
		{
			Trace.LogEnter("RecorderFunctionality", "IsUnmarkEnabled", "{0}, {1}, {2}", args.State, args.SelectionStart, args.SelectionEnd);
			return IsOpen(args.State) && !IsRecording(args.State) && (args.SelectionStart > -1 || args.SelectionEnd > -1);
		}

		/// <summary>
		/// A complete selection (end after start) of a writable dictation can be deleted in the
		/// recorder while nothing runs.
		/// </summary>
		public virtual bool IsDeleteSelectionEnabled(SelectionCanExecuteArgs args)
		{
			Trace.LogEnter("RecorderFunctionality", "IsDeleteSelectionEnabled", "{0}, {1}, {2}", args.State, args.SelectionStart, args.SelectionEnd);
			return args.IsRecorder && !args.IsDictationOpenedReadOnly && args.State == AudioState.Stop
				&& args.SelectionStart > -1 && args.SelectionEnd > args.SelectionStart;
		}

		/// <summary>
		/// The last deletion can be undone while nothing runs.
		/// </summary>
		public virtual bool IsUndoDeleteSelectionEnabled(SelectionCanExecuteArgs args)
		{
			Trace.LogEnter("RecorderFunctionality", "IsUndoDeleteSelectionEnabled", "{0}, {1}", args.State, args.DeleteHappened);
			return args.DeleteHappened && args.State == AudioState.Stop;
		}

		/// <summary>
		/// A special instruction can be recorded (or its recording stopped) when it has a file name,
		/// unless the dictation records or a special instruction plays.
		/// </summary>
		public virtual bool IsRecordSpecialInstructionEnabled(SpecialInstructionCanExecuteArgs args)
		{
			Trace.LogEnter("RecorderFunctionality", "IsRecordSpecialInstructionEnabled", "{0}, {1}", args.State, args.IsFileNameSet);
			return args.IsFileNameSet && !IsRecording(args.State) && !IsSpecialInstructionPlaying(args.State);
		}

		/// <summary>
		/// A special instruction can be played (or its playback stopped) when its file exists, unless
		/// the dictation or a special instruction records.
		/// </summary>
		public virtual bool IsPlaySpecialInstructionEnabled(SpecialInstructionCanExecuteArgs args)
		{
			Trace.LogEnter("RecorderFunctionality", "IsPlaySpecialInstructionEnabled", "{0}, {1}", args.State, args.DoesFileExist);
			return args.IsFileNameSet && args.DoesFileExist && !IsRecording(args.State) && !IsSpecialInstructionRecording(args.State);
		}

		/// <summary>
		/// A special instruction can be deleted when its file exists and it neither plays nor records.
		/// </summary>
		public virtual bool IsDeleteSpecialInstructionEnabled(SpecialInstructionCanExecuteArgs args)
		{
			Trace.LogEnter("RecorderFunctionality", "IsDeleteSpecialInstructionEnabled", "{0}, {1}", args.State, args.DoesFileExist);
			return args.IsFileNameSet && args.DoesFileExist && !IsRecording(args.State)
				&& !IsSpecialInstructionRecording(args.State) && !IsSpecialInstructionPlaying(args.State);
		}

		/// <summary>
		/// A spoken instruction can be recorded (or its recording stopped) in a writable dictation
		/// whose format supports them, unless a special instruction runs.
		/// </summary>
		public virtual bool IsRecordSpokenInstructionEnabled(RecordSpokenCanExecuteArgs args)
		{
			Trace.LogEnter("RecorderFunctionality", "IsRecordSpokenInstructionEnabled", "{0}, {1}, {2}", args.State, args.IsDictationOpenedReadOnly, args.IsSpokenInstructionEnabled);
			return !string.IsNullOrEmpty(args.FilePath) && IsOpen(args.State) && !args.IsDictationOpenedReadOnly && args.IsSpokenInstructionEnabled
				&& !IsSpecialInstructionRecording(args.State) && !IsSpecialInstructionPlaying(args.State);
		}

		/// <summary>
		/// An index marker can be set like a spoken instruction, but not while one is being recorded.
		/// </summary>
		public virtual bool IsRecordIndexMarkerEnabled(RecordSpokenCanExecuteArgs args)
		{
			Trace.LogEnter("RecorderFunctionality", "IsRecordIndexMarkerEnabled", "{0}", args.State);
			return IsRecordSpokenInstructionEnabled(args) && args.State != AudioState.SpokenInstructionRecording;
		}

		/// <summary>
		/// Going to the next spoken instruction needs one and a position that may move.
		/// </summary>
		public virtual bool IsGoToNextSpokenInstructionEnabled(SpokenInstructionCanExecuteArgs args)
		{
			Trace.LogEnter("RecorderFunctionality", "IsGoToNextSpokenInstructionEnabled", "{0}, {1}", args.State, args.HasSpokenInstruction);
			return args.HasSpokenInstruction && CanNavigate(args.FilePath, args.State);
		}

		/// <summary>
		/// Going to the previous spoken instruction needs one and a position that may move.
		/// </summary>
		public virtual bool IsGoToPreviousSpokenInstructionEnabled(SpokenInstructionCanExecuteArgs args)
		{
			Trace.LogEnter("RecorderFunctionality", "IsGoToPreviousSpokenInstructionEnabled", "{0}, {1}", args.State, args.HasSpokenInstruction);
			return args.HasSpokenInstruction && CanNavigate(args.FilePath, args.State);
		}

		/// <summary>
		/// Finishing is allowed at once, or, when the position is checked, only once the dictation has
		/// been played to its end.
		/// </summary>
		public virtual bool IsFinishEnabled(FinishCanExecuteArgs args)
		{
			Trace.LogEnter("RecorderFunctionality", "IsFinishEnabled", "{0}, {1}, {2}", args.SoundPosition, args.SoundLength, args.ShouldCheckSoundPosition);
			return !args.ShouldCheckSoundPosition || args.SoundPosition >= args.SoundLength;
		}

		/// <summary>
		/// A dictation of a sequenced recording can't be suspended: the sequence goes on to the next.
		/// </summary>
		public virtual bool IsSuspendEnabled(bool isSequencedRecording)
		{
			Trace.LogEnter("RecorderFunctionality", "IsSuspendEnabled", "{0}", isSequencedRecording);
			return !isSequencedRecording;
		}

		/// <summary>
		/// The recorder can be left without finishing only where the host offers a cancel.
		/// </summary>
		public virtual bool IsExitEnabled(bool isCancelVisible)
		{
			Trace.LogEnter("RecorderFunctionality", "IsExitEnabled", "{0}", isCancelVisible);
			return isCancelVisible;
		}

		/// <summary>
		/// The dictation can be closed without finishing only where the host offers a cancel.
		/// </summary>
		public virtual bool IsCloseEnabled(bool isCancelVisible)
		{
			Trace.LogEnter("RecorderFunctionality", "IsCloseEnabled", "{0}", isCancelVisible);
			return isCancelVisible;
		}

		/// <summary>
		/// The host's custom buttons work while nothing records.
		/// </summary>
		public virtual bool IsCustomEnabled(AudioStateCanExecuteArgs args)
		{
			Trace.LogEnter("RecorderFunctionality", "IsCustomEnabled", "{0}", args.State);
			return !IsRecording(args.State) && !IsSpecialInstructionRecording(args.State);
		}
	}
}
