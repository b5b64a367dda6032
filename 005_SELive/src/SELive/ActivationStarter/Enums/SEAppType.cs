/*
 * Application kinds known to the starter: standard and Pro dictation and transcription.
 */
namespace SELive.ActivationStarter.Enums
{
	public enum SEAppType
	{
		Dictate,
		Transcribe,
		ProDictate,
		ProTranscribe
	}
}
