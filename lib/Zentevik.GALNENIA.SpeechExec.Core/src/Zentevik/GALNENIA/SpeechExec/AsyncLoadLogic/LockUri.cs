namespace Zentevik.GALNENIA.SpeechExec.AsyncLoadLogic
{
	/// <summary>
	/// The key under which an asynchronous load locks one resource, named by its URI. Callers
	/// name the type (the carousel's STAsyncLock alias) but use none of its members yet.
	/// </summary>
	public sealed class LockUri
	{
	}
}
