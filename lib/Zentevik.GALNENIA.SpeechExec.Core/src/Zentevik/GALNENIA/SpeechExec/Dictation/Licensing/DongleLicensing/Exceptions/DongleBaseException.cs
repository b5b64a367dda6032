using System;
using Zentevik.GALNENIA.SpeechExec.Core.Exceptions;

namespace Zentevik.GALNENIA.SpeechExec.Dictation.Licensing.DongleLicensing.Exceptions
{
	/// <summary>
	/// A smart-key licence operation failed; the message is shown to the user.
	/// </summary>
	[Serializable]
	public class DongleBaseException : SpeechExecLocalizedException
	{
		/// <summary>Creates the exception with the text for the user.</summary>
		public DongleBaseException(string message) : base(message, message) { }
	}
}
