namespace SpExec.Recorder.Functionality
{
	/// <summary>
	/// The recorder functions that have a button or menu icon of their own.
	/// </summary>
	public enum RecorderFunctionalities
	{
		RecordSpecialInstruction,
		PlaySpecialInstruction,
		DeleteSpecialInstruction,
		RecordSpokenInstruction,
		NextSpokenInstruction,
		PreviousSpokenInstruction,
		RecordIndexMarker,
		MarkBeginning,
		MarkEnd,
		Unmark,
		DeleteSelection,
		UndoDeleteSelection,
		AudioSettings,
		DictationProperties,
		Finish,
		Suspend,
		Close,
		CompactMode,
		ExpandedMode,
		Help
	}
}
