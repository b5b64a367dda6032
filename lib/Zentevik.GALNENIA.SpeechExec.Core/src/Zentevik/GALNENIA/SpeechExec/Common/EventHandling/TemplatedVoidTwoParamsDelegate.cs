namespace Zentevik.GALNENIA.SpeechExec.Common.EventHandling
{
	/// <summary>
	/// A call with two arguments and no result.
	/// </summary>
	public delegate void TemplatedVoidTwoParamsDelegate<TArg1, TArg2>(TArg1 arg1, TArg2 arg2);
}
