/*
 * Drives the wizard dialog through ShowWizard on the thread that Ui.Run creates. The answer
 * callback recognises FrmDialogWizard, clicks Next through reflection on private members and
 * changes page controls. Every other modal window, the message boxes, is closed with OK or the
 * given result. After the run, the tests check the returned result, the message texts seen and the
 * values written to the device file. CheckNumberOfDevices is also tested directly, both without
 * retry and with a Retry/Cancel loop.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.AudioManager.Enums;
using Zentevik.GALNENIA.SpeechExec.AudioManager.Exceptions;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard.Resources;

namespace Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard.Tests
{
	/// <summary>
	/// The wizard dialog, shown the way the worklist shows it, with Next / Finish clicked.
	/// </summary>
	public class WizardTests : DeviceTestBase
	{
		[Fact]
		public void FootControlWizard_FinishUploadsTheChosenPedalStyle()
		{
			// Pedals 1 to 4 are plugged as Record, Play, Rewind and Forward.
			Plug(FootControl(2330, "MaskRecord", "MaskPlay", "MaskRewind", "MaskForward"));
			enDevConfWizResult result = enDevConfWizResult.Error;
			List<string> boxes = Ui.Run(() => result = new DCWizard().ShowWizard(null, SpeechMikeDeviceType.DEVICE_TYPE_FOOTCONTROL), f =>
			{
				if (f is FrmDialogWizard)
				{
					// After the first Next, the page is expected to show the advanced style for
					// this layout. Choosing International and clicking twice more reaches Finish,
					// which uploads.
					Ui.Next(f);
					FootControlWizard page = Ui.Page<FootControlWizard>(f);
					Assert.True(Ui.Field<RadioButton>(page, "radPedalAdvanced").Checked);
					Ui.Field<RadioButton>(page, "radPedalInternational").Checked = true;
					Ui.Next(f);
					Ui.Next(f);
				}
				else
				{
					f.DialogResult = DialogResult.OK;
				}
			});

			Assert.Equal(enDevConfWizResult.Success, result);
			Assert.Equal(new[] { DevConfWizResources.MESSAGE_TEXT_TRANSFER_SUCCESSFUL_FOOTCONTROL }, boxes);
			// After the upload, pedal 1 holds MaskForward and pedal 4 holds MaskRecord. Reading
			// the style back gives AuthInternational because the author flag is true by default.
			Assert.Equal("MaskForward", Stored(2330).Pedals[1]);
			Assert.Equal("MaskRecord", Stored(2330).Pedals[4]);
			Assert.Equal(enFootControlPedalStyle.AuthInternational, new DCWizard().GetFootControlPedalStyle());
		}

		[Fact]
		public void SpeechMikeWizard_FinishUploadsButtonsAndSettingsWithTheSpeechMikeText()
		{
			// Record starts on Record and Trackball on true, so both changes made in the wizard
			// show up in the stored device.
			Plug(SpeechMike(3510, "<button id='Record' event='Record' /><setting name='Trackball' value='true' />"));
			enDevConfWizResult result = enDevConfWizResult.Error;
			List<string> boxes = Ui.Run(() => result = new DCWizard().ShowWizard(null, SpeechMikeDeviceType.DEVICE_TYPE_ALL), f =>
			{
				if (f is FrmDialogWizard)
				{
					SpeechMikeWizard page = Ui.Page<SpeechMikeWizard>(f);
					Ui.Next(f);
					// Sets the Record combo box, taken from the private m_buttonEvents map, to
					// Insert. It is expected to be stored as "Insert".
					Ui.Field<Dictionary<SpeechMikeButton, ComboBox>>(page, "m_buttonEvents")[SpeechMikeButton.Record].SelectedItem = SpeechMikeConfigurationEvent.Insert;
					Ui.Next(f);
					((CheckBox)Ui.Field<Dictionary<string, Control>>(page, "m_settings")["Trackball"]).Checked = false;
					Ui.Next(f);
					// Three Next clicks must reach the last page, so the fourth click is Finish.
					Assert.True(page.IsLastPage);
					Ui.Next(f);
				}
				else
				{
					f.DialogResult = DialogResult.OK;
				}
			});

			Assert.Equal(enDevConfWizResult.Success, result);
			Assert.Equal(new[] { DevConfWizResources.MESSAGE_TEXT_TRANSFER_SUCCESSFUL_SPEECHMIKE }, boxes);
			Assert.Equal("Insert", Stored(3510).Buttons["Record"]);
			Assert.Equal("false", Stored(3510).Settings["Trackball"]);
		}

		[Fact]
		public void FootControlWizard_IsRefusedUnderTerminalServices()
		{
			Plug(FootControl(2330));
			RunInTerminalServices();
			enDevConfWizResult result = enDevConfWizResult.Success;
			// The terminal-services refusal must show exactly one box and return Error.
			List<string> boxes = Ui.Run(() => result = new DCWizard().ShowWizard(null, SpeechMikeDeviceType.DEVICE_TYPE_FOOTCONTROL),
				f => f.DialogResult = DialogResult.OK);

			Assert.Equal(enDevConfWizResult.Error, result);
			Assert.Single(boxes);
		}

		[Theory]
		[InlineData(0, enDevConfWizResult.NoDeviceConnected)]
		[InlineData(1, enDevConfWizResult.Success)]
		[InlineData(2, enDevConfWizResult.TooManyDevicesConnected)]
		public void CheckNumberOfDevices_WithoutRetryReportsTheCount(int speechMikes, enDevConfWizResult expected)
		{
			// Zero plugs an empty devices element, and two plugs SpeechMikes 3500 and 3000.
			Plug(speechMikes == 0 ? "" : speechMikes == 1 ? SpeechMike(3500) : SpeechMike(3500) + SpeechMike(3000));
			Assert.Equal(expected, DCWizard.CheckNumberOfDevices(false, SpeechMikeDeviceType.DEVICE_TYPE_ALL));
		}

		[Fact]
		public void CheckNumberOfDevices_RetryCountsAgainAndCancelStops()
		{
			Plug();
			int answers = 0;
			enDevConfWizResult retried = enDevConfWizResult.Error;
			// The first count finds nothing, the retry finds two foot controls and the next retry
			// finds one, which succeeds without a box. That leaves exactly two message texts.
			List<string> boxes = Ui.Run(() => retried = DCWizard.CheckNumberOfDevices(true, SpeechMikeDeviceType.DEVICE_TYPE_FOOTCONTROL), f =>
			{
				// first none, then two foot controls, then one
				if (answers++ == 0) { Plug(FootControl(6212), FootControl(2330)); } else { Plug(FootControl(2330)); }
				f.DialogResult = DialogResult.Retry;
			});
			Assert.Equal(enDevConfWizResult.Success, retried);
			Assert.Equal(new[] { DevConfWizResources.ERR_MESSAGE_TEXT_NO_FOOTCONTROL_DEVICE, DevConfWizResources.ERR_MESSAGE_TEXT_TOO_MUCH_FOOTCONTROL_DEVICES }, boxes);

			Plug();
			enDevConfWizResult cancelled = enDevConfWizResult.Error;
			// With nothing plugged, answering the first box with Cancel must return Cancelled.
			Ui.Run(() => cancelled = DCWizard.CheckNumberOfDevices(true, SpeechMikeDeviceType.DEVICE_TYPE_ALL), f => f.DialogResult = DialogResult.Cancel);
			Assert.Equal(enDevConfWizResult.Cancelled, cancelled);
		}
	}
}
