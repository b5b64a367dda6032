namespace Zentevik.GALNENIA.SpeechExec.DictController
{
	/// <summary>
	/// The state of a dictation in its workflow. The eIN_PROGRESS states mark a dictation whose
	/// transfer to the cloud drive has begun and not yet ended.
	/// </summary>
	public enum enDictationState
	{
		Inactive,
		Dictated,
		InProgress,
		Transcribing,
		Transcribed,
		Finished,
		eEdit,
		eDictationReceived,
		eDictationWithNeuance1,
		eDictationWithNeuance2,
		eDictationWithSALT1,
		eDictationWithSALT2,
		eDictationToBeIgnored,
		eDictationWithNeuancePhraseCountBelowThreshold,
		eDictationWithOutTemplate,
		eReadOnlyPatientData,
		eDeleteProtected,
		eSentForTranscriptionService,
		eSentForSpeechRecognition,
		eIN_PROGRESSDictationWithNeuance1,
		eIN_PROGRESSDictationWithSALT,
		eIN_PROGRESSDictationToBeIgnored,
		eIN_PROGRESSDictationReceived,
		eFailedToCreateNewState,
	}

	/// <summary>How dictation properties are saved.</summary>
	public enum enPropertySaveMode
	{
		Normal,
		KeepModificationTime,
	}

	/// <summary>The device a dictation was recorded with.</summary>
	public enum RecordingSource
	{
		Unknown,
		Recorder,
		Microphone,
		Smartphone,
	}

	/// <summary>The kind of dictation.</summary>
	public enum DictationType
	{
		Normal,
		Conference,
	}

	/// <summary>How many speakers a dictation has, for the transcription service.</summary>
	public enum NumberOfSpeakers
	{
		AlwaysAsk,
		One,
		Two,
		Three,
		FourToFive,
		SixAndMore,
	}

	/// <summary>The role a worklist user works in.</summary>
	public enum enWorklistUserRoleEnum
	{
		Author,
		Transcriptionist,
	}
}
