/*
 * Drives the recorder view model over the audio layer. Each test opens or creates a wave file in a
 * per-instance temp folder, runs commands as the window's buttons do, and checks states, lengths
 * and the bytes written. Every audio manager created goes into _managers, so Dispose can shut each
 * one down before the folder is deleted. Existing dictations are filled with 0x11 bytes while
 * recordings come out as zero bytes, which lets tests locate recorded audio in a file. Recorded
 * lengths follow Thread.Sleep, so they are checked against ranges.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using SpExec.Functionality.Execution;
using SpExec.Recorder.Types.Audio;
using SpExec.Recorder.Types.UI;
using SpExec.Recorder.UI.Wpf.Exceptions;
using SpExec.Recorder.UI.Wpf.Mvvm;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.AudioManager;
using Zentevik.GALNENIA.SpeechMagic.SmXAudioLib;

namespace SpeechExec.Recorder.UI.Wpf.Tests
{
	/// <summary>
	/// The recorder view model over the audio layer: a dictation in a temp folder, commands run as
	/// the window's buttons run them.
	/// </summary>
	public class RecorderTests : IDisposable
	{
		/// <summary>
		/// Byte rate = sample rate × block align = 16000 × 2, so one millisecond is 32 bytes.
		/// </summary>
		private const int ByteRate = 32000; // 16 kHz, 16 bit, mono
		private readonly string _dir = Path.Combine(Path.GetTempPath(), "recorder_tests_" + Guid.NewGuid().ToString("N"));
		private readonly List<AudioManager> _managers = new List<AudioManager>();

		public RecorderTests()
		{
			Directory.CreateDirectory(_dir);
		}

		public void Dispose()
		{
			foreach (var manager in _managers)
			{
				manager.DeactivateDeviceControl();
				manager.Exit();
			}
			Directory.Delete(_dir, true);
		}

		/// <summary>
		/// An existingMs of -1 writes no file, so a new dictation is opened. 0 or more first writes
		/// a wave of that length.
		/// </summary>
		private AudioManagerVM Open(string fileName, bool isRecorder = true, int existingMs = -1)
		{
			string path = Path.Combine(_dir, fileName);
			if (existingMs >= 0)
			{
				WriteWave(path, existingMs, 0x11);
			}
			var manager = new AudioManager { IsRecorder = isRecorder, IsCancelVisible = true };
			_managers.Add(manager);
			var vm = new AudioManagerVM(manager, new Displayer());
			vm.FilePath = path;
			Assert.True(vm.OpenCommand.CanExecute(null));
			vm.OpenCommand.Execute(null);
			Assert.Equal(AudioState.Stop, vm.State);
			return vm;
		}

		/// <summary>
		/// RecordCommand toggles: the first call starts recording and the second stops it.
		/// </summary>
		private static void RecordFor(AudioManagerVM vm, int milliseconds)
		{
			vm.RecordCommand.Execute(null);
			Assert.Equal(AudioState.Recording, vm.State);
			Thread.Sleep(milliseconds);
			vm.RecordCommand.Execute(null);
			Assert.Equal(AudioState.Stop, vm.State);
		}

		private static void WriteWave(string path, int milliseconds, byte fill)
		{
			// Example: 400 ms gives 400 × 32000 / 1000 = 12800 bytes; multiplying before dividing
			// keeps whole milliseconds exact.
			byte[] data = Enumerable.Repeat(fill, milliseconds * ByteRate / 1000).ToArray();
			using (var writer = new BinaryWriter(File.Create(path)))
			{
				// Writes the canonical 44-byte RIFF/WAVE header: the RIFF size of 36 plus the
				// data, then a 16-byte fmt chunk (PCM, mono, 16000 Hz, byte rate, block align 2,
				// 16 bits), then the data chunk.
				writer.Write(Encoding.ASCII.GetBytes("RIFF"));
				writer.Write(36 + data.Length);
				writer.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
				writer.Write(16);
				writer.Write((short)1);
				writer.Write((short)1);
				writer.Write(16000);
				writer.Write(ByteRate);
				writer.Write((short)2);
				writer.Write((short)16);
				writer.Write(Encoding.ASCII.GetBytes("data"));
				writer.Write(data.Length);
				writer.Write(data);
			}
		}

		private static byte[] ReadData(string path)
		{
			byte[] bytes = File.ReadAllBytes(path);
			Assert.Equal("RIFF", Encoding.ASCII.GetString(bytes, 0, 4));
			// A data chunk at offset 36 means no extra chunks precede it, so the samples start at
			// byte 44.
			Assert.Equal("data", Encoding.ASCII.GetString(bytes, 36, 4));
			return bytes.Skip(44).ToArray();
		}

		private static void WaitFor(Func<bool> condition)
		{
			// Polls up to 100 times at 30 ms, about three seconds, then asserts, so a condition
			// that never holds fails instead of hanging.
			for (int i = 0; i < 100 && !condition(); i++)
			{
				Thread.Sleep(30);
			}
			Assert.True(condition());
		}

		[Fact]
		public void RecordingANewDictationWritesSilenceOfTheRecordedLength()
		{
			var vm = Open("new.wav");

			RecordFor(vm, 400);
			vm.SaveCommand.Execute(null);

			byte[] data = ReadData(vm.FilePath);
			// Bytes to ms: 12800 × 1000 / 32000 = 400. The saved length must match SoundLength
			// within the 1 ms that integer division can lose.
			int savedMs = data.Length * 1000 / ByteRate;
			Assert.InRange(vm.SoundLength, 380, 2000);
			Assert.InRange(savedMs, vm.SoundLength - 1, vm.SoundLength + 1);
			Assert.True(data.All(b => b == 0));
			Assert.Equal(vm.SoundLength, vm.SoundPosition);
		}

		[Theory]
		[InlineData(RecordMode.Overwrite, false)]
		[InlineData(RecordMode.Insert, true)]
		[InlineData(RecordMode.Append, true)]
		public void TheRecordModeDecidesWhereTheRecordingGoes(RecordMode mode, bool lengthens)
		{
			// The 0x11 fill makes recorded zero bytes stand out; recording starts at 200 ms.
			var vm = Open("existing.wav", existingMs: 1000);
			vm.RecordModeCommand.Execute(mode);
			vm.SoundPosition = 200;

			RecordFor(vm, 300);
			vm.SaveCommand.Execute(null);

			byte[] data = ReadData(vm.FilePath);
			// Overwrite starts at 200 and replaces as many ms as it records, so kept = 1000 −
			// silence. Insert starts at 200 and keeps all 1000 ms. Append starts at 1000 whatever
			// the position and also keeps 1000.
			int silenceStart = Array.IndexOf(data, (byte)0) * 1000 / ByteRate;
			int silenceMs = data.Count(b => b == 0) * 1000 / ByteRate;
			int keptMs = data.Count(b => b != 0) * 1000 / ByteRate;
			Assert.InRange(silenceMs, 280, 1500);
			Assert.InRange(silenceStart, mode == RecordMode.Append ? 999 : 199, mode == RecordMode.Append ? 1001 : 201);
			Assert.InRange(keptMs, (lengthens ? 1000 : 1000 - silenceMs) - 1, (lengthens ? 1000 : 1000 - silenceMs) + 1);
		}

		[Fact]
		public void PlayingRunsToTheEndAndStops()
		{
			var vm = Open("play.wav", existingMs: 300);

			vm.PlayCommand.Execute(null);
			Assert.Equal(AudioState.Playing, vm.State);

			WaitFor(() => vm.State == AudioState.Stop);
			// Playback stops near the end of the 300 ms file, whose length formats as 00:00.
			Assert.InRange(vm.SoundPosition, 240, 300);
			Assert.Equal("00:00", vm.SoundLengthFormatted);
			Assert.True(vm.TotalOnlineTimeMiliSeconds > 0);
		}

		[Fact]
		public void ReadOnlyDictationCanBePlayedButNotChanged()
		{
			string path = Path.Combine(_dir, "readonly.wav");
			WriteWave(path, 500, 0x11);
			// The attribute is cleared in finally because Directory.Delete in Dispose fails on
			// read-only files.
			File.SetAttributes(path, FileAttributes.ReadOnly);
			try
			{
				var manager = new AudioManager { IsRecorder = true };
				_managers.Add(manager);
				var vm = new AudioManagerVM(manager, new Displayer());
				vm.FilePath = path;
				vm.OpenCommand.Execute(null);

				Assert.True(vm.IsDictationOpenedReadOnly);
				Assert.True(vm.PlayCommand.CanExecute(null));
				Assert.False(vm.RecordCommand.CanExecute(null));
				Assert.False(vm.SaveCommand.CanExecute(null));
				Assert.False(vm.MarkBeginCommand.CanExecute(null));
				Assert.EndsWith("readonly.wav (read only)", vm.Title);
			}
			finally
			{
				File.SetAttributes(path, FileAttributes.Normal);
			}
		}

		[Fact]
		public void CommandsFollowTheAudioState()
		{
			var vm = Open("states.wav", existingMs: 2000);
			// Once a file is open, Open is disabled, and Stop is disabled while already stopped.
			Assert.False(vm.OpenCommand.CanExecute(null));
			Assert.False(vm.StopCommand.CanExecute(null));
			Assert.True(vm.FastForwardCommand.CanExecute(null));

			// While recording, Stop is allowed, but fast forward, home, the custom command and
			// record-mode changes are refused.
			vm.RecordCommand.Execute(null);
			Assert.True(vm.StopCommand.CanExecute(null));
			Assert.False(vm.FastForwardCommand.CanExecute(null));
			Assert.False(vm.HomeCommand.CanExecute(null));
			Assert.False(vm.Custom1Command.CanExecute(null));
			Assert.False(vm.RecordModeCommand.CanExecute(RecordMode.Insert));
			vm.StopCommand.Execute(null);

			Assert.Equal(AudioState.Stop, vm.State);
			Assert.True(vm.HomeCommand.CanExecute(null));
			// Close returns to Closed and clears FilePath, which disables Play.
			vm.CloseCommand.Execute(null);
			Assert.Equal(AudioState.Closed, vm.State);
			Assert.Equal(string.Empty, vm.FilePath);
			Assert.False(vm.PlayCommand.CanExecute(null));
		}

		[Fact]
		public void SelectionIsDeletedAndPutBack()
		{
			var vm = Open("selection.wav", existingMs: 1000);
			// Begin is marked at 600 and end at 200; the selection still comes out ordered as 200
			// to 600.
			vm.SoundPosition = 600;
			vm.MarkBeginCommand.Execute(null);
			vm.SoundPosition = 200;
			vm.MarkEndCommand.Execute(null);
			Assert.Equal(200, vm.SelectionStart);
			Assert.Equal(600, vm.SelectionEnd);

			// Deleting 400 ms leaves 600 and resets the selection to -1. Undo restores 1000 and
			// clears DeleteHappened.
			vm.DeleteSelectionCommand.Execute(null);
			Assert.Equal(600, vm.SoundLength);
			Assert.Equal(-1, vm.SelectionStart);
			Assert.True(vm.UndoDeleteSelectionCommand.CanExecute(null));

			vm.UndoDeleteSelectionCommand.Execute(null);
			Assert.Equal(1000, vm.SoundLength);
			Assert.False(vm.DeleteHappened);
		}

		[Fact]
		public void SpokenInstructionsAndIndexMarkersAreCountedAndReached()
		{
			var vm = Open("spoken.wav", existingMs: 1000);
			vm.SoundPosition = 300;
			vm.RecordSpokenInstructionCommand.Execute(null);
			Assert.Equal(AudioState.SpokenInstructionRecording, vm.State);
			Thread.Sleep(200);
			vm.RecordSpokenInstructionCommand.Execute(null);
			vm.SoundPosition = 900;
			vm.RecordIndexMarkerCommand.Execute(null);

			// The instruction recorded at 300 ms and the marker at 900 ms are each counted once.
			// Going back from 900 lands at 300.
			Assert.Equal(1, vm.NumberOfSpokenInstructions);
			Assert.Equal(1, vm.NumberOfIndexMarkers);
			Assert.True(vm.GoToPreviousSpokenInstructionCommand.CanExecute(null));
			vm.GoToPreviousSpokenInstructionCommand.Execute(null);
			Assert.Equal(300, vm.SoundPosition);

			// An instruction with a nonzero span is picked; selecting it sets the selection to its
			// span without the real selection width.
			var instruction = vm.SpokenInstructions.First(s => s.Start != s.End);
			vm.SelectSpokenInstructionCommand.Execute(instruction);
			Assert.Equal(instruction.End, vm.SelectionEnd);
			Assert.False(vm.UseRealSelectionWidth);
		}

		[Fact]
		public void SpokenInstructionDuringRecordingReturnsToRecording()
		{
			var vm = Open("spoken_in_recording.wav");
			vm.RecordCommand.Execute(null);
			Thread.Sleep(150);

			vm.RecordSpokenInstructionCommand.Execute(null);
			Assert.Equal(AudioState.SpokenInstructionRecording, vm.State);
			Thread.Sleep(150);
			vm.RecordSpokenInstructionCommand.Execute(null);

			// Ending a spoken instruction started during recording returns to Recording, not Stop;
			// the length check covers both 150 ms sleeps.
			Assert.Equal(AudioState.Recording, vm.State);
			Assert.Equal(1, vm.NumberOfSpokenInstructions);
			vm.StopCommand.Execute(null);
			Assert.True(vm.SoundLength >= 300);
		}

		[Fact]
		public void SpecialInstructionIsRecordedBesideTheDictation()
		{
			var vm = Open("special.wav", existingMs: 500);
			var manager = _managers.Last();
			// The command stays disabled until the special instruction has a file name.
			Assert.False(vm.RecordSpecialInstructionCommand.CanExecute(null));
			manager.SpecialInstruction.FileName = Path.Combine(_dir, "special_note.wav");

			vm.RecordSpecialInstructionCommand.Execute(null);
			// Special instructions record in MuteRecording, which blocks Play and Stop; the same
			// command ends it and returns to Stop.
			Assert.Equal(AudioState.MuteRecording, vm.State);
			Assert.False(vm.PlayCommand.CanExecute(null));
			Assert.False(vm.StopCommand.CanExecute(null));
			Thread.Sleep(150);
			vm.RecordSpecialInstructionCommand.Execute(null);

			Assert.Equal(AudioState.Stop, vm.State);
			Assert.True(vm.DoesSpecialInstructionFileExist);
			Assert.True(vm.PlaySpecialInstructionCommand.CanExecute(null));
			vm.PlaySpecialInstructionCommand.Execute(null);
			Assert.Equal(AudioState.MutePlaying, vm.State);
			Assert.False(vm.StopCommand.CanExecute(null));
			// The second call ends playback before the file is deleted.
			vm.PlaySpecialInstructionCommand.Execute(null);
			vm.DeleteSpecialInstructionCommand.Execute(null);
			Assert.False(File.Exists(manager.SpecialInstruction.FileName));
		}

		[Fact]
		public void CustomTitleTextChangesTheTitle()
		{
			var vm = Open("title.wav", existingMs: 400);
			vm.TitleBarTextStyle = TitleBarTextStyle.CustomText;
			vm.CustomTitleBarText = "Ward 3";
			Assert.Equal("SpeechExec Recorder - Ward 3", vm.Title);

			vm.TitleBarAdditionalInfoType = TitleBarAdditionalInfoType.RemainingFraction;
			vm.SoundPosition = 100;
			// 100 of 400 ms gives 25%, which is placed in front of the title.
			Assert.Equal("25% SpeechExec Recorder - Ward 3", vm.Title);
		}

		[Fact]
		public void DeinitializedViewModelNoLongerStopsOnTheCradle()
		{
			var vm = Open("cradle.wav");
			var manager = _managers.Last();
			// Auto-stop on the desk event is enabled and device control is activated, so device
			// events reach the manager.
			manager.AudioSettingsFeatures.SpeechMikePremium_AutoStopAfterPutOnDesk = true;
			manager.ActivateDeviceControl();
			vm.RecordCommand.Execute(null);

			vm.Deinitialize();
			SmXDeviceEvents.Send("SpeechMikePremium_SpeechMicPutOnDesk", 1);

			// After Deinitialize, the desk event leaves the manager recording, while the
			// start/stop event still stops it.
			Assert.Equal(AudioState.Recording, manager.State);
			SmXDeviceEvents.Send("STOP_START", 1);
			Assert.Equal(AudioState.Stop, manager.State);
		}

		[Fact]
		public void SettingStepsStayInRange()
		{
			var vm = Open("settings.wav", existingMs: 100);
			vm.Volume = 98;
			vm.VolumeCommand.Execute(SettingChangeType.Increase);
			// Increasing from 98 stops at 100.
			Assert.Equal(100, vm.Volume);
			vm.SpeedCommand.Execute(SettingChangeType.Decrease);
			Assert.Equal(45, vm.Speed);
		}

		[Fact]
		public void CustomButtonRaisesItsEventOnce()
		{
			var vm = Open("custom.wav", existingMs: 100);
			var layout = new LayoutVM(vm);
			var events = new List<UIControlEvent>();
			vm.CommandExecuting += events.Add;

			var button = layout.AddCustomButton(UIControlEvent.Custom2, "Send", null);
			button.CommandTool.Command.Execute(null);

			Assert.Equal(UIControlEvent.Custom2, Assert.Single(events));
			// A second button for the same event throws CustomButtonAlreadyExistsException.
			Assert.Throws<CustomButtonAlreadyExistsException>(() => layout.AddCustomButton(UIControlEvent.Custom2, "Again", null));
		}

		[Fact]
		public void CommandErrorsGoToTheDisplayer()
		{
			var manager = new AudioManager { IsRecorder = true };
			_managers.Add(manager);
			var displayer = new Displayer();
			// With IsDisplayingErrorMessages set, the open error goes to DisplayError as one
			// InvalidDataException, and the state stays Closed.
			var vm = new AudioManagerVM(manager, displayer) { IsDisplayingErrorMessages = true };
			File.WriteAllText(Path.Combine(_dir, "broken.wav"), "not audio");
			vm.FilePath = Path.Combine(_dir, "broken.wav");

			vm.OpenCommand.Execute(null);

			Assert.IsType<InvalidDataException>(displayer.Errors.Single());
			Assert.Equal(AudioState.Closed, vm.State);
		}

		/// <summary>
		/// Collects the exceptions passed to DisplayError; the device-open handlers return null.
		/// </summary>
		private class Displayer : IErrorDisplayer
		{
			public readonly List<Exception> Errors = new List<Exception>();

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
				Errors.Add(exception);
			}
		}
	}
}
