using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using SpeechMikeDevices;
using Zentevik.GALNENIA.SpeechExec.AudioManager.Enums;

namespace Zentevik.GALNENIA.SpeechExec.AudioManager
{
	/// <summary>
	/// The product's access to the connected SpeechMike microphones and foot controls: counts,
	/// device info, button and pedal maps, and device settings.
	/// </summary>
	public class SpeechMikeManager
	{
		/// <summary>
		/// The error code the device driver gives for an unknown or unplugged device.
		/// </summary>
		public const int E_INVALID_DEVICE_ID = unchecked((int)0x80040010);

		private const string KIND_FOOTCONTROL = "FootControl";
		private const string KIND_SPEECHMIKE = "SpeechMike";

		private static readonly SpeechMikeManager m_instance = new SpeechMikeManager();

		private SpeechMikeManager()
		{
		}

		/// <summary>
		/// The one manager.
		/// </summary>
		public static SpeechMikeManager I
		{
			get { return m_instance; }
		}

		/// <summary>
		/// Number of connected devices of the type.
		/// </summary>
		public int GetNumberOfDevices(SpeechMikeDeviceType deviceType)
		{
			Trace.LogEnter("SpeechMikeManager", "GetNumberOfDevices");
			List<UsbDevice> devices = DeviceBus.Devices();
			switch (deviceType)
			{
				case SpeechMikeDeviceType.DEVICE_TYPE_ALL:
					return devices.Count;
				case SpeechMikeDeviceType.DEVICE_TYPE_SPEECHMIKE:
					return devices.Count(d => d.Kind == KIND_SPEECHMIKE);
				case SpeechMikeDeviceType.DEVICE_TYPE_FOOTCONTROL:
					return devices.Count(d => d.Kind == KIND_FOOTCONTROL);
				case SpeechMikeDeviceType.LFH_0612:
					return devices.Count(d => d.Lfh == 612);
				case SpeechMikeDeviceType.LFH_3621:
					return devices.Count(d => d.Lfh == 3621);
				default:
					return 0;
			}
		}

		/// <summary>
		/// Info of the device at this position among all connected devices; null when there is
		/// none.
		/// </summary>
		public SpeechMikeDeviceInfo GetDeviceInfo(int index)
		{
			Trace.LogEnter("SpeechMikeManager", "GetDeviceInfo");
			List<UsbDevice> devices = DeviceBus.Devices();
			if (index < 0 || index >= devices.Count)
			{
				return null;
			}
			UsbDevice d = devices[index];
			return new SpeechMikeDeviceInfo
			{
				LFHNumber = d.Lfh,
				InstanceID = d.InstanceId,
				VendorID = d.VendorId,
				FirmwareVersion = d.Firmware,
				FirmwareVersionMajor = d.FirmwareMajor,
				FirmwareVersionMinor = d.FirmwareMinor,
				SerialNumber = d.Serial,
				SerialNumberEncrypted = d.SerialEncrypted,
				DeviceType = d.Kind == KIND_FOOTCONTROL ? SpeechMikeDeviceType.DEVICE_TYPE_FOOTCONTROL : SpeechMikeDeviceType.DEVICE_TYPE_SPEECHMIKE
			};
		}

		/// <summary>
		/// The event the button of the SpeechMike sends; NoEvent when none is set.
		/// </summary>
		public SpeechMikeConfigurationEvent GetButtonEvent(int instanceID, SpeechMikeButton button)
		{
			string name;
			if (!GetSpeechMike(instanceID).Buttons.TryGetValue(button.ToString(), out name))
			{
				return SpeechMikeConfigurationEvent.NoEvent;
			}
			return (SpeechMikeConfigurationEvent)Enum.Parse(typeof(SpeechMikeConfigurationEvent), name);
		}

		/// <summary>
		/// Makes the button of the SpeechMike send the event.
		/// </summary>
		public void SetButtonEvent(int instanceID, SpeechMikeButton button, SpeechMikeConfigurationEvent configEvent)
		{
			Trace.LogEnter("SpeechMikeManager", "SetButtonEvent");
			UsbDevice device = GetSpeechMike(instanceID);
			device.Buttons[button.ToString()] = configEvent.ToString();
			DeviceBus.Store(device);
		}

		/// <summary>
		/// True when the button of the SpeechMike triggers the barcode scanner.
		/// </summary>
		public bool IsBarcodeTriggerEnabledForButton(int instanceID, SpeechMikeButton button)
		{
			return GetSpeechMike(instanceID).BarcodeButtons.Contains(button.ToString());
		}

		/// <summary>
		/// Lets the button of the SpeechMike trigger the barcode scanner, or stops it.
		/// </summary>
		public void EnableBarcodeTriggerForButton(int instanceID, SpeechMikeButton button, bool enable)
		{
			Trace.LogEnter("SpeechMikeManager", "EnableBarcodeTriggerForButton");
			UsbDevice device = GetSpeechMike(instanceID);
			if (!device.Buttons.ContainsKey(button.ToString()))
			{
				device.Buttons[button.ToString()] = SpeechMikeConfigurationEvent.NoEvent.ToString();
			}
			if (enable)
			{
				device.BarcodeButtons.Add(button.ToString());
			}
			else
			{
				device.BarcodeButtons.Remove(button.ToString());
			}
			DeviceBus.Store(device);
		}

		/// <summary>
		/// The settings of the SpeechMike; null when no such device is connected.
		/// </summary>
		public SpeechMikeDeviceConfiguration GetDeviceConfiguration(int instanceID)
		{
			Trace.LogEnter("SpeechMikeManager", "GetDeviceConfiguration");
			UsbDevice device = DeviceBus.Find(instanceID);
			if (device == null || device.Kind != KIND_SPEECHMIKE)
			{
				return null;
			}
			return new SpeechMikeDeviceConfiguration(instanceID, device.Settings);
		}

		/// <summary>
		/// Writes the settings to the SpeechMike (called by UploadConfiguration).
		/// </summary>
		internal void WriteDeviceSettings(int instanceID, IDictionary<string, string> values)
		{
			UsbDevice device = GetSpeechMike(instanceID);
			foreach (KeyValuePair<string, string> value in values)
			{
				device.Settings[value.Key] = value.Value;
			}
			DeviceBus.Store(device);
		}

		/// <summary>
		/// What the pedal (1 to 4) of the foot control sends; NoEvent when nothing is set.
		/// </summary>
		public SpeechMikeControlDeviceEvent GetFootControlPedalMessage(SpeechMikeDeviceID deviceID, int pedal)
		{
			Trace.LogEnter("SpeechMikeManager", "GetFootControlPedalMessage");
			string name;
			if (!GetFootControl(deviceID).Pedals.TryGetValue(pedal, out name))
			{
				return SpeechMikeControlDeviceEvent.NoEvent;
			}
			return (SpeechMikeControlDeviceEvent)Enum.Parse(typeof(SpeechMikeControlDeviceEvent), name);
		}

		/// <summary>
		/// Makes the pedal (1 to 4) of the foot control send the event.
		/// </summary>
		public void SetFootControlPedalMessage(SpeechMikeDeviceID deviceID, int pedal, SpeechMikeControlDeviceEvent pedalEvent)
		{
			Trace.LogEnter("SpeechMikeManager", "SetFootControlPedalMessage");
			UsbDevice device = GetFootControl(deviceID);
			device.Pedals[pedal] = pedalEvent.ToString();
			DeviceBus.Store(device);
		}

		/// <summary>
		/// The LFH number of the foot control model.
		/// </summary>
		public static int GetFootControlLFHNumber(SpeechMikeDeviceID deviceID)
		{
			switch (deviceID)
			{
				case SpeechMikeDeviceID.FootControl2310:
					return 6212;
				case SpeechMikeDeviceID.FootControl2320:
					return 6220;
				default:
					return 2330;
			}
		}

		private static UsbDevice GetSpeechMike(int instanceID)
		{
			UsbDevice device = DeviceBus.Find(instanceID);
			if (device == null || device.Kind != KIND_SPEECHMIKE)
			{
				throw new COMException("Invalid device id " + instanceID + ".", E_INVALID_DEVICE_ID);
			}
			return device;
		}

		private static UsbDevice GetFootControl(SpeechMikeDeviceID deviceID)
		{
			int lfh = GetFootControlLFHNumber(deviceID);
			UsbDevice device = DeviceBus.FindByLfh(lfh);
			if (device == null || device.Kind != KIND_FOOTCONTROL)
			{
				throw new COMException("No foot control LFH" + lfh + " connected.", E_INVALID_DEVICE_ID);
			}
			return device;
		}
	}
}
