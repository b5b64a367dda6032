namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition
{
	/// <summary>
	/// State of a dictation in the offline recognition queue (the RecognitionState column holds it as
	/// a number; the views filter on these numbers).
	/// </summary>
	public enum OfflineRecognitionState
	{
		/// <summary>Waits for recognition.</summary>
		Queued,
		/// <summary>Its audio is being prepared.</summary>
		Converting,
		/// <summary>The engine recognises it.</summary>
		Recognizing,
		/// <summary>Recognised; the document is written.</summary>
		Finished,
		/// <summary>The engine could not recognise it; ErrorMessage tells why.</summary>
		Rejected,
		/// <summary>Its recognition is being stopped.</summary>
		Canceling,
		/// <summary>The result is being written back.</summary>
		Synchronizing,
	}

	/// <summary>State of the queue as a whole.</summary>
	public enum OfflineRecognitionQueueState
	{
		/// <summary>Not started.</summary>
		Idle,
		/// <summary>Dictations are being recognised.</summary>
		Processing,
		/// <summary>Every queued dictation was handled.</summary>
		FinishedSuccessfully,
		/// <summary>The run ended on an unexpected error.</summary>
		FinishedWithError,
		/// <summary>The run stops.</summary>
		Aborting,
		/// <summary>The run was stopped.</summary>
		Aborted,
		/// <summary>The engine stopped answering.</summary>
		FinishedWithErrorDragonCrashed,
		/// <summary>The engine could not open the user profile.</summary>
		FinishedWithErrorDragonCannotOpenUser,
		/// <summary>Another program uses the engine.</summary>
		FinishedWithErrorDragonInUse,
	}

	/// <summary>How a running queue is stopped.</summary>
	public enum OfflineRecognitionQueueStopType
	{
		/// <summary>Not decided: the user is asked.</summary>
		Ask,
		/// <summary>At once; the current dictation goes back to the queue.</summary>
		Now,
		/// <summary>After the current dictation.</summary>
		WhenFinished,
	}

	/// <summary>The part of the queue a request is about.</summary>
	public enum OfflineRecognitionView
	{
		/// <summary>Queued and running dictations.</summary>
		Active,
		/// <summary>Recognised dictations.</summary>
		Finished,
		/// <summary>Rejected dictations.</summary>
		Rejected,
	}
}
