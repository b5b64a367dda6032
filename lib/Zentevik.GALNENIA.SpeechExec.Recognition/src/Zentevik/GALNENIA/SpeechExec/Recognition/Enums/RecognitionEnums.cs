namespace Zentevik.GALNENIA.SpeechExec.Recognition.Enums
{
	/// <summary>
	/// State of the on-line recognition (live dictation) and of the correction editor.
	/// </summary>
	public enum RecognitionState
	{
		NoState = 0,
		None,
		Unknown,
		Stopped,
		Paused,
		Pausing,
		PausingWithoutUpdate,
		Recording,
		RecordingStarted,
		RecordStandby,
		RecordWithStandBy,
		RecognitionStandby,
		WaitingForRecognition,
		Dictating,
		Dictation,
		DictationFinished,
		PlayBack,
		FastForward,
		FastRewind,
		Correction,
		SingleWordCorrection,
		MultipleWordCorrection,
		LetterToLetter,
		UsingSpelling,
		SpellBack,
		SpellBackCharacterCount,
		SpellBackWithMarkedText
	}

	/// <summary>
	/// What happens to the document when a correction is finished.
	/// </summary>
	public enum SRFinishExportMode
	{
		/// <summary>The user's default.</summary>
		Default = 0,
		/// <summary>Save and export as an RTF file.</summary>
		SaveAsRTF,
		/// <summary>Save and export as a Word document.</summary>
		SaveAsDOC,
		/// <summary>Save, do not export.</summary>
		SaveAsDoNotExport,
		/// <summary>Export the file with the word processor.</summary>
		ExportFilewithWord,
		/// <summary>Export the file as plain recognised text.</summary>
		ExportFilewithCrude
	}

	/// <summary>
	/// Which document goes with an e-mailed dictation.
	/// </summary>
	public enum EmailDocumentOption
	{
		/// <summary>Not chosen.</summary>
		NotSet = 0,
		/// <summary>Only the audio.</summary>
		AudioOnly,
		/// <summary>The audio and the recognised document.</summary>
		AudioAndDocument,
		/// <summary>Only the recognised document.</summary>
		DocumentOnly
	}

	/// <summary>
	/// Formatting commands spoken during live dictation.
	/// </summary>
	public enum VoiceCommand
	{
		MakeBold,
		MakeRemoveBold,
		MakeItalic,
		MakeRemoveItalic,
		MakeUnderline,
		MakeRemoveUnderline
	}
}
