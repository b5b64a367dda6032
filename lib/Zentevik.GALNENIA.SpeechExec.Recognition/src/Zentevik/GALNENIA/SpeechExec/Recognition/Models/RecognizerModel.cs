using System;
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Models
{
	/// <summary>
	/// State of a recognizer. Plainest form; the on-line recognition issue completes it.
	/// </summary>
	public class RecognizerModel
	{
		/// <summary>The recognition state.</summary>
		public RecognitionState RecognitionState { get; protected set; }
	}

	/// <summary>
	/// The live dictation recognizer. Plainest form; the on-line recognition issue completes it.
	/// </summary>
	public class OnlineRecognizerModel : RecognizerModel
	{
		private static readonly OnlineRecognizerModel _i = new OnlineRecognizerModel();

		/// <summary>The recognizer of the process.</summary>
		public static OnlineRecognizerModel I { get { return _i; } }

		/// <summary>Raised when the engine was started.</summary>
		public event EventHandler Initialized;
		/// <summary>Raised before the user profile changes.</summary>
		public event EventHandler PreviewUserChanged;
		/// <summary>Raised after the user profile changed.</summary>
		public event EventHandler UserChanged;
	}
}
