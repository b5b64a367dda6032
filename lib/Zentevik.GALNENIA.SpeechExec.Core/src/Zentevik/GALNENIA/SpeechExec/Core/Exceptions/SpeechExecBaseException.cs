using System;

namespace Zentevik.GALNENIA.SpeechExec.Core.Exceptions
{
	/// <summary>
	/// The base of the product's own exceptions.
	/// </summary>
	[Serializable]
	public class SpeechExecBaseException : Exception
	{
		/// <summary>
		/// Creates the exception with the default message.
		/// </summary>
		public SpeechExecBaseException() { }

		/// <summary>
		/// Creates the exception with the given message.
		/// </summary>
		public SpeechExecBaseException(string message) : base(message) { }

		/// <summary>
		/// Creates the exception with the given message and inner exception.
		/// </summary>
		public SpeechExecBaseException(string message, Exception innerException) : base(message, innerException) { }
	}
}
