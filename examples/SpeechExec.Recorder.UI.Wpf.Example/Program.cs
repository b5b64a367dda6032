using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using SpExec.Functionality.Execution;
using SpExec.Recorder.Types.Audio;
using SpExec.Recorder.Types.UI;
using SpExec.Recorder.UI.Wpf.Mvvm;
using SpExec.Recorder.UI.Wpf.Mvvm.Layout;
#if WINDOW
using SpExec.Recorder.UI.Wpf.Windows;
#endif
using Zentevik.GALNENIA.SpeechExec.AudioManager;

namespace SpeechExec.Recorder.UI.Wpf.Example
{
	/// <summary>
	/// Builds the recorder as the worklist does: an AudioManager, the AudioManagerVM and LayoutVM on it,
	/// and the RecorderVM the window binds to. Then records a dictation (overwrite, then an insert and a
	/// spoken instruction), plays it, saves it and prints what the window would show. With "--window"
	/// (on Windows) it shows the recorder window on the same view models.
	/// Usage: SpeechExec.Recorder.UI.Wpf.Example [dictation.wav] [--window]
	/// </summary>
	internal static class Program
	{
		[STAThread]
		private static int Main(string[] args)
		{
			string path = args.FirstOrDefault(a => !a.StartsWith("--")) ?? Path.Combine(Path.GetTempPath(), "recorder_example.wav");
			var audioManager = new AudioManager { IsRecorder = true, IsCancelVisible = true };
			var errors = new ConsoleErrorDisplayer();
			var audioVM = new AudioManagerVM(audioManager, errors) { IsDisplayingErrorMessages = true };
			var layoutVM = new LayoutVM(audioVM);
			var recorderVM = new RecorderVM(audioVM, layoutVM);
			audioVM.TitleBarAdditionalInfoType = TitleBarAdditionalInfoType.SecondsPlayed;
			audioVM.CommandExecuting += e => Console.WriteLine("host told: " + e);

#if WINDOW
			if (args.Contains("--window"))
			{
				return ShowWindow(recorderVM, path);
			}
#endif

			audioVM.FilePath = path;
			Run("Open", audioVM.OpenCommand);
			Console.WriteLine("opened {0}: {1} ms, state {2}", audioVM.FilePath, audioVM.SoundLength, audioVM.State);
			if (audioVM.State == AudioState.Closed)
			{
				Console.WriteLine("{0} could not be opened", path);
				return 1;
			}

			Record(audioVM, 1500);
			audioVM.SoundPosition = 500;
			audioVM.RecordModeCommand.Execute(RecordMode.Insert);
			Record(audioVM, 700);
			audioVM.SoundPosition = 200;
			Run("RecordSpokenInstruction", audioVM.RecordSpokenInstructionCommand);
			Thread.Sleep(300);
			Run("RecordSpokenInstruction", audioVM.RecordSpokenInstructionCommand);
			Run("RecordIndexMarker", audioVM.RecordIndexMarkerCommand);
			Console.WriteLine("length {0} ({1}), {2} spoken instruction(s), {3} index marker(s)",
				audioVM.SoundLength, audioVM.SoundLengthFormatted, audioVM.NumberOfSpokenInstructions, audioVM.NumberOfIndexMarkers);

			Run("Home", audioVM.HomeCommand);
			Run("Play", audioVM.PlayCommand);
			Thread.Sleep(600);
			Console.WriteLine("playing: position {0} ({1}), title \"{2}\"", audioVM.SoundPosition, audioVM.SoundPositionFormatted, audioVM.Title);
			Run("FastForward", audioVM.FastForwardCommand);
			while (audioVM.State != AudioState.Stop)
			{
				Thread.Sleep(50);
			}
			Console.WriteLine("stopped at the end: {0} of {1}", audioVM.SoundPosition, audioVM.SoundLength);

			PrintMenu(layoutVM.MenuItems, "");
			var volumeUp = layoutVM.GetMenuItem(RecorderMenuItem.VolumeIncrease);
			int volume = audioManager.AudioSettingsFeatures.Volume;
			volumeUp.CommandTool.Command.Execute(null);
			Console.WriteLine("{0}: volume {1} -> {2}", volumeUp.Text, volume, audioManager.AudioSettingsFeatures.Volume);
			Console.WriteLine("buttons: " + string.Join(" ", layoutVM.AudioButtons.Where(b => b.IsVisible).Select(b => b.Text + (b.CommandTool.Command.CanExecute(null) ? "" : "(off)"))));

			errors.Shown = false;
			Run("Save", audioVM.SaveCommand);
			if (errors.Shown)
			{
				Console.WriteLine("{0} could not be saved", path);
				return 1;
			}
			Console.WriteLine("saved {0}: {1} bytes", path, new FileInfo(path).Length);
			Run("Finish", audioVM.FinishCommand);
			Console.WriteLine("state after finish: {0}", audioVM.State);
			return 0;
		}

		private static void Record(AudioManagerVM audioVM, int milliseconds)
		{
			Run("Record", audioVM.RecordCommand);
			Console.WriteLine("recording ({0}, {1})", audioVM.AudioStateDescription, audioVM.AudioStateDescriptionColor);
			Thread.Sleep(milliseconds);
			Run("Stop", audioVM.StopCommand);
		}

		private static void Run(string name, System.Windows.Input.ICommand command)
		{
			if (command.CanExecute(null))
			{
				command.Execute(null);
			}
			else
			{
				Console.WriteLine(name + " is not enabled now");
			}
		}

		private static void PrintMenu(ObservableKeyedCollection<MenuItemTool> items, string indent)
		{
			foreach (var item in items.Where(i => i.IsVisible))
			{
				Console.WriteLine(indent + (item.IsSeparator ? "----" : item.Text + (item.HasCommand && item.CommandTool.IsGoingOn ? " [x]" : "")));
				PrintMenu(item.Children, indent + "  ");
			}
		}

#if WINDOW
		private static int ShowWindow(RecorderVM recorderVM, string path)
		{
			recorderVM.AudioVM.FilePath = path;
			var window = new WndRecorder();
			window.DataContext = recorderVM;
			recorderVM.AudioVM.OpenCommand.Execute(null);
			new System.Windows.Application().Run(window);
			return 0;
		}
#endif

		private class ConsoleErrorDisplayer : IErrorDisplayer
		{
			public bool Shown;

			public Exception HandleDeviceOpenErrorDuringPlayback(COMException exception)
			{
				return null;
			}

			public Exception HandleDeviceOpenErrorDuringRecording(COMException exception)
			{
				return null;
			}

			public void DisplayError(Exception exception)
			{
				Shown = true;
				Console.WriteLine("error: " + exception.Message);
			}
		}
	}
}
