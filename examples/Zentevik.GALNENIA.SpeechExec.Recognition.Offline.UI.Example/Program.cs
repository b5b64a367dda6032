/*
 * Deletes and rebuilds a work folder of sample dictations, a word list and an adaptation folder,
 * then shows the offline recognition queue panel in a form, driven by command-line options. Main
 * calls MakeSamples first, points the adaptation manager singleton at the new adaptation folder
 * and profile, and fills a queue with the dictations. The queue reaches the panel only in the
 * form's Shown handler, which then runs the optional queue start, tab selection and dialogs. The
 * autopilot and exit timers tick on the UI thread once Application.Run starts the message loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DragonEngine;
using Infragistics.Win.UltraWinTabControl;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Adaptation;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.OfflineRecognition.Controls;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Example
{
	/// <summary>
	/// Shows the offline recognition panel over a queue of made-up dictations (recognised by the
	/// engine stand-in from the text beside each audio file) and an adaptation folder.
	/// Options: --data DIR (work folder, made afresh), --run-queue (start recognition), --tab KEY
	/// (ITEM_TAB_ACTIVE/FINISHED/REJECTED/ADAPTATION), --adaptation (the start adaptation dialog),
	/// --vocabulary (the vocabulary extension straight away), --auto (click through the adaptation
	/// dialogs, vocabulary first), --step-delay MS, --exit-after S.
	/// </summary>
	internal static class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			string data = Option(args, "--data") ?? Path.Combine(Path.GetTempPath(), "OfflineRecognitionExample");
			// Defaults to 300 without --step-delay; int.Parse throws on a non-numeric value, so
			// the program ends before any window opens.
			SpeechEngine.StepDelay = int.Parse(Option(args, "--step-delay") ?? "300");
			// Must run before the adaptation manager and the queue are set up, because it deletes
			// the whole data folder and recreates the Dictations and Adaptation folders they read.
			DragonProfile profile = MakeSamples(data);

			Application.EnableVisualStyles();
			AdaptationManager.I.AdaptationFolderPath = Path.Combine(data, "Adaptation");
			AdaptationManager.I.Profile = profile;

			Form form = new Form { Text = "Offline recognition (example)", Width = 820, Height = 500 };
			RecognitionQueuePanel panel = new RecognitionQueuePanel { Dock = DockStyle.Fill };
			form.Controls.Add(panel);
			QueueManager queue = new QueueManager(profile);
			// Sorting by path makes the queue order follow the numeric prefixes, e.g. 0001_Letter
			// before 0002_Report. Only .wav files are queued, not the text files beside them.
			foreach (string audio in Directory.GetFiles(Path.Combine(data, "Dictations"), "*.wav").OrderBy(f => f))
			{
				queue.Add(audio);
			}
			panel.ShowSRSettings += () => MessageBox.Show(form, "The host shows its speech recognition settings here.", form.Text);
			// Reads the word list file from the profile's roaming folder each time adaptation
			// finishes and prints its line count.
			AdaptationUIHelper.AdaptationFinished += () => Console.WriteLine("Adaptation finished; words now: " + File.ReadAllLines(Path.Combine(profile.RoamingFolderPath, SpeechEngine.WordListFileName)).Length);

			form.Shown += delegate
			{
				// The host hands the queue over once the panel is on screen.
				panel.QueueManager = queue;
				panel.IsSrAvailableAndEnabled = true;
				panel.StartAdaptationFolderMonitoring();
				if (args.Contains("--run-queue")) { queue.PingDragon(); queue.Start(); }
				string tab = Option(args, "--tab");
				if (tab != null) { SelectTab(panel, tab); }
				// BeginInvoke posts the dialog calls so they run after the Shown handler returns.
				// With both flags, the vocabulary extension is posted first and so opens first.
				if (args.Contains("--vocabulary")) { form.BeginInvoke((MethodInvoker)(() => AdaptationUIHelper.StartVocabularyExtension(form))); }
				if (args.Contains("--adaptation")) { form.BeginInvoke((MethodInvoker)(() => AdaptationUIHelper.ShowAdaptationForm(form, panel.AdaptationFolderMonitor))); }
			};
			if (args.Contains("--auto")) { StartAutoPilot(); }
			string exitAfter = Option(args, "--exit-after");
			if (exitAfter != null)
			{
				// --exit-after is in seconds, e.g. 5 gives an interval of 5000 ms.
				Timer exit = new Timer { Interval = int.Parse(exitAfter) * 1000 };
				exit.Tick += delegate { Environment.Exit(0); };
				exit.Start();
			}
			Application.Run(form);
		}

		private static string Option(string[] args, string name)
		{
			int i = Array.IndexOf(args, name);
			// Null when the option is absent or is the last argument with no value after it; only
			// the first occurrence counts.
			return i >= 0 && i + 1 < args.Length ? args[i + 1] : null;
		}

		/// <summary>
		/// Depth-first search of the control tree; at each level the first UltraTabControl child
		/// gets the tab with the given key and that level stops searching.
		/// </summary>
		private static void SelectTab(Control root, string key)
		{
			foreach (Control c in root.Controls)
			{
				UltraTabControl tabs = c as UltraTabControl;
				if (tabs != null) { tabs.SelectedTab = tabs.Tabs[key]; return; }
				SelectTab(c, key);
			}
		}

		/// <summary>Clicks through the adaptation dialogs: Next/Close once an operation is done, and Add words.</summary>
		private static void StartAutoPilot()
		{
			Timer timer = new Timer { Interval = 1500 };
			timer.Tick += delegate
			{
				// At most one button is clicked per tick because of the return below, so
				// successive clicks are at least 1.5 s apart. Disabled buttons are passed over
				// until their operation ends, and a button labelled Stop is never clicked, so a
				// running operation is not stopped.
				foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
				{
					// Each known dialog is matched by form name to one button, searched in all
					// nested controls; other forms give an empty array.
					Control[] found = f.Name == "FrmTaskDialog" ? f.Controls.Find("btnOption0", true)
						: f.Name == "FrmAddUnknownWords" ? f.Controls.Find("btnOK", true)
						: f.Name == "FrmAdaptationProgress" ? f.Controls.Find("btnStopClose", true)
						: f.Name == "FrmProgress" ? f.Controls.Find("btnCancel", true) : new Control[0];
					Button button = found.FirstOrDefault() as Button;
					if (button != null && button.Enabled && button.Text != "Stop")
					{
						Console.WriteLine("auto: " + f.Text + " -> " + button.Text);
						// Posting the click lets the tick handler return before a modal dialog
						// opened by the click starts its own loop.
						f.BeginInvoke((MethodInvoker)button.PerformClick);
						return;
					}
				}
			};
			timer.Start();
		}

		/// <summary>Makes a profile, dictations (audio + text) and an adaptation folder under <paramref name="data"/>.</summary>
		private static DragonProfile MakeSamples(string data)
		{
			// The folder is removed with its contents, so every run starts from the same samples.
			if (Directory.Exists(data)) { Directory.Delete(data, true); }
			string profileFolder = Path.Combine(data, "Profiles", "jsmith");
			Directory.CreateDirectory(profileFolder);
			File.WriteAllLines(Path.Combine(profileFolder, SpeechEngine.WordListFileName),
				new[] { "the", "patient", "was", "seen", "today", "for", "a", "follow", "up", "visit", "of", "and", "is", "with", "letter", "to", "doctor" });

			string dictations = Path.Combine(data, "Dictations");
			Directory.CreateDirectory(dictations);
			Dictation(dictations, "0001_Letter.wav", "Dear doctor, the patient was seen today for a follow up visit.");
			Dictation(dictations, "0002_Report.wav", "Report of the knee examination: no effusion.");
			Dictation(dictations, "0003_Memo.wav", null);
			Dictation(dictations, "0004_Discharge.wav", "Discharge letter with the medication plan.");
			Dictation(dictations, "0005_Referral.wav", "Referral to the cardiology department.");

			string adaptation = Path.Combine(data, "Adaptation");
			Directory.CreateDirectory(adaptation);
			Dictation(adaptation, "A001_Cardiology.wav", "The patient is seen with atrial fibrillation and dyspnoea.");
			Dictation(adaptation, "A002_Orthopedics.wav", "Arthroscopy of the left knee with meniscectomy.");
			// Only A002 and A003 get an XML file beside the audio, one in Vocabulary and one in
			// Acoustic mode, both in state Dictated; A001 has none.
			File.WriteAllText(Path.Combine(adaptation, "A002_Orthopedics.xml"), "<AdaptationDictation><AdaptationMode>Vocabulary</AdaptationMode><State>Dictated</State></AdaptationDictation>");
			Dictation(adaptation, "A003_Voice.wav", "Follow up visit.");
			File.WriteAllText(Path.Combine(adaptation, "A003_Voice.xml"), "<AdaptationDictation><AdaptationMode>Acoustic</AdaptationMode><State>Dictated</State></AdaptationDictation>");
			return new DragonProfile("jsmith", profileFolder);
		}

		private static void Dictation(string folder, string name, string text)
		{
			string audio = Path.Combine(folder, name);
			// Every audio file gets the same four bytes. The text goes in a file of the same name
			// with .txt, e.g. 0001_Letter.txt; a null text, as for 0003_Memo, writes no text file.
			File.WriteAllBytes(audio, new byte[] { 0x52, 0x49, 0x46, 0x46 });
			if (text != null) { File.WriteAllText(Path.ChangeExtension(audio, ".txt"), text); }
		}
	}
}
