namespace Zentevik.GALNENIA.SpeechExec.AudioManager.Enums
{
	/// <summary>
	/// Which devices a count or a wizard is about.
	/// </summary>
	public enum SpeechMikeDeviceType
	{
		/// <summary>No particular type: counts nothing.</summary>
		DEVICE_TYPE_UNKNOWN,
		/// <summary>Every dictation device.</summary>
		DEVICE_TYPE_ALL,
		/// <summary>SpeechMike microphones.</summary>
		DEVICE_TYPE_SPEECHMIKE,
		/// <summary>Foot controls.</summary>
		DEVICE_TYPE_FOOTCONTROL,
		/// <summary>Devices of model LFH 0612.</summary>
		LFH_0612,
		/// <summary>Devices of model LFH 3621.</summary>
		LFH_3621
	}
}
