/*
 * Checks that tools added to the folder toolbar become always-visible buttons that show their
 * texts and run their binding only once enabled.
 */
using System.Linq;
using SpExec.Common.Tools;
using SpExec.Controls.Wpf.Toolbar.ViewModels;
using SpExec.Functionality.Main;
using Xunit;

namespace SpeechExec.Controls.Wpf.Toolbar.Tests
{
	public class FolderToolbarVMTests
	{
		[Fact]
		public void AddTool_AddsAlwaysVisibleButtonsThatRunOnceEnabled()
		{
			ToolbarFixture fixture = new ToolbarFixture();
			fixture.Texts["TEXT_RECORDER_SETTINGS"] = "Recorder settings";
			FolderToolbarVM folderToolbar = new FolderToolbarVM(fixture.Bindings, fixture.Texts);

			folderToolbar.AddTool(MainFunctionality.OpenRecorderToSetCommandsFunctionalityGuid);
			folderToolbar.AddTool(MainFunctionality.NEW_DICT);
			// Only NEW_DICT is enabled, so the loop below runs only its command, and Executed
			// records exactly one call.
			folderToolbar.FunctionalityEnabledChanged(MainFunctionality.NEW_DICT, true);
			ButtonTool[] buttons = folderToolbar.Buttons.Cast<ButtonTool>().ToArray();
			foreach (ButtonTool button in buttons)
			{
				if (button.CommandTool.Command.CanExecute(null))
				{
					button.CommandTool.Command.Execute(null);
				}
			}

			// The recorder settings tool takes its text from Texts. NEW_DICT has no text set, so
			// the expected text is its name with a leading underscore.
			Assert.Equal(new[] { "Recorder settings", "_NEW_DICT" }, buttons.Select(b => b.Text));
			Assert.All(buttons, b => Assert.True(((ToolbarTool)b).IsAlwaysVisible && b.IsVisible));
			Assert.Equal(MainFunctionality.NEW_DICT, Assert.Single(fixture.Executed));
		}
	}
}
