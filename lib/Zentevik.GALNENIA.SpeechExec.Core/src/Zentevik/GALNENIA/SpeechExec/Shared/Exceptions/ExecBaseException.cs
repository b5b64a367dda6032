using System;

namespace Zentevik.GALNENIA.SpeechExec.Shared.Exceptions
{
	/// <summary>
	/// The base of the exceptions of the shared UI pieces (e.g. the recorder's layout).
	/// </summary>
	[Serializable]
	public class ExecBaseException : Exception
	{
		/// <summary>
		/// Creates the exception with the given message.
		/// </summary>
		public ExecBaseException(string message) : base(message) { }
	}
}
