/*
 * Drives the activation starter end to end: command-line parsing, the page the main window shows
 * for each case, the registry lookup of installed applications, and what is started or shown once
 * a link is clicked. The application registry key, the factory registrations and a temporary
 * folder are set up for each test and removed in Dispose; parallel runs are off because the
 * command line, registry and factory are shared by the whole process. Pages are reached by pumping
 * WinForms messages in WaitForPage until the form holds the wanted page or has closed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using SELive.ActivationStarter.Activation;
using SELive.ActivationStarter.Activation.InputArguments;
using SELive.ActivationStarter.Controls;
using SELive.ActivationStarter.Controls.Pages;
using SELive.ActivationStarter.Forms;
using SELive.ActivationStarter.Utility;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Core.Threading;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SELive.ActivationStarter.Tests
{
	/// <summary>
	/// The starter's jobs, run through its main window as Program.Main opens it. Installed
	/// applications are registry keys and executables the tests make; started programs and
	/// message boxes are recorded by replacements registered in the ObjectFactory.
	/// </summary>
	public class ActivationStarterTests : IDisposable
	{
		/// <summary>
		/// Tests register applications as subkeys of this key under HKEY_LOCAL_MACHINE, one per
		/// application type, each holding its InstallationFolder.
		/// </summary>
		private const string AppsKey = @"SOFTWARE\Zentevik\SpeechExec\Applications";
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "selive-tests-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// xUnit makes a new instance for each test, so every test gets fresh recorders and its own
		/// folder.
		/// </summary>
		private readonly RecordingProcessHelper m_processes = new RecordingProcessHelper();
		private readonly RecordingMessageBoxDisplayer m_messages = new RecordingMessageBoxDisplayer();

		public ActivationStarterTests()
		{
			// Keys left by an earlier run are removed first; the false argument makes a missing
			// key no error.
			Registry.LocalMachine.DeleteSubKeyTree(AppsKey, false);
			// Drops the instances of these types held by the factory, so a command line or
			// controller from an earlier test is not reused.
			foreach (Type t in new[] { typeof(CommandLineArguments), typeof(ActivationController), typeof(Model.InputConfiguration) })
			{
				ObjectFactory.UnregisterInstance(t);
			}
			// The recorders stand in for starting programs and showing message boxes; the download
			// test registers a real ProcessHelper over its recorder.
			ObjectFactory.RegisterInstance<ProcessHelper>(m_processes);
			ObjectFactory.RegisterInstance<MessageBoxDisplayer>(m_messages);
		}

		public void Dispose()
		{
			Registry.LocalMachine.DeleteSubKeyTree(AppsKey, false);
			ObjectFactory.UnregisterInstance(typeof(ProcessHelper));
			ObjectFactory.UnregisterInstance(typeof(MessageBoxDisplayer));
			if (Directory.Exists(m_folder))
			{
				Directory.Delete(m_folder, true);
			}
		}

		/// <summary>
		/// With withExecutable false the application is registered but its folder has no
		/// executable, the case the lookup is expected to drop.
		/// </summary>
		private void Install(string appType, string exeName, bool withExecutable = true)
		{
			string folder = Path.Combine(m_folder, appType);
			Directory.CreateDirectory(folder);
			if (withExecutable)
			{
				File.WriteAllText(Path.Combine(folder, exeName), "");
			}
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(AppsKey + @"\" + appType))
			{
				key.SetValue("InstallationFolder", folder);
			}
		}

		private static FrmActivationStarterMain Start(params string[] args)
		{
			// The arguments go into the process-wide command line before the form is created and
			// shown.
			CommandLineArguments.I.SetCommandLineAfterProcessStart(args);
			FrmActivationStarterMain form = FormFactory.Create<FrmActivationStarterMain>();
			form.Show();
			return form;
		}

		private static Control WaitForPage(FrmActivationStarterMain form, Func<Control, bool> done)
		{
			// Polls for up to 15 seconds, pumping messages so work posted to the form can run, and
			// stops once the form has closed or holds exactly one page that passes done.
			DateTime end = DateTime.Now.AddSeconds(15);
			while (DateTime.Now < end)
			{
				Application.DoEvents();
				if (form.IsDisposed || (form.InnerContentControls.Count == 1 && done(form.InnerContentControls[0])))
				{
					break;
				}
				Thread.Sleep(20);
			}
			// Gives null once the form has closed, otherwise the current page even if the wait ran
			// out.
			return form.IsDisposed ? null : form.InnerContentControls[0];
		}

		/// <summary>
		/// Walks the control tree depth first, each parent before its children; the cast through
		/// object lets the test compile for any T.
		/// </summary>
		private static IEnumerable<T> All<T>(Control root)
		{
			foreach (Control c in root.Controls)
			{
				if (c is T)
				{
					yield return (T)(object)c;
				}
				foreach (T inner in All<T>(c))
				{
					yield return inner;
				}
			}
		}

		private static void ClickLink(ActivationApplicationItemControlBase item)
		{
			// OnLinkClicked is non-public, so it is called by reflection instead of simulating a
			// mouse click on the link.
			MethodInfo onLinkClicked = typeof(ActivationApplicationItemControlBase).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic);
			onLinkClicked.Invoke(item, null);
		}

		[Fact]
		public void Start_TakesLanguageFromRegistryAndOpensMainWindowWithIcon()
		{
			// The UI culture is saved so that finally can undo the language change.
			CultureInfo before = Thread.CurrentThread.CurrentUICulture;
			try
			{
				using (RegistryKey key = Registry.ClassesRoot.CreateSubKey("spexec"))
				{
					key.SetValue("Language", "de");
				}
				// After "de" is written under the spexec key of HKEY_CLASSES_ROOT, Program's
				// private static SetApplicationLanguageFromRegistry is called by reflection.
				typeof(FormFactory).Assembly.GetType("SELive.ActivationStarter.Program")
					.GetMethod("SetApplicationLanguageFromRegistry", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
				Assert.Equal("de", Thread.CurrentThread.CurrentUICulture.Name);

				using (FrmActivationStarterMain form = FormFactory.Create<FrmActivationStarterMain>())
				{
					Assert.NotNull(form.Icon);
					Assert.Equal("Activate SpeechExec Live", form.Text);
				}
			}
			finally
			{
				Registry.ClassesRoot.DeleteSubKeyTree("spexec", false);
				Thread.CurrentThread.CurrentUICulture = before;
			}
		}

		[Fact]
		public void RunningApplication_ShowsAlreadyRunningPage_RetryGoesOn()
		{
			// A process with this name counts as running, so the starter stops at the
			// already-running page; its label must hold the Retry instruction with no "<br />"
			// left in it.
			m_processes.Running.Add("SETrans");
			using (FrmActivationStarterMain form = Start("role=A", "id=X"))
			{
				SpeechExecProcessAlreadyRunningPage page = Assert.IsType<SpeechExecProcessAlreadyRunningPage>(WaitForPage(form, c => true));
				Assert.Contains(All<Label>(page), l => l.Text.Contains("click Retry") && !l.Text.Contains("<br />"));

				// Once the process is gone, Retry goes on; with only role and id given, the next
				// page expected is the invalid-command-line page.
				m_processes.Running.Clear();
				page.btnRetry.PerformClick();
				Assert.IsType<InvalidCommandLinePage>(WaitForPage(form, c => c != page));
			}
		}

		/// <summary>
		/// Rows: extra1 missing, unknown role D, blank id, non-numeric subsId, and a protocol URL
		/// with an empty parameter name; each should end on the invalid-command-line page.
		/// </summary>
		[Theory]
		[InlineData("role=A", "id=X", "subsId=1")]
		[InlineData("role=D", "id=X", "subsId=1", "extra1=u")]
		[InlineData("role=A", "id= ", "subsId=1", "extra1=u")]
		[InlineData("role=A", "id=X", "subsId=one", "extra1=u")]
		[InlineData("spexec:role=A&=X&subsId=1&extra1=u")]
		public void BadCommandLine_ShowsInvalidCommandLinePage(params string[] args)
		{
			using (FrmActivationStarterMain form = Start(args))
			{
				Control page = WaitForPage(form, c => true);
				Assert.IsType<InvalidCommandLinePage>(page);
				Assert.Contains(All<Label>(page), l => l.Text.StartsWith("Nothing to activate."));
			}
		}

		[Fact]
		public void CommandLine_FromProtocolUrl_IsDecoded()
		{
			// Expected decoding: role t gives Transcription, "A%20B" gives "A B", "%2042%20" gives
			// " 42 " and so 42, "%40" gives "@", and the scheme prefix and trailing "/" do not
			// reach the values.
			CommandLineArguments.I.SetCommandLineAfterProcessStart(new[] { "spexec://role=t&id=A%20B&subsId=%2042%20&extra1=user%40host/" });
			ActivationCommandLineInformation info = new ActivationCommandLineInformation();
			info.Initialize(new ActivationController().ParseCommandLine(CommandLineArguments.I));

			Assert.Equal(Enums.SERole.Transcription, info.SEAppRole);
			Assert.Equal("A B", info.ActivationIDString);
			Assert.Equal(42, info.SubscriptionID);
			Assert.Equal("user@host", info.UserInfo);
		}

		[Fact]
		public void QueryInstalledApplications_KeepsThoseWithExecutable_AndReportsProgress()
		{
			// ProDictate is registered without its executable, so only Dictate and Transcribe are
			// expected to remain.
			Install("Dictate", "SEDict.exe");
			Install("ProDictate", "SEPDict.exe", withExecutable: false);
			Install("Transcribe", "SETrans.exe");
			ActivationController controller = new ActivationController();
			ManualResetEvent finished = new ManualResetEvent(false);
			controller.QueryInstalledApplicationsFinished += () => finished.Set();
			using (StartupProgressPage progress = new StartupProgressPage())
			{
				// CreateControl creates the page's handle before the query reports progress to it.
				progress.CreateControl();
				controller.QueryInstalledApplications(progress);
				DateTime end = DateTime.Now.AddSeconds(15);
				// Waits at most 15 seconds for the finished event, pumping messages between checks
				// so progress sent to the page is processed.
				while (!finished.WaitOne(20) && DateTime.Now < end)
				{
					Application.DoEvents();
				}
				Assert.Equal("Finished checking for suitable applications...", progress.ProgressText);
			}
			Assert.Equal(new[] { Enums.SEAppType.Dictate, Enums.SEAppType.Transcribe },
				controller.InstalledApplicationInfoListForActivation.Select(i => i.ApplicationType).OrderBy(t => t).ToArray());
		}

		[Fact]
		public void SeveralApplications_ListOfRole_ClickStartsChosenWithActivationArguments()
		{
			Install("Dictate", "SEDict.exe");
			Install("ProDictate", "SEPDict.exe");
			Install("Transcribe", "SETrans.exe");
			// For role A only Dictate and ProDictate are expected in the list, Transcribe not;
			// with two matches the starter waits for a choice and starts nothing yet.
			FrmActivationStarterMain form = Start("role=A", "id=ACT-1", "subsId=42", "extra1=user");
			Control page = WaitForPage(form, c => c is SelectApplicationForActivationPage);
			List<ActivationApplicationItemControlBase> items = All<ActivationApplicationItemControlBase>(page).ToList();
			Assert.Equal(new[] { "Dictate", "ProDictate" }, items.Select(i => i.LinkText).ToArray());
			Assert.Empty(m_processes.Started);

			ClickLink(items[1]);

			// The recorder joins file and arguments with "|", so the entry is the chosen
			// executable's full path followed by the activation id, subscription and extra
			// arguments; the form is expected to close after the start.
			Assert.Equal(Path.Combine(Path.Combine(m_folder, "ProDictate"), "SEPDict.exe") + "| /activateselive:ACT-1 /subscription:42 /extra1:user", Assert.Single(m_processes.Started));
			Assert.True(form.IsDisposed);
		}

		[Fact]
		public void OneApplication_StartsByItself_StartErrorIsShown()
		{
			Install("Transcribe", "SETrans.exe");
			m_processes.Failure = new InvalidOperationException("cannot start");
			// With one matching application no choice is offered: the start is tried at once, its
			// failure reaches the recorded error box with the full command line, and the form
			// closes.
			FrmActivationStarterMain form = Start("role=T", "id=ACT-2", "subsId=7", "extra1=typist");
			// done never passes, so this returns only when the form has closed or after the
			// 15-second limit.
			WaitForPage(form, c => false);

			Assert.Single(m_processes.Started);
			Assert.Contains("SETrans.exe /activateselive:ACT-2 /subscription:7 /extra1:typist", Assert.Single(m_messages.Shown));
			Assert.True(form.IsDisposed);
		}

		/// <summary>
		/// The link goes through the real ProcessHelper to the desktop's opener: a script named
		/// xdg-open on PATH notes the URL it is handed.
		/// </summary>
		[Fact]
		public void NoApplication_OffersDownloadPerTypeOfRole_ClickOpensUrl()
		{
			string opened = Path.Combine(m_folder, "opened.txt");
			string bin = Path.Combine(m_folder, "bin");
			Directory.CreateDirectory(bin);
			// The script writes to a temporary name and then renames it, so the polling loop below
			// never reads a half-written file.
			File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" > " + opened + ".tmp && mv " + opened + ".tmp " + opened + "\n");
			System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
			string path = Environment.GetEnvironmentVariable("PATH");
			// The bin folder goes first on PATH so its xdg-open is the one found; the old PATH is
			// put back after the wait.
			Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
			// Registering a plain ProcessHelper puts the real start path back for this test.
			ObjectFactory.RegisterInstance(new ProcessHelper());
			Install("Dictate", "SEDict.exe");
			FrmActivationStarterMain form = Start("role=T", "id=ACT-3", "subsId=7", "extra1=typist");
			Control page = WaitForPage(form, c => c is NoSuitableApplicationFoundPage);
			List<ActivationApplicationItemControlBase> items = All<ActivationApplicationItemControlBase>(page).ToList();
			// Only Dictate is installed, so role T finds no match and one download link per
			// transcription type is expected, Transcribe before ProTranscribe.
			Assert.Equal(new[] { Enums.SEAppType.Transcribe, Enums.SEAppType.ProTranscribe }, items.Select(i => i.ApplicationType).ToArray());
			Assert.All(items, i => Assert.StartsWith("Download application", i.LinkText));

			ClickLink(items[1]);
			// Waits up to 5 seconds, 100 checks 50 ms apart, for the script to write its file.
			for (int i = 0; i < 100 && !File.Exists(opened); i++)
			{
				Thread.Sleep(50);
			}
			Environment.SetEnvironmentVariable("PATH", path);

			// echo adds a newline after the URL it was handed.
			Assert.Equal(Constants.ApplicationDownloadURLs.DownloadURLByAppType[Enums.SEAppType.ProTranscribe] + "\n", File.ReadAllText(opened));
			Assert.True(form.IsDisposed);
		}

		private class RecordingProcessHelper : ProcessHelper
		{
			internal readonly List<string> Running = new List<string>();
			internal readonly List<string> Started = new List<string>();
			internal Exception Failure;

			/// <summary>
			/// Names are compared exactly as the test adds them, with no extension.
			/// </summary>
			public override bool CheckProcessExists(string procName)
			{
				return Running.Contains(procName);
			}

			public override void Start(string fileOrUrl)
			{
				Started.Add(fileOrUrl);
			}

			/// <summary>
			/// The call is recorded before the set failure is thrown, so a failed start still
			/// appears in Started.
			/// </summary>
			public override void Start(string file, string args)
			{
				Started.Add(file + "|" + args);
				if (Failure != null)
				{
					throw Failure;
				}
			}
		}

		private class RecordingMessageBoxDisplayer : MessageBoxDisplayer
		{
			internal readonly List<string> Shown = new List<string>();

			/// <summary>
			/// Each error message is kept and answered with OK, so no box waits for a user.
			/// </summary>
			public override DialogResult ShowError(IWin32Window owner, string errorMessage)
			{
				Shown.Add(errorMessage);
				return DialogResult.OK;
			}
		}
	}
}
