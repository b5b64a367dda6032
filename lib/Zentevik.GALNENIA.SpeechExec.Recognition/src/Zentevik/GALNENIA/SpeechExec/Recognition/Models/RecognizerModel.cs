using System;
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Models
{
	/// <summary>
	/// State of a recognizer.
	/// </summary>
	public class RecognizerModel
	{
		/// <summary>The recognition state.</summary>
		public RecognitionState RecognitionState { get; protected set; }
	}

	/// <summary>
	/// The live dictation recognizer.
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

		/// <summary>The engine was started with a profile.</summary>
		public void OnInitialized()
		{
			EventHandler handler = Initialized;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		/// <summary>Sets the state the engine reports.</summary>
		public void SetRecognitionState(RecognitionState state)
		{
			RecognitionState = state;
		}
	}
}
