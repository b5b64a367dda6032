namespace Zentevik.GALNENIA.SpeechExec.Common.EventHandling
{
	/// <summary>
	/// A call without argument or result.
	/// </summary>
	public delegate void VoidDelegate();

	/// <summary>
	/// A call with one argument and no result.
	/// </summary>
	public delegate void TemplatedVoidDelegate<TArg>(TArg arg);

	/// <summary>
	/// A call without argument that returns a result.
	/// </summary>
	public delegate TRes TemplatedEmptyDelegate<TRes>();

	/// <summary>
	/// A call with one argument that returns a result.
	/// </summary>
	public delegate TRes TemplatedDelegate<TArg, TRes>(TArg arg);
}
