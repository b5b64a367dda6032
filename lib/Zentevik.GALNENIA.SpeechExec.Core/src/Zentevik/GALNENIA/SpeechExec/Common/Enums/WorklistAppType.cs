namespace Zentevik.GALNENIA.SpeechExec.Common.Enums
{
	/// <summary>
	/// The role the worklist application runs in.
	/// </summary>
	public enum WorklistAppType
	{
		/// <summary>Author (dictation) application.</summary>
		Author,
		/// <summary>Transcriptionist application.</summary>
		Transcriptionist,
		/// <summary>One application that plays both roles.</summary>
		Both
	}
}
