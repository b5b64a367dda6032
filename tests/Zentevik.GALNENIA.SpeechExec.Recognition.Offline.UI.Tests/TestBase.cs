using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DragonEngine;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Tests
{
	/// <summary>
	/// A temp work folder with a profile (a few known words), a dictation folder and an adaptation
	/// folder; a fresh adaptation manager; the engine stand-in working and fast.
	/// </summary>
	public abstract class TestBase : IDisposable
	{
		protected readonly string Folder = Path.Combine(Path.GetTempPath(), "offrec-tests-" + Guid.NewGuid().ToString("N"));
		protected readonly DragonProfile Profile;
		protected readonly AdaptationManager Manager = new AdaptationManager();
		private readonly List<Form> m_forms = new List<Form>();

		protected TestBase()
		{
			SpeechEngine.Fault = EngineFault.None;
			SpeechEngine.StepDelay = 0;
			AppType.I.IsAuthor = true;
			Directory.CreateDirectory(DictationFolder);
			Directory.CreateDirectory(AdaptationFolder);
			Profile = new DragonProfile("tester", Path.Combine(Folder, "profile"));
			Directory.CreateDirectory(Profile.RoamingFolderPath);
			File.WriteAllLines(WordList, new[] { "the", "patient", "is", "well", "with", "a" });
			Manager.AdaptationFolderPath = AdaptationFolder;
			Manager.Profile = Profile;
			ObjectFactory.RegisterInstance(Manager);
		}

		protected string DictationFolder { get { return Path.Combine(Folder, "dictations"); } }
		protected string AdaptationFolder { get { return Path.Combine(Folder, "adaptation"); } }
		protected string WordList { get { return Path.Combine(Profile.RoamingFolderPath, SpeechEngine.WordListFileName); } }

		public virtual void Dispose()
		{
			foreach (Form f in m_forms) { f.Dispose(); }
			SpeechEngine.Fault = EngineFault.None;
			SpeechEngine.StepDelay = 0;
			ObjectFactory.UnregisterInstance(typeof(AdaptationManager));
			ObjectFactory.UnregisterInstance(typeof(AdaptationFolderMonitor));
			ObjectFactory.UnregisterInstance(typeof(DragonPinger));
			try { Directory.Delete(Folder, true); } catch (IOException) { }
		}

		/// <summary>Writes an audio file and, unless null, its text; returns the audio path.</summary>
		protected static string Dictation(string folder, string name, string text, string mode = null)
		{
			string audio = Path.Combine(folder, name);
			File.WriteAllBytes(audio, new byte[] { 1, 2, 3 });
			if (text != null) { File.WriteAllText(Path.ChangeExtension(audio, ".txt"), text); }
			if (mode != null) { File.WriteAllText(Path.ChangeExtension(audio, ".xml"), "<AdaptationDictation><AdaptationMode>" + mode + "</AdaptationMode><State>Dictated</State></AdaptationDictation>"); }
			return audio;
		}

		/// <summary>A shown form to host panels and own dialogs.</summary>
		protected Form ShowHost()
		{
			Form form = new Form { Width = 800, Height = 480 };
			m_forms.Add(form);
			form.Show();
			return form;
		}

		/// <summary>Handles window messages until <paramref name="done"/> holds; fails after the timeout.</summary>
		protected static void Pump(Func<bool> done, int timeoutMs = 15000)
		{
			Stopwatch sw = Stopwatch.StartNew();
			while (!done())
			{
				Assert.True(sw.ElapsedMilliseconds < timeoutMs, "timed out");
				Application.DoEvents();
				System.Threading.Thread.Sleep(10);
			}
		}

		protected static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
		}
	}

	/// <summary>
	/// Clicks buttons of the dialogs that open while a test waits in a modal loop, as the user would:
	/// each rule is "FormName/buttonName" or "FormName/buttonName=Text" (only while it shows that text).
	/// </summary>
	public sealed class AutoPilot : IDisposable
	{
		private readonly Timer m_timer = new Timer { Interval = 100 };
		private readonly HashSet<Button> m_done = new HashSet<Button>();
		public readonly List<string> Clicked = new List<string>();

		public AutoPilot(params string[] rules)
		{
			m_timer.Tick += delegate
			{
				foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
				{
					foreach (string rule in rules)
					{
						string[] parts = rule.Split('/', '=');
						if (f.Name != parts[0] || !f.Visible) { continue; }
						Button b = f.Controls.Find(parts[1], true).FirstOrDefault() as Button;
						if (b == null || !b.Enabled || !b.Visible || m_done.Contains(b) || (parts.Length > 2 && b.Text != parts[2])) { continue; }
						// Each button is clicked once; the click may open the next modal dialog.
						m_done.Add(b);
						Clicked.Add(rule);
						f.BeginInvoke((MethodInvoker)b.PerformClick);
						return;
					}
				}
			};
			m_timer.Start();
		}

		public void Dispose() { m_timer.Dispose(); }
	}
}
