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
	}
}
