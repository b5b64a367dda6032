using System;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Helpers;
using Zentevik.GALNENIA.SpeechMagic.SmXAudioLib;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Helpers
{
	/// <summary>
	/// Handler of a closed engine dialog (training, audio setup).
	/// </summary>
	public delegate void DragonDialogHandler(RecognitionState state);

}

namespace Zentevik.GALNENIA.SpeechExec.Recognition
{
	/// <summary>
	/// Starts the recognition engine for a profile. Plainest form; the on-line recognition issue completes it.
	/// </summary>
	public static class RecognitionHelper
	{
		/// <summary>What the engine is started for.</summary>
		public enum InitializingFor
		{
			/// <summary>Live dictation.</summary>
			OnlineRecognition,
			/// <summary>Training the profile.</summary>
			TrainProfile
		}

		private static readonly SmXAudio _smAudio = new SmXAudio();

		/// <summary>The last error of a start.</summary>
		public static Exception LastException { get; set; }

		/// <summary>The localized text of the last error.</summary>
		public static string ErrorLocalizedMessage { get; set; }

		/// <summary>The audio object of the live dictation.</summary>
		public static SmXAudio SmAudio { get { return _smAudio; } }

		/// <summary>Starts the engine with the profile; false when it could not be started.</summary>
		public static bool InitializeDragonWithProgress(DragonProfile profile, InitializingFor reason)
		{
			LastException = new NotSupportedException("The recognition engine cannot be started here.");
			ErrorLocalizedMessage = LastException.Message;
			return false;
		}
	}
}
