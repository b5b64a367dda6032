namespace Zentevik.GALNENIA.SpeechExec.AudioManager
{
	/// <summary>
	/// What a connected dictation device tells about itself.
	/// </summary>
	public class SpeechMikeDeviceInfo
	{
		/// <summary>Model number (LFH).</summary>
		public int LFHNumber { get; set; }

		/// <summary>Driver instance id, used by the configuration calls.</summary>
		public int InstanceID { get; set; }

		/// <summary>USB vendor id.</summary>
		public int VendorID { get; set; }

		/// <summary>Firmware version as one 16-bit number (0x0214 is 02.14).</summary>
		public int FirmwareVersion { get; set; }

		/// <summary>Firmware major version (wireless devices).</summary>
		public int FirmwareVersionMajor { get; set; }

		/// <summary>Firmware minor version (wireless devices).</summary>
		public int FirmwareVersionMinor { get; set; }

		/// <summary>Serial number.</summary>
		public string SerialNumber { get; set; }

		/// <summary>True when the device hides its serial number.</summary>
		public bool SerialNumberEncrypted { get; set; }

		/// <summary>SpeechMike or foot control.</summary>
		public Enums.SpeechMikeDeviceType DeviceType { get; set; }
	}
}
