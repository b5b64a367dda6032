using System;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.AudioManager.Enums;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard;

namespace Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard.Example
{
	/// <summary>
	/// Calls the device configuration wizard the way the worklist program does.
	///   Example.exe [--devices FILE] [--transcriptionist] COMMAND
	///   wizard footcontrol|speechmike|all [newuser]   show the wizard (prints the result)
	///   reset                                         reset the SpeechMike to its model defaults
	///   pedalstyle                                    print the foot control pedal style
	///   info                                          print firmware, name and serial number
	///   check footcontrol|speechmike|all [noretry]    check that exactly one device is connected
	///   is-speechmike LFH / is-footcontrol LFH        print whether the model is one
	/// The connected devices are the ones in FILE (or SPEECHMIKE_DEVICES_FILE).
	/// </summary>
	internal static class Program
	{
		[STAThread]
		private static int Main(string[] args)
		{
			int i = 0;
			for (; i < args.Length && args[i].StartsWith("--"); i++)
			{
				if (args[i] == "--devices")
				{
					Environment.SetEnvironmentVariable("SPEECHMIKE_DEVICES_FILE", args[++i]);
				}
				else if (args[i] == "--transcriptionist")
				{
					AppType.I.IsAuthor = false;
				}
			}
			if (i >= args.Length)
			{
				Console.Error.WriteLine("usage: Example.exe [--devices FILE] [--transcriptionist] wizard|reset|pedalstyle|info|check|is-speechmike|is-footcontrol ...");
				return 2;
			}
			Application.EnableVisualStyles();
			string command = args[i];
			string arg = i + 1 < args.Length ? args[i + 1] : "all";
			DCWizard wizard = new DCWizard();
			wizard.ReInitializeAudioControl += () => Console.WriteLine("ReInitializeAudioControl");
			switch (command)
			{
				case "wizard":
					Console.WriteLine(wizard.ShowWizard(null, DeviceType(arg), Array.IndexOf(args, "newuser") > i));
					return 0;
				case "reset":
					Console.WriteLine(wizard.ResetDevice());
					return 0;
				case "pedalstyle":
					Console.WriteLine(wizard.GetFootControlPedalStyle());
					return 0;
				case "info":
					DeviceInfo info;
					Console.WriteLine(wizard.GetDeviceInfo(out info));
					Console.WriteLine("Firmware: " + info.FirmwareVersion);
					Console.WriteLine("Device:   " + info.DeviceName);
					Console.WriteLine("Serial:   " + info.SerialNumber);
					return 0;
				case "check":
					Console.WriteLine(DCWizard.CheckNumberOfDevices(Array.IndexOf(args, "noretry") < 0, DeviceType(arg)));
					return 0;
				case "is-speechmike":
					Console.WriteLine(wizard.IsSpeechMikeDevice(Int32.Parse(arg)));
					return 0;
				case "is-footcontrol":
					Console.WriteLine(wizard.IsFootControlDevice(Int32.Parse(arg)));
					return 0;
				default:
					Console.Error.WriteLine("unknown command " + command);
					return 2;
			}
		}

		private static SpeechMikeDeviceType DeviceType(string name)
		{
			switch (name)
			{
				case "footcontrol":
					return SpeechMikeDeviceType.DEVICE_TYPE_FOOTCONTROL;
				case "speechmike":
					return SpeechMikeDeviceType.DEVICE_TYPE_SPEECHMIKE;
				default:
					return SpeechMikeDeviceType.DEVICE_TYPE_ALL;
			}
		}
	}
}
