/*
 * Checks how MainToolbarVM builds groups and tools from a default layout and an optional user
 * layout. It also checks how the setters for visibility, enabled, checked and temporary hiding act
 * on those tools, and which tools device, login and licence settings drive. Build passes the
 * layouts through ToolbarFixture.Layout. In the tests, '|' separates groups, a space separates
 * tools, a leading '-' hides a tool and a leading '!' keeps it always visible. The static
 * ApplicationInfo.I is set before building where the level and role matter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SpExec.Common.Environment;
using SpExec.Controls.Wpf.Toolbar.ViewModels;
using SpExec.Functionality.Main;
using Xunit;

namespace SpeechExec.Controls.Wpf.Toolbar.Tests
{
	public class MainToolbarVMTests
	{
		/// <summary>
		/// These are the names of the tools that device settings drive, all in one visible group.
		/// </summary>
		private const string AllDeviceTools = "Login DictationShowError TranscriptionServerShowError SpeechMikeFullscreen FootControlSetting LaunchInterplayScriptLibrary";

		private readonly ToolbarFixture _fixture = new ToolbarFixture();

		private MainToolbarVM Build(string defaultLayout, string userLayout = "", bool resetWebDrive = false, bool trialOnly = false)
		{
			// An empty user layout is passed as an empty string rather than through Layout, which
			// the tests treat as having no user layout.
			return new MainToolbarVM(_fixture.Bindings, userLayout == "" ? "" : ToolbarFixture.Layout(userLayout),
				ToolbarFixture.Layout(defaultLayout), _fixture.Texts, resetWebDrive, trialOnly);
		}

		[Fact]
		public void Build_MakesTheGroupsAndToolsOfTheDefaultLayoutWithTheirTexts()
		{
			// Group texts are looked up under TOOLBAR_GROUP_G followed by the group's index.
			_fixture.Texts["TOOLBAR_GROUP_G0"] = "Account";
			_fixture.Texts["TOOLBAR_GROUP_G1"] = "Dictation";
			_fixture.Texts["KEY_NEW_DICT_DESCRIPTION"] = "Creates a dictation.";

			MainToolbarVM toolbar = Build("Login BuyLicense|NEW_DICT");

			Assert.Equal(new[] { "Account", "Dictation" }, toolbar.Groups.Select(g => g.Text));
			Assert.Equal(new[] { "_Login", "_BuyLicense" }, toolbar.Groups[0].Tools.Select(t => t.Text));
			Assert.Same(toolbar.Groups[1], toolbar[MainFunctionality.NEW_DICT].Group);
			// The tooltip is the text, a new line and the description when a description text
			// exists. Login has none, so its tooltip is its text alone.
			Assert.Equal("_NEW_DICT" + Environment.NewLine + "Creates a dictation.", toolbar[MainFunctionality.NEW_DICT].ToolTipText);
			Assert.Equal("_Login", toolbar[MainFunctionality.Login].ToolTipText);
		}

		[Theory]
		[InlineData(MainFunctionality.CLEAR_UPLOAD_QUEUE, typeof(WebDriveUploadsTool))]
		[InlineData(MainFunctionality.SEND_TO_TS_TOOL, typeof(WebDriveSendToTSTool))]
		[InlineData(MainFunctionality.SEND_TO_ASR_TOOL, typeof(WebDriveSendToTSTool))]
		[InlineData(MainFunctionality.SEND_TO_TS_TIP, typeof(TemporaryHideableTool))]
		[InlineData(MainFunctionality.NEW_DICT, typeof(TemporaryHideableTool))]
		[InlineData(MainFunctionality.Login, typeof(ToolbarTool))]
		public void Build_GivesEachFunctionalityItsToolClass(MainFunctionality functionality, Type toolClass)
		{
			// The enum name doubles as the layout entry, so each case lays out a single tool.
			MainToolbarVM toolbar = Build(functionality.ToString());

			Assert.IsType(toolClass, toolbar[functionality]);
		}

		[Theory]
		[InlineData("Login", "-Login", false, false)]
		[InlineData("-Login", "NEW_DICT", false, false)]
		[InlineData("NEW_DICT", "-NEW_DICT", true, true)]
		[InlineData("CLEAR_UPLOAD_QUEUE", "-CLEAR_UPLOAD_QUEUE", true, true)]
		[InlineData("SEND_TO_TS_TOOL", "-SEND_TO_TS_TOOL", true, false)]
		public void Build_TakesVisibilityFromTheUserLayoutElseTheDefaultAndTheWebDriveReset(string defaultTool, string userTool, bool resetWebDrive, bool expected)
		{
			MainToolbarVM toolbar = Build(defaultTool, userTool, resetWebDrive);

			Assert.Equal(expected, toolbar.Groups[0].Tools[0].IsVisible);
		}

		[Theory]
		[InlineData(true, true)]
		[InlineData(false, false)]
		public void Build_PinsBuyLicenseVisibleForATrialLicence(bool trialOnly, bool expected)
		{
			MainToolbarVM toolbar = Build("-BuyLicense", "", false, trialOnly);

			// With a trial licence, BuyLicense stays visible and always visible despite being
			// hidden in the layout and by this call; otherwise the call hides it.
			toolbar.SetFunctionalityVisibility(MainFunctionality.BuyLicense, false);

			Assert.Equal(expected, toolbar.GetFunctionalityVisibility(MainFunctionality.BuyLicense));
			Assert.Equal(expected, toolbar[MainFunctionality.BuyLicense].IsAlwaysVisible);
		}

		[Fact]
		public void SetFunctionalityEnabled_EnablesTheCommandThatRunsTheBinding()
		{
			MainToolbarVM toolbar = Build("NEW_DICT Login");
			System.Windows.Input.ICommand command = toolbar[MainFunctionality.NEW_DICT].CommandTool.Command;
			int changes = 0;
			command.CanExecuteChanged += delegate { changes++; };
			Assert.False(command.CanExecute(null));

			toolbar.SetFunctionalityEnabled(MainFunctionality.NEW_DICT, true);
			// BuyLicense is not in this layout, so enabling it has no effect, and
			// GetFunctionalityEnabled stays false for it.
			toolbar.SetFunctionalityEnabled(MainFunctionality.BuyLicense, true);
			toolbar.SetFunctionalityChecked(MainFunctionality.NEW_DICT, true);
			command.Execute(null);

			// Enabling NEW_DICT raises CanExecuteChanged exactly once, and Login, never enabled,
			// stays disabled.
			Assert.Equal(1, changes);
			Assert.True(command.CanExecute(null));
			Assert.False(toolbar.GetFunctionalityEnabled(MainFunctionality.Login));
			Assert.False(toolbar.GetFunctionalityEnabled(MainFunctionality.BuyLicense));
			// The checked state shows as IsGoingOn on the command tool, and Execute runs the bound
			// functionality once.
			Assert.True(toolbar[MainFunctionality.NEW_DICT].CommandTool.IsGoingOn);
			Assert.Equal(MainFunctionality.NEW_DICT, Assert.Single(_fixture.Executed));
		}

		[Fact]
		public void SetFunctionalityVisibilityTemporary_HidesOnlyTemporaryHideableToolsAndKeepsTheirVisibility()
		{
			MainToolbarVM toolbar = Build("NEW_DICT|Login|!GET_TRANSCRIPTION");

			// Only NEW_DICT is a TemporaryHideableTool here, so Login ignores the temporary hide.
			// GET_TRANSCRIPTION's group is expected to stay visible.
			toolbar.SetFunctionalityVisibilityTemporary(MainFunctionality.NEW_DICT, false);
			toolbar.SetFunctionalityVisibilityTemporary(MainFunctionality.Login, false);
			toolbar.SetFunctionalityVisibilityTemporary(MainFunctionality.GET_TRANSCRIPTION, false);

			// A temporary hide clears IsReallyVisible but keeps the visibility the getter reports.
			Assert.False(toolbar[MainFunctionality.NEW_DICT].IsReallyVisible);
			Assert.True(toolbar.GetFunctionalityVisibility(MainFunctionality.NEW_DICT));
			// The first group holds only NEW_DICT, so it becomes invisible while that tool is
			// hidden and visible again once it is shown.
			Assert.Equal(new[] { false, true, true }, toolbar.Groups.Select(g => g.IsVisible));

			toolbar.SetFunctionalityVisibilityTemporary(MainFunctionality.NEW_DICT, true);
			Assert.True(toolbar.Groups[0].IsVisible);
		}

		[Theory]
		// level, role, DPM, SpeechMike, foot control -> error buttons, full screen, foot control, script library (null: left as laid out)
		[InlineData(ApplicationLevel.EndUser, Role.Author, false, false, true, false, null, true, false)]
		[InlineData(ApplicationLevel.EndUser, Role.Server, true, false, false, true, false, false, false)]
		[InlineData(ApplicationLevel.AudioExecutive, Role.Client, false, false, false, null, null, false, null)]
		[InlineData(ApplicationLevel.AudioExecutive, Role.Server, false, false, true, false, null, null, null)]
		public void InitializeDeviceDependentItemsVisibility_FollowsTheDevicesForLevelAndRole(ApplicationLevel level, Role role, bool dpm, bool speechMike, bool footControl,
			bool? errors, bool? fullscreen, bool? foot, bool? scripts)
		{
			ApplicationInfo.I.Level = level;
			ApplicationInfo.I.Role = role;
			MainToolbarVM toolbar = Build(AllDeviceTools);

			toolbar.InitializeDeviceDependentItemsVisibility(dpm, speechMike, footControl);

			AssertDriven(toolbar, MainFunctionality.DictationShowError, errors);
			AssertDriven(toolbar, MainFunctionality.TranscriptionServerShowError, errors);
			AssertDriven(toolbar, MainFunctionality.SpeechMikeFullscreen, fullscreen);
			AssertDriven(toolbar, MainFunctionality.FootControlSetting, foot);
			AssertDriven(toolbar, MainFunctionality.LaunchInterplayScriptLibrary, scripts);
		}

		private static void AssertDriven(MainToolbarVM toolbar, MainFunctionality functionality, bool? expected)
		{
			// A null expectation means the tool keeps its laid-out visibility, which is true since
			// no entry in AllDeviceTools starts with '-', and stays customizable. A driven value
			// also makes the tool non-customizable.
			Assert.Equal(expected ?? true, toolbar.GetFunctionalityVisibility(functionality));
			Assert.Equal(expected == null, toolbar[functionality].IsCustomizable);
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void InitializeLoginSettingsDependentItemsVisibility_ShowsAndOffersLoginOnlyWhenEnabled(bool isLoginEnabled)
		{
			MainToolbarVM toolbar = Build("Login");

			toolbar.InitializeLoginSettingsDependentItemsVisibility(isLoginEnabled);

			// The login setting decides both whether the tool shows and whether the user may
			// customize it.
			Assert.Equal(isLoginEnabled, toolbar.GetFunctionalityVisibility(MainFunctionality.Login));
			Assert.Equal(isLoginEnabled, toolbar[MainFunctionality.Login].IsCustomizable);
		}

		[Fact]
		public void CurrentVisibilities_RestoresSavedVisibilitiesExceptTheDeviceDrivenOnes()
		{
			MainToolbarVM toolbar = Build("Login NEW_DICT|DictationShowError");
			Dictionary<MainFunctionality, bool> saved = toolbar.CurrentVisibilities;
			// NEW_DICT is removed from the saved set and every remaining entry is set to false.
			saved.Remove(MainFunctionality.NEW_DICT);
			foreach (MainFunctionality f in saved.Keys.ToList())
			{
				saved[f] = false;
			}
			toolbar.SetFunctionalityVisibility(MainFunctionality.NEW_DICT, false);

			// Login takes its saved false. NEW_DICT, absent from the set, keeps the false set just
			// above, and DictationShowError stays true despite its saved false.
			toolbar.CurrentVisibilities = saved;

			Assert.Equal(new Dictionary<MainFunctionality, bool>
			{
				{ MainFunctionality.Login, false }, { MainFunctionality.NEW_DICT, false }, { MainFunctionality.DictationShowError, true }
			}, toolbar.CurrentVisibilities);
		}

		[Fact]
		public void WebDriveSendToTSTool_ShowsTheDescriptionOnlyWhileTheAdditionalToolTipIsRequired()
		{
			_fixture.Texts["KEY_SEND_TO_TS_TOOL_DESCRIPTION"] = "Switch the service on first.";
			WebDriveSendToTSTool tool = (WebDriveSendToTSTool)Build("SEND_TO_TS_TOOL")[MainFunctionality.SEND_TO_TS_TOOL];
			List<string> changed = new List<string>();
			tool.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

			string plain = tool.ToolTipText;
			// Setting the flag appends the description text on a new line and raises
			// PropertyChanged for ToolTipText.
			tool.IsAdditionalToolTipRequired = true;

			Assert.Equal("_SEND_TO_TS_TOOL", plain);
			Assert.Equal("_SEND_TO_TS_TOOL" + Environment.NewLine + "Switch the service on first.", tool.ToolTipText);
			Assert.Contains("ToolTipText", changed);
		}
	}
}
