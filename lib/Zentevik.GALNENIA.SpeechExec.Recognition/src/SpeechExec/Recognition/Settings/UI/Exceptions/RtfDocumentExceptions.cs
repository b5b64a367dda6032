using System;

namespace SpeechExec.Recognition.Settings.UI.Exceptions
{
	/// <summary>
	/// The RTF document of a dictation does not exist.
	/// </summary>
	public class RtfDocumentNotFoundException : Exception
	{
		/// <summary>Creates the exception for the document path.</summary>
		public RtfDocumentNotFoundException(string rtfFilePath) : base(string.Format("The document {0} was not found.", rtfFilePath))
		{
			RtfFilePath = rtfFilePath;
		}

		/// <summary>The document path.</summary>
		public string RtfFilePath { get; private set; }
	}

	/// <summary>
	/// The RTF document of a dictation cannot be read as RTF.
	/// </summary>
	public class RtfDocumentNotValidException : Exception
	{
		/// <summary>Creates the exception for the document path.</summary>
		public RtfDocumentNotValidException(string rtfFilePath) : base(string.Format("The document {0} is not a valid RTF document.", rtfFilePath))
		{
			RtfFilePath = rtfFilePath;
		}

		/// <summary>The document path.</summary>
		public string RtfFilePath { get; private set; }
	}
}
