using System.Collections.Generic;
using System.ComponentModel;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Recognition.Adaptation.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation.EventHandling
{
	/// <summary>
	/// A progress report of an adaptation step. A handler sets Cancel to stop the operation; it stops
	/// at this report.
	/// </summary>
	public class AdaptationProgressEventArgs : CancelEventArgs
	{
		/// <summary>Creates the report.</summary>
		public AdaptationProgressEventArgs(AdaptationOperation operation, AdaptationOperationState operationState, string description, int progressValue)
		{
			Operation = operation;
			OperationState = operationState;
			Description = description;
			ProgressValue = progressValue;
		}

		/// <summary>The step.</summary>
		public AdaptationOperation Operation { get; private set; }
		/// <summary>Where the step stands.</summary>
		public AdaptationOperationState OperationState { get; private set; }
		/// <summary>Text for the user.</summary>
		public string Description { get; private set; }
		/// <summary>Progress of the step in percent.</summary>
		public int ProgressValue { get; private set; }
	}

	/// <summary>Progress of backing up a user profile.</summary>
	public class SaveDragonProfileProgressEventArgs : AdaptationProgressEventArgs
	{
		/// <summary>Creates the report.</summary>
		public SaveDragonProfileProgressEventArgs(AdaptationOperationState operationState, string description)
			: base(AdaptationOperation.SaveDragonUser, operationState, description, 0) { }
	}

	/// <summary>Progress of restoring a user profile from its backup.</summary>
	public class RestoreDragonProfileProgressEventArgs : AdaptationProgressEventArgs
	{
		/// <summary>Creates the report.</summary>
		public RestoreDragonProfileProgressEventArgs(AdaptationOperationState operationState, string description)
			: base(AdaptationOperation.RestoreDragonUser, operationState, description, 0) { }
	}

	/// <summary>Progress of adding words to a user profile.</summary>
	public class VocabularyExtensionProgressEventArgs : AdaptationProgressEventArgs
	{
		/// <summary>Creates the report.</summary>
		public VocabularyExtensionProgressEventArgs(AdaptationOperationState operationState, string description, int progressValue)
			: base(AdaptationOperation.WordsInsertToDragon, operationState, description, progressValue) { }
	}

	/// <summary>The end of an adaptation operation, with what it found.</summary>
	public class AdaptationFinishedEventArgs
	{
		/// <summary>Creates the report.</summary>
		public AdaptationFinishedEventArgs(AdaptationProgressType progressType, AdaptationFinishReason finishReason,
			Dictionary<string, string> unknownWords, Dictionary<DragonProfile, IDictationProperty[]> dictations)
		{
			ProgressType = progressType;
			FinishReason = finishReason;
			UnknownWords = unknownWords;
			Dictations = dictations ?? new Dictionary<DragonProfile, IDictationProperty[]>();
		}

		/// <summary>The operation.</summary>
		public AdaptationProgressType ProgressType { get; private set; }
		/// <summary>How it ended.</summary>
		public AdaptationFinishReason FinishReason { get; private set; }
		/// <summary>Unknown words found (written form → spoken form), null when none were looked for.</summary>
		public Dictionary<string, string> UnknownWords { get; private set; }
		/// <summary>The dictations the operation worked on, per profile.</summary>
		public Dictionary<DragonProfile, IDictationProperty[]> Dictations { get; private set; }
	}
}
