using Zentevik.GALNENIA.SpeechExec.AudioManager.Enums;

namespace Zentevik.GALNENIA.SpeechExec.AudioManager
{
	/// <summary>
	/// Constants about SpeechMike devices.
	/// </summary>
	public static class SpeechMikeDevice
	{
		/// <summary>
		/// The device type that counts devices of every type.
		/// </summary>
		public const SpeechMikeDeviceType ANY_DEVICE_TYPE = SpeechMikeDeviceType.DEVICE_TYPE_ALL;
	}
}
