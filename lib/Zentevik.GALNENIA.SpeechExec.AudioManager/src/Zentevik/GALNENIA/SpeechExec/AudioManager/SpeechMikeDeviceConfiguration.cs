using System;
using System.Collections.Generic;
using System.Globalization;
using Zentevik.GALNENIA.SpeechExec.AudioManager.Enums;

namespace Zentevik.GALNENIA.SpeechExec.AudioManager
{
	/// <summary>
	/// The settings of one SpeechMike, read from the device. Changes stay here until
	/// UploadConfiguration writes them all to the device.
	/// </summary>
	public class SpeechMikeDeviceConfiguration
	{
		private readonly int m_iInstanceID;

		internal SpeechMikeDeviceConfiguration(int instanceID, IDictionary<string, string> values)
		{
			m_iInstanceID = instanceID;
			ScrollWheel = Flag(values, "ScrollWheel", true);
			ScrollWheelVolume = Flag(values, "ScrollWheelVolume", false);
			Trackball = Flag(values, "Trackball", true);
			SwitchClicks = Flag(values, "SwitchClicks", false);
			LowPowerMode = Flag(values, "LowPowerMode", false);
			Lock = Flag(values, "Lock", false);
			DynamicTrackball = Flag(values, "DynamicTrackball", false);
			Haptical = Flag(values, "Haptical", false);
			AcousticalWarning = Flag(values, "AcousticalWarning", false);
			TrackballSpeed = (SpeechMikeTrackballSpeed)Number(values, "TrackballSpeed", (int)SpeechMikeTrackballSpeed.Normal);
			BarcodeMode = (SpeechMikeBarcodeMode)Number(values, "BarcodeMode", (int)SpeechMikeBarcodeMode.BARCODE_MODE_HIDEVENT);
			PickAndDrop = Number(values, "PickAndDrop", 0);
			SleepModeTime = Number(values, "SleepModeTime", 0);
			SwitchOffTime = Number(values, "SwitchOffTime", 0);
			OORDisconnectTimeoutSec = Number(values, "OORDisconnectTimeoutSec", 0);
			MotionControl = (SpeechMikeMotionControl)Number(values, "MotionControl", 0);
		}

		/// <summary>Instance id of the device.</summary>
		public int InstanceID { get { return m_iInstanceID; } }

		/// <summary>Scroll wheel on.</summary>
		public bool ScrollWheel { get; set; }
		/// <summary>Scroll wheel sets the volume.</summary>
		public bool ScrollWheelVolume { get; set; }
		/// <summary>Trackball on.</summary>
		public bool Trackball { get; set; }
		/// <summary>Button clicks suppressed.</summary>
		public bool SwitchClicks { get; set; }
		/// <summary>Low power mode.</summary>
		public bool LowPowerMode { get; set; }
		/// <summary>Settings locked on the device.</summary>
		public bool Lock { get; set; }
		/// <summary>Dynamic trackball (cursor) speed.</summary>
		public bool DynamicTrackball { get; set; }
		/// <summary>Haptic warning.</summary>
		public bool Haptical { get; set; }
		/// <summary>Acoustic warning.</summary>
		public bool AcousticalWarning { get; set; }
		/// <summary>Trackball speed.</summary>
		public SpeechMikeTrackballSpeed TrackballSpeed { get; set; }
		/// <summary>Barcode scan mode.</summary>
		public SpeechMikeBarcodeMode BarcodeMode { get; set; }
		/// <summary>Pick-and-drop delay.</summary>
		public int PickAndDrop { get; set; }
		/// <summary>Minutes to sleep mode (wireless).</summary>
		public int SleepModeTime { get; set; }
		/// <summary>Minutes to switch off (wireless).</summary>
		public int SwitchOffTime { get; set; }
		/// <summary>Seconds out of range before disconnecting (wireless).</summary>
		public int OORDisconnectTimeoutSec { get; set; }
		/// <summary>Microphone motion control.</summary>
		public SpeechMikeMotionControl MotionControl { get; set; }

		/// <summary>
		/// The settings as name → value, the way the device stores them.
		/// </summary>
		internal Dictionary<string, string> ToValues()
		{
			Dictionary<string, string> v = new Dictionary<string, string>();
			v["ScrollWheel"] = Text(ScrollWheel);
			v["ScrollWheelVolume"] = Text(ScrollWheelVolume);
			v["Trackball"] = Text(Trackball);
			v["SwitchClicks"] = Text(SwitchClicks);
			v["LowPowerMode"] = Text(LowPowerMode);
			v["Lock"] = Text(Lock);
			v["DynamicTrackball"] = Text(DynamicTrackball);
			v["Haptical"] = Text(Haptical);
			v["AcousticalWarning"] = Text(AcousticalWarning);
			v["TrackballSpeed"] = ((int)TrackballSpeed).ToString(CultureInfo.InvariantCulture);
			v["BarcodeMode"] = ((int)BarcodeMode).ToString(CultureInfo.InvariantCulture);
			v["PickAndDrop"] = PickAndDrop.ToString(CultureInfo.InvariantCulture);
			v["SleepModeTime"] = SleepModeTime.ToString(CultureInfo.InvariantCulture);
			v["SwitchOffTime"] = SwitchOffTime.ToString(CultureInfo.InvariantCulture);
			v["OORDisconnectTimeoutSec"] = OORDisconnectTimeoutSec.ToString(CultureInfo.InvariantCulture);
			v["MotionControl"] = ((int)MotionControl).ToString(CultureInfo.InvariantCulture);
			return v;
		}

		/// <summary>
		/// Writes every setting to the device. Throws a COMException (invalid device id) when the
		/// device was unplugged.
		/// </summary>
		public void UploadConfiguration()
		{
			Trace.LogEnter("SpeechMikeDeviceConfiguration", "UploadConfiguration");
			SpeechMikeManager.I.WriteDeviceSettings(m_iInstanceID, ToValues());
		}

		private static string Text(bool value)
		{
			return value ? "true" : "false";
		}

		private static bool Flag(IDictionary<string, string> values, string name, bool fallback)
		{
			string text;
			return values.TryGetValue(name, out text) ? Boolean.Parse(text) : fallback;
		}

		private static int Number(IDictionary<string, string> values, string name, int fallback)
		{
			string text;
			return values.TryGetValue(name, out text) ? Int32.Parse(text, CultureInfo.InvariantCulture) : fallback;
		}
	}
}
