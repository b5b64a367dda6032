using System;

namespace Zentevik.GALNENIA.SpeechExec.Core.Exceptions
{
	/// <summary>
	/// An exception with a plain message for the log and a localized message for the user.
	/// </summary>
	[Serializable]
	public class SpeechExecLocalizedException : SpeechExecBaseException
	{
		/// <summary>
		/// Creates the exception with one message for the log and the user.
		/// </summary>
		public SpeechExecLocalizedException(string message)
			: this(message, message)
		{
		}

		/// <summary>
		/// Creates the exception with a log message and a message for the user.
		/// </summary>
		public SpeechExecLocalizedException(string message, string localizedMessage)
			: base(message)
		{
			LocalizedMessage = localizedMessage;
		}

		/// <summary>
		/// Creates the exception with a log message, a message for the user and the cause.
		/// </summary>
		public SpeechExecLocalizedException(string message, string localizedMessage, Exception innerException)
			: base(message, innerException)
		{
			LocalizedMessage = localizedMessage;
		}

		/// <summary>
		/// The message shown to the user.
		/// </summary>
		public virtual string LocalizedMessage { get; protected set; }
	}
}
