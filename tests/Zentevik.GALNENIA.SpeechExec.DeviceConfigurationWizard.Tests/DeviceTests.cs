/*
 * Exercises the DCWizard calls that open no wizard pages. Each test writes its devices to its own
 * device file through Plug, calls one method and reads the result back through Stored or the
 * return value. The base class resets the author flag and any terminal-services registration
 * around every test, so the tests do not depend on each other. Only the unknown-model reset runs
 * through Ui.Run, because it is expected to raise a message box that must be closed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.AudioManager.Exceptions;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;

namespace Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard.Tests
{
	/// <summary>
	/// The calls without wizard pages: reset, pedal style, device info and the model checks.
	/// </summary>
	public class DeviceTests : DeviceTestBase
	{
		[Fact]
		public void ResetDevice_SetsTheModelDefaults()
		{
			// The plugged device starts with non-default values (Record on Stop, Trackball off,
			// LowPowerMode on), so the assertions below can only pass if the reset overwrote them.
			Plug(SpeechMike(3520, "<button id='Record' event='Stop' /><setting name='Trackball' value='false' /><setting name='LowPowerMode' value='true' />"));

			Assert.Equal(enDevConfWizResult.Success, new DCWizard().ResetDevice());

			// The expected defaults for LFH 3520 are: Record on Record, Trigger on BarcodeScan and
			// listed as a barcode button, Trackball "true", LowPowerMode "false" and MotionControl
			// "1".
			Assert.Equal("Record", Stored(3520).Buttons["Record"]);
			Assert.Equal("BarcodeScan", Stored(3520).Buttons["Trigger"]);
			Assert.Contains("Trigger", Stored(3520).BarcodeButtons);
			Assert.Equal("true", Stored(3520).Settings["Trackball"]);
			Assert.Equal("false", Stored(3520).Settings["LowPowerMode"]);
			Assert.Equal("1", Stored(3520).Settings["MotionControl"]);
			// Checks that the static device configuration table resolves this model by its LFH
			// number.
			Assert.Equal(3520, DCWizard.DeviceConfiguration.Device.FindByLFH(3520).LFH);
		}

		[Fact]
		public void ResetDevice_SetsTheWirelessSettingsOfAnAir()
		{
			// No button or setting elements are plugged, so the wireless values asserted next can
			// only come from the reset.
			Plug(SpeechMike(3000));
			Assert.Equal(enDevConfWizResult.Success, new DCWizard().ResetDevice());
			Assert.Equal("5", Stored(3000).Settings["SleepModeTime"]);
			Assert.Equal("60", Stored(3000).Settings["OORDisconnectTimeoutSec"]);
		}

		[Fact]
		public void ResetDevice_UnderTerminalServicesKeepsTheButtonsAndMotionControl()
		{
			Plug(SpeechMike(3500, "<button id='Record' event='Stop' /><setting name='Trackball' value='false' />"));
			// Registers a WinApiFunctionality whose IsRunningInTerminalServices is true; Dispose
			// unregisters it again.
			RunInTerminalServices();

			Assert.Equal(enDevConfWizResult.Success, new DCWizard().ResetDevice());

			// Under a remote session Record keeps its Stop event, but Trackball is still expected
			// to be reset to "true".
			Assert.Equal("Stop", Stored(3500).Buttons["Record"]);
			Assert.Equal("true", Stored(3500).Settings["Trackball"]);
			Assert.Equal("0", Stored(3500).Settings["MotionControl"]);
		}

		[Fact]
		public void ResetDevice_OfAnUnknownModelSaysSo()
		{
			Plug(SpeechMike(4711));
			enDevConfWizResult result = enDevConfWizResult.Success;
			// The reset runs on an STA thread, and every modal window is closed with OK. The
			// returned list holds the texts of the message boxes, of which exactly one is
			// expected.
			List<string> boxes = Ui.Run(() => result = new DCWizard().ResetDevice(), f => f.DialogResult = DialogResult.OK);
			Assert.Equal(enDevConfWizResult.UnknownLFHNumber, result);
			Assert.Single(boxes);
		}

		/// <summary>
		/// Each row is an LFH, the pedal events in order from index 1, the author flag and the
		/// expected style. The same 6220 layout yields different styles depending on the author
		/// flag.
		/// </summary>
		[Theory]
		[InlineData(6212, "MaskRewind,MaskPlay,MaskFastForward", true, enFootControlPedalStyle.AuthHandsFreeModeNoRec)]
		[InlineData(6220, "MaskRewind,MaskPlay,MaskFastForward", true, enFootControlPedalStyle.AuthHandsFreeModeWithAux)]
		[InlineData(6220, "MaskRewind,MaskPlay,MaskRecord", false, enFootControlPedalStyle.TranHandsFreeModeWithAux)]
		[InlineData(6220, "MaskStop,MaskPlay,MaskRecord", true, enFootControlPedalStyle.Custom)]
		[InlineData(2330, "MaskPlay,MaskNoEvent,MaskRewind,MaskFastForward", false, enFootControlPedalStyle.TranClassic)]
		[InlineData(2330, "MaskFastForward,MaskPlayStopToggle,MaskRewind,MaskForward", false, enFootControlPedalStyle.TranAdvancedA)]
		public void GetFootControlPedalStyle_ReadsThePedalsOfTheConnectedModel(int lfh, string pedals, bool author, enFootControlPedalStyle expected)
		{
			// a SpeechMike plugged in before the foot control must not be taken for it
			Plug(SpeechMike(3500), FootControl(lfh, pedals.Replace("MaskNoEvent", "NoEvent").Split(',')));
			// The base class sets this back to true in its constructor and in Dispose.
			AppType.I.IsAuthor = author;
			Assert.Equal(expected, new DCWizard().GetFootControlPedalStyle());
		}

		[Fact]
		public void GetFootControlPedalStyle_RefusesOtherFootControlsAndCounts()
		{
			// Model 6210 is a foot control but is expected to have no pedal styles.
			Plug(FootControl(6210));
			Assert.Throws<PedalSettingsNotAvailableException>(() => new DCWizard().GetFootControlPedalStyle());
			Plug(SpeechMike(3500));
			// With only a SpeechMike plugged, Assert.Throws requires the thrown type to be exactly
			// Exception, not a subclass.
			Assert.Throws<Exception>(() => new DCWizard().GetFootControlPedalStyle());
		}

		/// <summary>
		/// 532 is 0x0214, hence "02.14". When major and minor are given they are joined as "2.5",
		/// and encrypted='true' replaces the serial with "Encrypted".
		/// </summary>
		[Theory]
		[InlineData("<device kind='SpeechMike' lfh='3500' firmware='532' serial='S-1' />", "02.14", "SpeechMike Premium (LFH3500)", "S-1")]
		[InlineData("<device kind='SpeechMike' lfh='3000' major='2' minor='5' serial='S-2' encrypted='true' />", "2.5", "SpeechMike Air (LFH3000)", "Encrypted")]
		public void GetDeviceInfo_GivesFirmwareNameAndSerial(string device, string firmware, string name, string serial)
		{
			Plug(device);
			DeviceInfo info;
			Assert.Equal(enDevConfWizResult.Success, new DCWizard().GetDeviceInfo(out info));
			Assert.Equal(firmware, info.FirmwareVersion);
			Assert.Equal(name, info.DeviceName);
			Assert.Equal(serial, info.SerialNumber);
		}

		[Theory]
		[InlineData(3500, true, false)]
		[InlineData(3000, true, false)]
		[InlineData(6212, false, true)]
		[InlineData(2330, false, true)]
		[InlineData(4711, false, false)]
		public void IsSpeechMikeOrFootControl_ByLFH(int lfh, bool speechMike, bool footControl)
		{
			// The model checks work from the LFH number alone, so no device is plugged. 4711 is
			// expected to be neither kind.
			DCWizard wizard = new DCWizard();
			Assert.Equal(speechMike, wizard.IsSpeechMikeDevice(lfh));
			Assert.Equal(footControl, wizard.IsFootControlDevice(lfh));
		}
	}
}
