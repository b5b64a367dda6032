namespace Zentevik.GALNENIA.SpeechExec.DictController
{
	/// <summary>
	/// Questions about dictation states.
	/// </summary>
	public static class Utilities
	{
		/// <summary>True when the dictation was sent to the transcription service.</summary>
		public static bool IsDictationSentForTS(enDictationState state)
		{
			return state == enDictationState.eSentForTranscriptionService;
		}

		/// <summary>True when the dictation was sent to the server's speech recognition.</summary>
		public static bool IsDictationSentForSpeechLiveSR(enDictationState state)
		{
			return state == enDictationState.eSentForSpeechRecognition;
		}
	}
}
