namespace SpExec.Common.Environment
{
	/// <summary>
	/// Role of an application: who uses it, or which side of a client/server set-up it is.
	/// </summary>
	public enum Role
	{
		Author,
		Typist,
		Server,
		Client,
		Dictation,
		ForTranscribers,
		StandardOfflineTranscriber,
	}
}
