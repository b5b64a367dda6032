// Stand-in for the speech recognition engine program (the desktop dictation engine the product drives
// through its SDK). It does the plain work its callers ask for: a user profile is a folder with a word
// list (words.txt, one "written" or "written\tspoken" entry a line); recognising a dictation reads the
// text file beside the audio file (same name, .txt); unknown words are the words of a text missing from
// the profile's list; adding words appends them; acoustic adaptation counts the dictations it was given
// (adaptation.txt). Progress is reported in steps. Fault makes the next calls fail as the engine can.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;

namespace DragonEngine
{
	/// <summary>Ways the engine can be made to fail.</summary>
	public enum EngineFault
	{
		/// <summary>Works.</summary>
		None,
		/// <summary>The engine process is gone: every call throws and Ping answers false.</summary>
		Crashed,
		/// <summary>The profile cannot be opened.</summary>
		CannotOpenUser,
		/// <summary>Another program uses the engine.</summary>
		InUse,
	}

	/// <summary>A failure reported by the engine.</summary>
	public class EngineException : Exception
	{
		/// <summary>Creates the failure.</summary>
		public EngineException(EngineFault fault, string message) : base(message) { Fault = fault; }
		/// <summary>Kind of failure (None for a failure of the input, e.g. a missing text).</summary>
		public EngineFault Fault { get; private set; }
	}

	/// <summary>The engine with one user profile open.</summary>
	public class SpeechEngine
	{
		/// <summary>Name of the word list in a profile folder.</summary>
		public const string WordListFileName = "words.txt";
		/// <summary>Name of the adaptation record in a profile folder.</summary>
		public const string AdaptationFileName = "adaptation.txt";

		private static readonly Regex WordPattern = new Regex(@"[\p{L}][\p{L}\p{Nd}'-]*", RegexOptions.Compiled);

		/// <summary>Fault the engine shows from now on (None by default).</summary>
		public static EngineFault Fault { get; set; }

		/// <summary>Delay in ms between progress steps (0 by default).</summary>
		public static int StepDelay { get; set; }

		/// <summary>Opens the profile in <paramref name="profileFolder"/> (created when missing).</summary>
		public SpeechEngine(string profileFolder)
		{
			Check();
			if (Fault == EngineFault.CannotOpenUser) { throw new EngineException(Fault, "The user profile cannot be opened: " + profileFolder); }
			ProfileFolder = profileFolder;
			Directory.CreateDirectory(profileFolder);
		}

		/// <summary>The profile folder.</summary>
		public string ProfileFolder { get; private set; }

		/// <summary>Whether the engine answers.</summary>
		public static bool Ping()
		{
			return Fault != EngineFault.Crashed;
		}

		/// <summary>Recognises the dictation <paramref name="audioPath"/> into text, reporting 0..100.</summary>
		public string Recognize(string audioPath, Action<int> progress)
		{
			Check();
			string textPath = Path.ChangeExtension(audioPath, ".txt");
			if (!File.Exists(audioPath)) { throw new EngineException(EngineFault.None, "The audio file does not exist: " + audioPath); }
			if (!File.Exists(textPath)) { throw new EngineException(EngineFault.None, "No speech was recognised in " + Path.GetFileName(audioPath)); }
			for (int p = 0; p <= 100; p += 25)
			{
				Step(progress, p);
				Check();
			}
			return File.ReadAllText(textPath);
		}

		/// <summary>The distinct words of <paramref name="text"/> the profile's word list lacks, in text order.</summary>
		public string[] GetUnknownWords(string text)
		{
			Check();
			HashSet<string> known = new HashSet<string>(ReadWords().Select(w => w.Key), StringComparer.OrdinalIgnoreCase);
			List<string> unknown = new List<string>();
			foreach (Match m in WordPattern.Matches(text ?? ""))
			{
				if (!known.Contains(m.Value) && !unknown.Contains(m.Value, StringComparer.OrdinalIgnoreCase)) { unknown.Add(m.Value); }
			}
			return unknown.ToArray();
		}

		/// <summary>Adds the written/spoken pairs to the word list, reporting 0..100; returns how many were new.</summary>
		public int AddWords(IList<KeyValuePair<string, string>> words, Func<int, bool> progress)
		{
			Check();
			HashSet<string> known = new HashSet<string>(ReadWords().Select(w => w.Key + "\t" + w.Value));
			int added = 0;
			for (int i = 0; i < words.Count; i++)
			{
				Check();
				string entry = words[i].Key + "\t" + (words[i].Value ?? "");
				if (known.Add(entry))
				{
					File.AppendAllText(Path.Combine(ProfileFolder, WordListFileName), (string.IsNullOrEmpty(words[i].Value) ? words[i].Key : entry) + Environment.NewLine);
					added++;
				}
				if (progress != null && !progress((i + 1) * 100 / words.Count)) { break; }
				if (StepDelay > 0) { Thread.Sleep(StepDelay); }
			}
			return added;
		}

		/// <summary>Adapts the profile to the dictations (audio with their texts), reporting 0..100.</summary>
		public void Adapt(IList<string> audioPaths, Func<int, bool> progress)
		{
			Check();
			for (int i = 0; i < audioPaths.Count; i++)
			{
				Check();
				File.AppendAllText(Path.Combine(ProfileFolder, AdaptationFileName), Path.GetFileName(audioPaths[i]) + Environment.NewLine);
				if (progress != null && !progress((i + 1) * 100 / audioPaths.Count)) { break; }
				if (StepDelay > 0) { Thread.Sleep(StepDelay); }
			}
		}

		/// <summary>The word list: written form and spoken form ("" when none).</summary>
		public List<KeyValuePair<string, string>> ReadWords()
		{
			string path = Path.Combine(ProfileFolder, WordListFileName);
			List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
			if (!File.Exists(path)) { return list; }
			foreach (string line in File.ReadAllLines(path))
			{
				if (line.Trim().Length == 0) { continue; }
				string[] parts = line.Split('\t');
				list.Add(new KeyValuePair<string, string>(parts[0].Trim(), parts.Length > 1 ? parts[1].Trim() : ""));
			}
			return list;
		}

		private static void Step(Action<int> progress, int value)
		{
			if (progress != null) { progress(value); }
			if (StepDelay > 0) { Thread.Sleep(StepDelay); }
		}

		private static void Check()
		{
			switch (Fault)
			{
				case EngineFault.Crashed: throw new EngineException(Fault, "The recognition engine does not respond.");
				case EngineFault.InUse: throw new EngineException(Fault, "The recognition engine is used by another program.");
			}
		}
	}
}
