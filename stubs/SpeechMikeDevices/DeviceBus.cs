// Stand-in for the USB bus and the driver of the SpeechMike microphones and foot controls: which
// devices are plugged in, and what each one stores (button map, pedal map, settings). It keeps
// them in a small XML file, so a run or a test can plug in a SpeechMike, a foot control, none or
// two. The file path comes from DeviceBus.FilePath, else the environment variable
// SPEECHMIKE_DEVICES_FILE. No file (or no path) means no device is connected.
//
// <devices>
//   <device kind="FootControl" lfh="2330" vendor="2321" instance="1" firmware="258" serial="FC0001">
//     <pedal index="1" event="MaskRecord" />
//   </device>
//   <device kind="SpeechMike" lfh="3500" firmware="532" major="2" minor="14" serial="SM0001" encrypted="false">
//     <button id="Record" event="Record" barcode="false" />
//     <setting name="Trackball" value="true" />
//   </device>
// </devices>
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace SpeechMikeDevices
{
	/// <summary>
	/// The connected devices, read from and written to the device file.
	/// </summary>
	public static class DeviceBus
	{
		/// <summary>
		/// The environment variable that names the device file.
		/// </summary>
		public const string FileVariable = "SPEECHMIKE_DEVICES_FILE";

		/// <summary>
		/// The device file set by the host; null falls back to the environment variable.
		/// </summary>
		public static string FilePath { get; set; }

		/// <summary>
		/// The device file in use, or null.
		/// </summary>
		public static string CurrentFile
		{
			get { return FilePath ?? Environment.GetEnvironmentVariable(FileVariable); }
		}

		/// <summary>
		/// The devices plugged in now, in bus order. Read afresh on each call, so a device plugged
		/// in between two calls is seen by the second.
		/// </summary>
		public static List<UsbDevice> Devices()
		{
			string path = CurrentFile;
			if (String.IsNullOrEmpty(path) || !File.Exists(path))
			{
				return new List<UsbDevice>();
			}
			XElement root = XDocument.Load(path).Root;
			List<UsbDevice> list = new List<UsbDevice>();
			int index = 0;
			foreach (XElement e in root.Elements("device"))
			{
				list.Add(UsbDevice.FromXml(e, ++index));
			}
			return list;
		}

		/// <summary>
		/// The connected device with this instance id, or null.
		/// </summary>
		public static UsbDevice Find(int instanceId)
		{
			return Devices().FirstOrDefault(d => d.InstanceId == instanceId);
		}

		/// <summary>
		/// The first connected device with this LFH number, or null.
		/// </summary>
		public static UsbDevice FindByLfh(int lfh)
		{
			return Devices().FirstOrDefault(d => d.Lfh == lfh);
		}

		/// <summary>
		/// Writes what the device now stores back to the file (the device keeps it).
		/// </summary>
		public static void Store(UsbDevice device)
		{
			string path = CurrentFile;
			XDocument doc = XDocument.Load(path);
			List<XElement> elements = doc.Root.Elements("device").ToList();
			for (int i = 0; i < elements.Count; i++)
			{
				if (UsbDevice.FromXml(elements[i], i + 1).InstanceId == device.InstanceId)
				{
					elements[i].ReplaceWith(device.ToXml());
					doc.Save(path);
					return;
				}
			}
			throw new IOException("Device " + device.InstanceId + " is no longer connected.");
		}

		/// <summary>
		/// Plugs exactly these devices in (writes the device file).
		/// </summary>
		public static void Connect(string path, params UsbDevice[] devices)
		{
			new XDocument(new XElement("devices", devices.Select(d => d.ToXml()))).Save(path);
		}
	}

	/// <summary>
	/// One plugged-in device and what it stores.
	/// </summary>
	public class UsbDevice
	{
		/// <summary>"SpeechMike" or "FootControl".</summary>
		public string Kind = "SpeechMike";
		/// <summary>Model number (LFH).</summary>
		public int Lfh;
		/// <summary>USB vendor id.</summary>
		public int VendorId = 0x911;
		/// <summary>Driver instance id; the position on the bus when the file gives none.</summary>
		public int InstanceId;
		/// <summary>Firmware version as the device reports it (16 bits).</summary>
		public int Firmware;
		/// <summary>Firmware major / minor version (wireless devices).</summary>
		public int FirmwareMajor, FirmwareMinor;
		/// <summary>Serial number.</summary>
		public string Serial = "";
		/// <summary>True when the device hides its serial number.</summary>
		public bool SerialEncrypted;
		/// <summary>Button id → event name.</summary>
		public Dictionary<string, string> Buttons = new Dictionary<string, string>();
		/// <summary>Button ids that trigger the barcode scanner.</summary>
		public HashSet<string> BarcodeButtons = new HashSet<string>();
		/// <summary>Pedal index → event name.</summary>
		public Dictionary<int, string> Pedals = new Dictionary<int, string>();
		/// <summary>Setting name → value.</summary>
		public Dictionary<string, string> Settings = new Dictionary<string, string>();

		internal static UsbDevice FromXml(XElement e, int position)
		{
			UsbDevice d = new UsbDevice();
			d.Kind = (string)e.Attribute("kind") ?? d.Kind;
			d.Lfh = Int(e, "lfh", 0);
			d.VendorId = Int(e, "vendor", d.VendorId);
			d.InstanceId = Int(e, "instance", position);
			d.Firmware = Int(e, "firmware", 0);
			d.FirmwareMajor = Int(e, "major", 0);
			d.FirmwareMinor = Int(e, "minor", 0);
			d.Serial = (string)e.Attribute("serial") ?? "";
			d.SerialEncrypted = (bool?)e.Attribute("encrypted") ?? false;
			foreach (XElement b in e.Elements("button"))
			{
				d.Buttons[(string)b.Attribute("id")] = (string)b.Attribute("event");
				if ((bool?)b.Attribute("barcode") ?? false)
				{
					d.BarcodeButtons.Add((string)b.Attribute("id"));
				}
			}
			foreach (XElement p in e.Elements("pedal"))
			{
				d.Pedals[Int(p, "index", 0)] = (string)p.Attribute("event");
			}
			foreach (XElement s in e.Elements("setting"))
			{
				d.Settings[(string)s.Attribute("name")] = (string)s.Attribute("value");
			}
			return d;
		}

		internal XElement ToXml()
		{
			return new XElement("device",
				new XAttribute("kind", Kind), new XAttribute("lfh", Lfh), new XAttribute("vendor", VendorId),
				new XAttribute("instance", InstanceId), new XAttribute("firmware", Firmware),
				new XAttribute("major", FirmwareMajor), new XAttribute("minor", FirmwareMinor),
				new XAttribute("serial", Serial), new XAttribute("encrypted", SerialEncrypted ? "true" : "false"),
				Buttons.Select(b => new XElement("button", new XAttribute("id", b.Key), new XAttribute("event", b.Value),
					new XAttribute("barcode", BarcodeButtons.Contains(b.Key) ? "true" : "false"))),
				Pedals.OrderBy(p => p.Key).Select(p => new XElement("pedal", new XAttribute("index", p.Key), new XAttribute("event", p.Value))),
				Settings.Select(s => new XElement("setting", new XAttribute("name", s.Key), new XAttribute("value", s.Value))));
		}

		private static int Int(XElement e, string name, int fallback)
		{
			string text = (string)e.Attribute(name);
			if (String.IsNullOrEmpty(text))
			{
				return fallback;
			}
			return text.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
				? Int32.Parse(text.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture)
				: Int32.Parse(text, CultureInfo.InvariantCulture);
		}
	}
}
