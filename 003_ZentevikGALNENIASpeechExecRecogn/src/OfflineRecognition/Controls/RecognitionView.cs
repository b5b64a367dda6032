namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.OfflineRecognition.Controls
{
	/// <summary>The list the recognition queue panel shows.</summary>
	internal enum RecognitionView
	{
		/// <summary>Queued and running dictations.</summary>
		Active,
		/// <summary>Recognised dictations.</summary>
		Finished,
		/// <summary>Rejected dictations.</summary>
		Rejected,
		/// <summary>Dictations of the adaptation folder.</summary>
		Adaptation,
	}
}
