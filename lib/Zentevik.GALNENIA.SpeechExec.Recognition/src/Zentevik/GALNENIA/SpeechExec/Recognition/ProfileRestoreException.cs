using System;

namespace Zentevik.GALNENIA.SpeechExec.Recognition
{
	/// <summary>
	/// The engine's user profile could not be opened or restored. A fatal one stops the work; the
	/// others are warnings the user is shown.
	/// </summary>
	public class ProfileRestoreException : Exception
	{
		/// <summary>Creates the exception.</summary>
		public ProfileRestoreException(string localizedMessage, bool isFatalError, Exception innerException = null)
			: base(localizedMessage, innerException)
		{
			LocalizedMessage = localizedMessage;
			IsFatalError = isFatalError;
		}

		/// <summary>The text for the user.</summary>
		public string LocalizedMessage { get; private set; }

		/// <summary>Whether the work cannot go on.</summary>
		public bool IsFatalError { get; private set; }
	}

	/// <summary>The recognition engine does not answer.</summary>
	public class DragonNotRespondingException : Exception
	{
		/// <summary>Creates the exception.</summary>
		public DragonNotRespondingException(string message) : base(message) { }
	}
}
