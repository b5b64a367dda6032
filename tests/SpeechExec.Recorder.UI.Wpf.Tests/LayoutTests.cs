/*
 * Tests the recorder's layout and enable rules without opening a dictation. It covers which menu
 * entries, separators and buttons show for the recorder and the player, and how separators hide
 * within a menu. It also covers setting entries that step audio settings, hotkey texts, and the
 * record-mode and UI-mode entries. Title texts, the enable rules for open, delete selection,
 * finish and special instruction, and time formatting are checked as well. The hotkey test sets a
 * list on MenuItemHotkeys.I and sets it back to null at the end.
 */
using System.Linq;
using SpExec.Common.Utility;
using SpExec.Functionality.Recorder;
using SpExec.Functionality.Recorder.Args;
using SpExec.Recorder.Types.Audio;
using SpExec.Recorder.Types.UI;
using SpExec.Recorder.UI.Wpf.Mvvm;
using SpExec.Recorder.UI.Wpf.Mvvm.Layout;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.AudioManager;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;

namespace SpeechExec.Recorder.UI.Wpf.Tests
{
	/// <summary>
	/// Menus, buttons, title texts and the enable rules, without an open dictation.
	/// </summary>
	public class LayoutTests
	{
		/// <summary>
		/// The second AudioManagerVM argument is the error displayer; it is null here because
		/// nothing is opened.
		/// </summary>
		private static LayoutVM Layout(bool isRecorder)
		{
			return new LayoutVM(new AudioManagerVM(new AudioManager { IsRecorder = isRecorder }, null));
		}

		private static int VisibleSeparators(MenuItemTool menu)
		{
			return menu.Children.Count(c => c.IsSeparator && c.IsVisible);
		}

		[Fact]
		public void PlayerHidesTheRecordingEntriesAndTheirSeparators()
		{
			var recorder = Layout(true);
			var player = Layout(false);

			Assert.True(recorder.GetMenuItem(RecorderMenuItem.RecordModeMenu).IsVisible);
			// The recorder's player menu shows 3 separators and the player's shows 2, because
			// hiding the recording entries also hides a separator.
			Assert.Equal(3, VisibleSeparators(recorder.MenuItems.GetItem(RecorderMenuItem.PlayerMenu)));
			Assert.False(player.GetMenuItem(RecorderMenuItem.Record).IsVisible);
			Assert.False(player.GetMenuItem(RecorderMenuItem.RecordModeMenu).IsVisible);
			Assert.Equal(2, VisibleSeparators(player.MenuItems.GetItem(RecorderMenuItem.PlayerMenu)));
			Assert.False(player.GetAudioButton(RecorderMenuItem.Record).IsVisible);
			Assert.True(player.GetAudioButton(RecorderMenuItem.Play).IsVisible);
		}

		[Fact]
		public void MenuSeparatorsAreHiddenAtTheEdgesAndWhenDoubled()
		{
			var a = new MenuItemTool(RecorderMenuItem.Play, new SpExec.Common.Tools.CommandTool(RecorderMenuItem.Play, "Play", new SpExec.Core.UI.Wpf.Mvvm.Foundation.RelayCommand(() => { })));
			var b = new MenuItemTool(RecorderMenuItem.Stop, new SpExec.Common.Tools.CommandTool(RecorderMenuItem.Stop, "Stop", new SpExec.Core.UI.Wpf.Mvvm.Foundation.RelayCommand(() => { })));
			var c = new MenuItemTool(RecorderMenuItem.Home, new SpExec.Common.Tools.CommandTool(RecorderMenuItem.Home, "Home", new SpExec.Core.UI.Wpf.Mvvm.Foundation.RelayCommand(() => { })));
			a.IsVisible = b.IsVisible = c.IsVisible = true;
			// Three single-entry groups, with separators only between visible groups. All visible
			// gives 2; hiding b leaves 1; hiding a as well leaves c alone, so 0. The menu itself
			// hides only once no entry is visible.
			var menu = new MenuItemTool(RecorderMenuItem.PlayerMenu, new[] { new MenuItemGroup(new[] { a }), new MenuItemGroup(new[] { b }), new MenuItemGroup(new[] { c }) });

			Assert.Equal(2, VisibleSeparators(menu));
			b.IsVisible = false;
			Assert.Equal(1, VisibleSeparators(menu));
			a.IsVisible = false;
			Assert.Equal(0, VisibleSeparators(menu));
			Assert.True(menu.IsVisible);
			c.IsVisible = false;
			Assert.False(menu.IsVisible);
		}

		[Fact]
		public void SettingEntriesStepTheAudioSettings()
		{
			var manager = new AudioManager { IsRecorder = false };
			var layout = new LayoutVM(new AudioManagerVM(manager, null));
			int volume = manager.AudioSettingsFeatures.Volume;

			// VolumeDecrease lowers the volume by 5, and the player hides the recording-volume
			// entry.
			layout.GetMenuItem(RecorderMenuItem.VolumeDecrease).CommandTool.Command.Execute(null);

			Assert.Equal(volume - 5, manager.AudioSettingsFeatures.Volume);
			Assert.False(layout.GetMenuItem(RecorderMenuItem.RecordingVolumeIncrease).IsVisible);
		}

		[Fact]
		public void HotkeyTextsComeFromTheHostsList()
		{
			var item = new HotkeyItem { ShortcutString = "Ctrl+F9" };
			item.Function.FuncID = enHotkeyableFunctionIDs.enuHFIDRecorderStart;
			// Only the recorder-start function gets a hotkey, so every other entry gives an empty
			// string.
			MenuItemHotkeys.I.SetHotkeyList(new[] { item });

			Assert.Equal("Ctrl+F9", MenuItemHotkeys.I.GetHotkeyString(RecorderMenuItem.Recording_Start));
			Assert.Equal(string.Empty, MenuItemHotkeys.I.GetHotkeyString(RecorderMenuItem.Recording_Stop));
			Assert.Equal(string.Empty, MenuItemHotkeys.I.GetHotkeyString(RecorderMenuItem.Play));
			MenuItemHotkeys.I.SetHotkeyList(null);
		}

		[Fact]
		public void RecordModeAndUIModeShowAsCheckedAndVisibleEntries()
		{
			var layout = Layout(true);
			// Insert is marked as going on, Overwrite is not, and the record mode menu takes
			// Insert's image.
			layout.GetMenuItem(RecorderMenuItem.Insert).CommandTool.Command.Execute(null);

			Assert.True(layout.GetMenuItem(RecorderMenuItem.Insert).CommandTool.IsGoingOn);
			Assert.False(layout.GetMenuItem(RecorderMenuItem.Overwrite).CommandTool.IsGoingOn);
			Assert.Equal(RecorderMenuItem.Insert, layout.GetMenuItem(RecorderMenuItem.RecordModeMenu).ImageId);
			Assert.Equal("Record mode", layout.GetMenuItem(RecorderMenuItem.RecordModeMenu).Text);

			// In compact mode the compact entry hides and the expanded entry shows, so only the
			// switch to the other mode is offered.
			layout.CompactModeCommand.Execute(null);
			Assert.Equal(UIMode.Compact, layout.UIMode);
			Assert.False(layout.GetMenuItem(RecorderMenuItem.CompactMode).IsVisible);
			Assert.True(layout.GetMenuItem(RecorderMenuItem.ExpandedMode).IsVisible);
		}

		[Theory]
		[InlineData(true, TitleBarTextStyle.MachineName, "a.wav", true, "SpeechExec Recorder - a.wav (read only)")]
		[InlineData(false, TitleBarTextStyle.MachineName, "a.wav", true, "SpeechExec Player - a.wav")]
		[InlineData(true, TitleBarTextStyle.CustomText, "a.wav", false, "SpeechExec Recorder - custom")]
		[InlineData(true, TitleBarTextStyle.MachineName, "", false, "SpeechExec Recorder")]
		public void TitleNamesModeFileAndReadOnly(bool isRecorder, TitleBarTextStyle style, string fileName, bool readOnly, string expected)
		{
			Assert.Equal(expected, new LayoutAssistant().GetTitleString(isRecorder, style, "custom", fileName, readOnly));
		}

		[Theory]
		[InlineData(TitleBarAdditionalInfoType.RemainingFraction, 30000, 120000, "25%")]
		[InlineData(TitleBarAdditionalInfoType.RemainingFraction, 5, 0, "100%")]
		[InlineData(TitleBarAdditionalInfoType.SecondsPlayed, 65000, 120000, "01:05")]
		[InlineData(TitleBarAdditionalInfoType.SecondsRemaining, 65000, 3730000, "-1:01:05")]
		[InlineData(TitleBarAdditionalInfoType.None, 1, 2, "")]
		public void AdditionalTitleShowsThePosition(TitleBarAdditionalInfoType type, int position, int length, string expected)
		{
			Assert.Equal(expected, new LayoutAssistant().GetAdditionalTitleString(type, position, length));
		}

		[Theory]
		[InlineData(AudioState.Closed, "x.wav", true)]
		[InlineData(AudioState.Stop, "x.wav", false)]
		[InlineData(AudioState.Closed, "", false)]
		public void OpenNeedsAPathAndNoOpenDictation(AudioState state, string path, bool expected)
		{
			Assert.Equal(expected, new RecorderFunctionality().IsOpenEnabled(new OpenCanExecuteArgs(state, path)));
		}

		[Theory]
		[InlineData(AudioState.Stop, 100, 500, true)]
		[InlineData(AudioState.Stop, 500, -1, false)]
		[InlineData(AudioState.Playing, 100, 500, false)]
		public void OnlyACompleteSelectionIsDeletedWhileStopped(AudioState state, int start, int end, bool expected)
		{
			Assert.Equal(expected, new RecorderFunctionality().IsDeleteSelectionEnabled(new SelectionCanExecuteArgs(state, start, end, false, true)));
		}

		[Theory]
		[InlineData(false, 0, 1000, true)]
		[InlineData(true, 999, 1000, false)]
		[InlineData(true, 1000, 1000, true)]
		public void FinishWaitsForTheEndWhenThePositionIsChecked(bool check, int position, int length, bool expected)
		{
			var args = new FinishCanExecuteArgs { ShouldCheckSoundPosition = check, SoundPosition = position, SoundLength = length };
			Assert.Equal(expected, new RecorderFunctionality().IsFinishEnabled(args));
		}

		[Theory]
		[InlineData(AudioState.Recording, false)]
		[InlineData(AudioState.MutePlaying, false)]
		[InlineData(AudioState.MuteRecording, true)]
		[InlineData(AudioState.Stop, true)]
		public void SpecialInstructionRecordingWaitsForOtherAudio(AudioState state, bool expected)
		{
			Assert.Equal(expected, new RecorderFunctionality().IsRecordSpecialInstructionEnabled(new SpecialInstructionCanExecuteArgs(state, true, false)));
		}

		[Fact]
		public void FormatterShowsHoursOnlyWhenNeeded()
		{
			var formatter = new Formatter();
			// 3599999 ms is one millisecond short of an hour, so no hours part appears and the
			// sub-second part is dropped.
			Assert.Equal("59:59", formatter.FormatSoundLength(3599999));
			Assert.Equal("00:00", formatter.FormatRemainingSoundLength(1000, 5000));
		}
	}
}
