namespace Zentevik.GALNENIA.SpeechExec.Recognition.Adaptation.Enums
{
	/// <summary>How an adaptation operation ended.</summary>
	public enum AdaptationFinishReason
	{
		/// <summary>It ran to its end.</summary>
		Normal,
		/// <summary>The user stopped it.</summary>
		UserCanceled,
		/// <summary>It failed.</summary>
		ErrorOccurred,
		/// <summary>The engine stopped answering.</summary>
		DragonCrashed,
	}

	/// <summary>What an adaptation progress form shows.</summary>
	public enum AdaptationProgressType
	{
		/// <summary>Collecting the unknown words of the dictations.</summary>
		GetUnknownWords,
		/// <summary>Adding the chosen words to the engine's vocabulary.</summary>
		ImportVocabularyWords,
		/// <summary>Adapting the engine to the dictations' audio.</summary>
		PerformAcousticAdaptation,
	}

	/// <summary>The step an adaptation progress report is about.</summary>
	public enum AdaptationOperation
	{
		/// <summary>Listing the dictations.</summary>
		CollectDictations,
		/// <summary>Looking for unknown words.</summary>
		UnknownWordsCollection,
		/// <summary>Backing up the user profile.</summary>
		SaveDragonUser,
		/// <summary>Putting the backup back.</summary>
		RestoreDragonUser,
		/// <summary>Adding words to the vocabulary.</summary>
		WordsInsertToDragon,
		/// <summary>Acoustic adaptation.</summary>
		AcousticAdaptation,
	}

	/// <summary>Where a step stands.</summary>
	public enum AdaptationOperationState
	{
		/// <summary>The step starts.</summary>
		Begin,
		/// <summary>The step runs.</summary>
		InProgress,
		/// <summary>The step succeeded.</summary>
		EndSuccessful,
		/// <summary>The step failed; the description tells why.</summary>
		EndFailed,
	}
}
