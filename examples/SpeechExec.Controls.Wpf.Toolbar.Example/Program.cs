using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Resources;
using System.Xml.Linq;
using SpExec.Common.Environment;
using SpExec.Common.Tools;
using SpExec.Controls.Wpf.Toolbar.ViewModels;
using SpExec.Functionality.Main;

namespace SpeechExec.Controls.Wpf.Toolbar.Example
{
	/// <summary>
	/// Builds the main toolbar model from a default and a user layout (DefaultToolbar.xml and
	/// UserToolbar.xml next to the program, or the two files given as arguments) and the texts of
	/// ToolbarTexts.resx, uses it as the worklist does, and prints it after each step.
	/// </summary>
	internal static class Program
	{
		private static int Main(string[] args)
		{
			string folder = AppDomain.CurrentDomain.BaseDirectory;
			string defaultXml = File.ReadAllText(args.Length > 0 ? args[0] : Path.Combine(folder, "DefaultToolbar.xml"));
			string userXml = File.ReadAllText(args.Length > 1 ? args[1] : Path.Combine(folder, "UserToolbar.xml"));

			// An end user's dictation (author) application with a trial licence.
			ApplicationInfo.I.Level = ApplicationLevel.EndUser;
			ApplicationInfo.I.Role = Role.Author;

			// Every functionality runs an action of the worklist; its id is its text key, "_" and a GUID.
			Dictionary<MainFunctionality, FunctionalityBinding> bindings = new Dictionary<MainFunctionality, FunctionalityBinding>();
			foreach (MainFunctionality functionality in Enum.GetValues(typeof(MainFunctionality)))
			{
				MainFunctionality f = functionality;
				bindings[f] = new FunctionalityBinding(f + "_" + Guid.NewGuid().ToString("N"), () => Console.WriteLine("  -> the worklist runs " + f));
			}
			ResourceManager texts = new ResourceManager("SpeechExec.Controls.Wpf.Toolbar.Example.ToolbarTexts", typeof(Program).Assembly);

			MainToolbarVM toolbar = new MainToolbarVM(bindings, userXml, defaultXml, texts, false, true);
			toolbar.InitializeDeviceDependentItemsVisibility(false, true, true);
			toolbar.InitializeLoginSettingsDependentItemsVisibility(true);
			Print("Main toolbar (trial licence, no DPM, microphone and foot control connected)", toolbar.Groups);

			Console.WriteLine("Enabling and pressing 'New dictation', recording is going on:");
			toolbar.SetFunctionalityEnabled(MainFunctionality.NEW_DICT, true);
			toolbar.SetFunctionalityChecked(MainFunctionality.FIDM_STARTSPEECHMIKERECORDING, true);
			if (toolbar[MainFunctionality.NEW_DICT].CommandTool.Command.CanExecute(null))
			{
				toolbar[MainFunctionality.NEW_DICT].CommandTool.Command.Execute(null);
			}

			// The cloud drive went offline: its tools are hidden for the moment, New dictation stays.
			foreach (MainFunctionality f in new[] { MainFunctionality.CLEAR_UPLOAD_QUEUE, MainFunctionality.GET_TRANSCRIPTION, MainFunctionality.SEND_TO_SPEECHLIVESR,
				MainFunctionality.SEND_TO_TS_TOOL, MainFunctionality.SEND_TO_TS_TIP, MainFunctionality.SEND_TO_ASR_TOOL })
			{
				toolbar.SetFunctionalityVisibilityTemporary(f, false);
			}
			Print("Cloud drive offline", toolbar.Groups);

			// The customizing dialog: show 'Progress mode', hide 'Send to transcription service'.
			ToolbarCustomizingVM customizing = new ToolbarCustomizingVM(toolbar.DefaultVisibilities) { Groups = toolbar.Groups };
			customizing.SettingChanged += delegate { Console.WriteLine("  (setting changed)"); };
			customizing.SelectedNotVisibleItem = toolbar[MainFunctionality.FIDM_PROGRESS_MODE];
			customizing.AddToVisibleCommand.Execute(null);
			customizing.SelectedVisibleItem = toolbar[MainFunctionality.SEND_TO_TS_TOOL];
			customizing.RemoveFromVisibleCommand.Execute(null);
			Console.WriteLine("Layout the worklist saves as the user's toolbar:");
			Console.WriteLine(new XElement("Toolbar", toolbar.Groups.Select(g => new XElement("Group", new XAttribute("Key", g.Name),
				g.Tools.Select(t => new XElement("Tool", new XAttribute("Functionality", t.ID), new XAttribute("Visible", t.IsVisible))))))
				.ToString().Replace("\n", "\n  ").Insert(0, "  "));

			customizing.ResetToStandardCommand.Execute(null);
			Print("After 'reset to standard' (no microphone of the counted models connected)", toolbar.Groups);

			FolderToolbarVM folderToolbar = new FolderToolbarVM(bindings, texts);
			folderToolbar.AddTool(MainFunctionality.OpenRecorderToSetCommandsFunctionalityGuid);
			folderToolbar.AddTool(MainFunctionality.NEW_DICT);
			folderToolbar.FunctionalityEnabledChanged(MainFunctionality.NEW_DICT, true);
			Console.WriteLine("Folder toolbar:");
			foreach (ButtonTool tool in folderToolbar.Buttons)
			{
				Console.WriteLine("  {0,-40} {1}", tool.Text, tool.CommandTool.Command.CanExecute(null) ? "enabled" : "disabled");
			}
			return 0;
		}

		private static void Print(string title, IEnumerable<Group> groups)
		{
			Console.WriteLine(title + ":");
			foreach (Group group in groups)
			{
				Console.WriteLine("  [{0}]{1}", group.Text, group.IsVisible ? "" : " (hidden)");
				foreach (ToolbarTool tool in group.Tools)
				{
					Console.WriteLine("    {0,-40} {1,-22} {2,-8} {3,-8}{4} {5}", tool.Text,
						tool.IsReallyVisible ? "shown" : tool.IsVisible ? "hidden for the moment" : "hidden",
						tool.CommandTool.Command.CanExecute(null) ? "enabled" : "disabled",
						tool.CommandTool.IsGoingOn ? "checked" : "",
						tool.IsCustomizable ? "" : " fixed",
						tool.GetType().Name);
				}
			}
		}
	}
}
