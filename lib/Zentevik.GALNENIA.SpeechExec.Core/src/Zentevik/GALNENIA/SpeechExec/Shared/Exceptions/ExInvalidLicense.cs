using System;

namespace Zentevik.GALNENIA.SpeechExec.Shared.Exceptions
{
	/// <summary>
	/// The licence of the program is missing or invalid; the program must not run.
	/// </summary>
	[Serializable]
	public class ExInvalidLicense : ExecBaseException
	{
		/// <summary>
		/// Creates the exception with the text shown to the user.
		/// </summary>
		public ExInvalidLicense(string message) : base(message) { }
	}
}
