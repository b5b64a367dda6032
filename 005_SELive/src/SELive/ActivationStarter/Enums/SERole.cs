/*
 * Role the application runs in, either dictation or transcription.
 */
namespace SELive.ActivationStarter.Enums
{
	public enum SERole
	{
		Dictation,
		Transcription
	}
}
