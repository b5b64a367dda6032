namespace SpExec.Common.Environment
{
	/// <summary>
	/// Level (edition) of an application.
	/// </summary>
	public enum ApplicationLevel
	{
		EndUser,
		AudioExecutive,
		Node,
		Start,
		Client,
		Enterprise,
		Premium,
		RemoteAuthor,
		/// <summary>The standard workstation editions (dictation and transcription).</summary>
		Workstation,
		/// <summary>The professional editions (dictation and transcription).</summary>
		Professional,
	}
}
