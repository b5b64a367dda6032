using System;
using DragonEngine;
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
	/// Starts the recognition engine for a profile.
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
			Trace.LogEnter("RecognitionHelper", "InitializeDragonWithProgress", "{0}, {1}", profile, reason);
			try
			{
				SingletonManager.DragonWrapper.OpenUser(profile);
				LastException = null;
				ErrorLocalizedMessage = null;
				Models.OnlineRecognizerModel.I.OnInitialized();
				return true;
			}
			catch (EngineException e)
			{
				if (e.Fault == EngineFault.CannotOpenUser)
				{
					ProfileRestoreException restore = new ProfileRestoreException(Resources.RecognitionErrorStrings.DRAGON_CAN_NOT_OPEN_USER_ERROR, false, e);
					LastException = restore;
					ErrorLocalizedMessage = restore.LocalizedMessage;
				}
				else
				{
					LastException = e;
					ErrorLocalizedMessage = e.Message;
				}
				return false;
			}
		}
	}
}
