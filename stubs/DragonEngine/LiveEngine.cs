// Stand-in for the live dictation side of the speech recognition engine program (the engine the product
// drives through its SDK while the user dictates into an editor). A profile is the same folder as in
// SpeechEngine. The engine's own dialogs (general training, audio setup) run for DialogDuration ms on a
// worker thread, leave a marker file in the profile folder (trained-<source>.txt, audiosetup.txt) and
// raise DialogClosed. Spoken commands sent by the program (Mimic) are kept in order; Hear stands for the
// user speaking text, which the engine hands to the editor through TextHeard.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace DragonEngine
{
	/// <summary>The engine's dialogs.</summary>
	public enum EngineDialog
	{
		/// <summary>The general training of a profile.</summary>
		Training,
		/// <summary>The microphone (audio) setup of a profile.</summary>
		AudioSetup,
	}

	/// <summary>The engine with one profile open for live dictation.</summary>
	public class LiveEngine
	{
		/// <summary>Name of the audio setup marker in a profile folder.</summary>
		public const string AudioSetupFileName = "audiosetup.txt";
		/// <summary>Name of the saved-profile marker in a profile folder.</summary>
		public const string SavedFileName = "saved.txt";

		private readonly List<string> _commands = new List<string>();

		/// <summary>Duration of an engine dialog in ms (300 by default).</summary>
		public static int DialogDuration { get; set; } = 300;

		/// <summary>Opens the profile in <paramref name="profileFolder"/> for the dictation source
		/// <paramref name="dictationSource"/> (throws as SpeechEngine does under a Fault).</summary>
		public LiveEngine(string profileFolder, int dictationSource)
		{
			new SpeechEngine(profileFolder);
			ProfileFolder = profileFolder;
			DictationSource = dictationSource;
		}

		/// <summary>The profile folder.</summary>
		public string ProfileFolder { get; private set; }

		/// <summary>The dictation source the profile is open for.</summary>
		public int DictationSource { get; private set; }

		/// <summary>Raised (on a worker thread) when an engine dialog closes.</summary>
		public event Action<EngineDialog> DialogClosed;

		/// <summary>Raised when the engine recognised spoken text for the editor.</summary>
		public event Action<string> TextHeard;

		/// <summary>The commands sent by <see cref="Mimic"/>, in order.</summary>
		public IList<string> MimickedCommands { get { lock (_commands) { return _commands.ToArray(); } } }

		/// <summary>Whether the profile in <paramref name="profileFolder"/> was trained for the source.</summary>
		public static bool IsTrained(string profileFolder, int dictationSource)
		{
			return File.Exists(TrainedFile(profileFolder, dictationSource));
		}

		/// <summary>Whether the audio setup of the open profile was done.</summary>
		public bool IsAudioSetUp
		{
			get { return File.Exists(Path.Combine(ProfileFolder, AudioSetupFileName)); }
		}

		/// <summary>Opens the training dialog; it closes by itself after <see cref="DialogDuration"/>.</summary>
		public void StartTraining()
		{
			RunDialog(EngineDialog.Training, TrainedFile(ProfileFolder, DictationSource));
		}

		/// <summary>Opens the audio setup dialog; it closes by itself after <see cref="DialogDuration"/>.</summary>
		public void StartAudioSetup()
		{
			RunDialog(EngineDialog.AudioSetup, Path.Combine(ProfileFolder, AudioSetupFileName));
		}

		/// <summary>Writes the profile's files (the saved marker holds the time).</summary>
		public void SaveUser()
		{
			File.WriteAllText(Path.Combine(ProfileFolder, SavedFileName), DateTime.Now.ToString("o"));
		}

		/// <summary>Carries out <paramref name="command"/> as if it had been spoken.</summary>
		public void Mimic(string command)
		{
			if (!SpeechEngine.Ping()) { throw new EngineException(EngineFault.Crashed, "The engine does not answer."); }
			lock (_commands) { _commands.Add(command); }
		}

		/// <summary>The user speaks <paramref name="text"/>: the engine hands it to the editor.</summary>
		public void Hear(string text)
		{
			Action<string> handler = TextHeard;
			if (handler != null) { handler(text); }
		}

		private static string TrainedFile(string profileFolder, int dictationSource)
		{
			return Path.Combine(profileFolder, "trained-" + dictationSource + ".txt");
		}

		private void RunDialog(EngineDialog dialog, string marker)
		{
			Thread worker = new Thread(() =>
			{
				Thread.Sleep(DialogDuration);
				File.WriteAllText(marker, DateTime.Now.ToString("o"));
				Action<EngineDialog> handler = DialogClosed;
				if (handler != null) { handler(dialog); }
			});
			worker.IsBackground = true;
			worker.Start();
		}
	}
}
