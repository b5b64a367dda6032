/*
 * Checks the customizing view model that edits a MainToolbarVM's tool visibility. It works through
 * the two selection lists, the add and remove commands and the reset to standard, and counts every
 * SettingChanged it raises. The view model shares the toolbar's groups, so each command's effect
 * is read back from the toolbar itself. The reset cases set ApplicationInfo.I and DeviceBus first,
 * so the device tools follow the role, admin mode and connected models.
 */
using System;
using System.IO;
using System.Linq;
using SpeechMikeDevices;
using SpExec.Common.Environment;
using SpExec.Controls.Wpf.Toolbar.ViewModels;
using SpExec.Functionality.Main;
using Xunit;

namespace SpeechExec.Controls.Wpf.Toolbar.Tests
{
	public class ToolbarCustomizingVMTests : IDisposable
	{
		/// <summary>
		/// Each test instance gets its own devices file. Dispose resets DeviceBus.FilePath and
		/// deletes the file.
		/// </summary>
		private readonly string _devices = Path.Combine(Path.GetTempPath(), "toolbar-devices-" + Guid.NewGuid().ToString("N") + ".xml");
		private readonly MainToolbarVM _toolbar;
		private readonly ToolbarCustomizingVM _customizing;
		private int _settingChanges;

		public ToolbarCustomizingVMTests()
		{
			ToolbarFixture fixture = new ToolbarFixture();
			// In group 0, Login is visible, NEW_DICT is hidden and BuyLicense is always visible.
			// Group 1 holds the five tools that the reset sets by device.
			_toolbar = new MainToolbarVM(fixture.Bindings, "", ToolbarFixture.Layout(
				"Login -NEW_DICT !BuyLicense|FIDM_STARTSPEECHMIKERECORDING FIDM_STARTSPEECHMIKEPLAYBACK FIDM_BUTTON_SEND FIDM_PROGRESS_MODE FIDM_ASRPROFILEMIGRATION"),
				fixture.Texts, false, false);
			// The view model takes the default visibilities and the toolbar's own Groups, so its
			// commands change the toolbar's tools directly.
			_customizing = new ToolbarCustomizingVM(_toolbar.DefaultVisibilities) { Groups = _toolbar.Groups };
			_customizing.SettingChanged += delegate { _settingChanges++; };
		}

		public void Dispose()
		{
			DeviceBus.FilePath = null;
			File.Delete(_devices);
		}

		[Fact]
		public void Selecting_InOneListClearsTheOther()
		{
			_customizing.SelectedVisibleItem = _toolbar[MainFunctionality.Login];

			// Selecting in the hidden list clears the visible selection, so only AddToVisible can
			// run.
			_customizing.SelectedNotVisibleItem = _toolbar[MainFunctionality.NEW_DICT];

			Assert.Null(_customizing.SelectedVisibleItem);
			Assert.True(_customizing.AddToVisibleCommand.CanExecute(null));
			Assert.False(_customizing.RemoveFromVisibleCommand.CanExecute(null));
		}

		[Fact]
		public void AddAndRemove_MoveTheSelectedToolAndReportTheChange()
		{
			_customizing.SelectedNotVisibleItem = _toolbar[MainFunctionality.NEW_DICT];
			_customizing.AddToVisibleCommand.Execute(null);
			_customizing.SelectedVisibleItem = _toolbar[MainFunctionality.Login];
			_customizing.RemoveFromVisibleCommand.Execute(null);

			Assert.True(_toolbar.GetFunctionalityVisibility(MainFunctionality.NEW_DICT));
			Assert.False(_toolbar.GetFunctionalityVisibility(MainFunctionality.Login));
			Assert.Null(_customizing.SelectedVisibleItem);
			// Each command raises SettingChanged once, giving 2, and removing a tool clears the
			// visible selection.
			Assert.Equal(2, _settingChanges);
		}

		[Fact]
		public void RemoveFromVisible_IsDisabledForAnAlwaysVisibleTool()
		{
			_customizing.SelectedVisibleItem = _toolbar[MainFunctionality.BuyLicense];

			// An always-visible tool cannot be removed, even when selected.
			Assert.False(_customizing.RemoveFromVisibleCommand.CanExecute(null));
		}

		[Theory]
		// level, role, admin mode, connected models -> start recording/playback, send button, progress mode, profile migration
		[InlineData(ApplicationLevel.EndUser, Role.Author, false, new[] { 612 }, true, false, false, false)]
		[InlineData(ApplicationLevel.EndUser, Role.Typist, false, new[] { 3621 }, false, true, false, false)]
		[InlineData(ApplicationLevel.AudioExecutive, Role.Author, false, new[] { 3500 }, false, false, true, true)]
		[InlineData(ApplicationLevel.AudioExecutive, Role.Typist, false, new int[0], false, false, false, true)]
		[InlineData(ApplicationLevel.AudioExecutive, Role.Author, true, new[] { 612, 3621 }, false, false, false, false)]
		public void ResetToStandard_SetsTheDefaultsAndTheDeviceToolsByRoleAdminModeAndDevices(ApplicationLevel level, Role role, bool isInAdminMode, int[] models,
			bool speechMikeTools, bool send, bool progress, bool migration)
		{
			ApplicationInfo.I.Level = level;
			ApplicationInfo.I.Role = role;
			// The connected models are set up under this test's file, and DeviceBus is pointed at
			// it before the reset reads the devices.
			DeviceBus.Connect(_devices, models.Select(m => new UsbDevice { Lfh = m }).ToArray());
			DeviceBus.FilePath = _devices;
			_customizing.IsInAdminMode = isInAdminMode;
			// Both tools are moved away from their defaults so the reset's effect shows.
			_toolbar.SetFunctionalityVisibility(MainFunctionality.Login, false);
			_toolbar.SetFunctionalityVisibility(MainFunctionality.NEW_DICT, true);

			_customizing.ResetToStandardCommand.Execute(null);

			// The reset restores group 0 to the default layout whatever was set before. In the
			// admin mode row, every device tool ends hidden even with models connected.
			Assert.Equal(new[] { true, false, true }, _toolbar.Groups[0].Tools.Select(t => t.IsVisible));
			Assert.Equal(new[] { speechMikeTools, speechMikeTools, send, progress, migration }, _toolbar.Groups[1].Tools.Select(t => t.IsVisible));
			// The whole reset raises SettingChanged once.
			Assert.Equal(1, _settingChanges);
		}
	}
}
