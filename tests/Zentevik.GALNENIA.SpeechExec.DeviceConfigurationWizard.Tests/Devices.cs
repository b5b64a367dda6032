using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using SpeechExec.Core.WinAPI;
using SpeechMikeDevices;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Core;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard.Tests
{
	/// <summary>
	/// Each test plugs its devices into a device file of its own (in a temp folder) and runs as
	/// author outside terminal services unless it says otherwise.
	/// </summary>
	public abstract class DeviceTestBase : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "dcwizard-" + Guid.NewGuid().ToString("N"));

		protected DeviceTestBase()
		{
			Directory.CreateDirectory(m_folder);
			DeviceBus.FilePath = Path.Combine(m_folder, "devices.xml");
			AppType.I.IsAuthor = true;
		}

		public void Dispose()
		{
			DeviceBus.FilePath = null;
			AppType.I.IsAuthor = true;
			if (ObjectFactory.ContainsInstance<WinApiFunctionality>())
			{
				ObjectFactory.UnregisterInstance(typeof(WinApiFunctionality));
			}
			Directory.Delete(m_folder, true);
		}

		/// <summary>Plugs in exactly these devices (XML "device" elements).</summary>
		protected static void Plug(params string[] devices)
		{
			File.WriteAllText(DeviceBus.FilePath, "<devices>" + string.Join("", devices) + "</devices>");
		}

		protected static string SpeechMike(int lfh, string inner = "", string attributes = "")
		{
			return string.Format("<device kind='SpeechMike' lfh='{0}' firmware='532' serial='SM{0}' {1}>{2}</device>", lfh, attributes, inner);
		}

		protected static string FootControl(int lfh, params string[] pedals)
		{
			string inner = string.Join("", pedals.Select((p, i) => string.Format("<pedal index='{0}' event='{1}' />", i + 1, p)));
			return string.Format("<device kind='FootControl' lfh='{0}' firmware='258' serial='FC{0}'>{1}</device>", lfh, inner);
		}

		/// <summary>The stored device with this LFH number.</summary>
		protected static UsbDevice Stored(int lfh)
		{
			return DeviceBus.FindByLfh(lfh);
		}

		/// <summary>Makes the program believe it runs in a remote session.</summary>
		protected static void RunInTerminalServices()
		{
			ObjectFactory.RegisterInstance<WinApiFunctionality>(new TerminalServices());
		}

		private class TerminalServices : WinApiFunctionality
		{
			public override bool IsRunningInTerminalServices
			{
				get { return true; }
			}
		}
	}

	/// <summary>
	/// Runs UI code on a thread of its own and answers the modal windows it opens.
	/// </summary>
	internal static class Ui
	{
		/// <summary>
		/// Runs the action; every modal window that opens is handed to answer, which closes it.
		/// Returns the texts of the message boxes seen.
		/// </summary>
		internal static List<string> Run(Action action, Action<Form> answer)
		{
			List<string> seen = new List<string>();
			Exception error = null;
			Thread thread = new Thread(() =>
			{
				HashSet<Form> handled = new HashSet<Form>();
				using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
				{
					timer.Interval = 100;
					timer.Tick += delegate
					{
						foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
						{
							if (f.Modal && f.Visible && !handled.Contains(f))
							{
								handled.Add(f);
								if (f.GetType().Name.Contains("MessageBox"))
								{
									FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
									seen.Add(text == null ? f.Text : (string)text.GetValue(f));
								}
								// answered after the tick, so the timer keeps ticking in the
								// modal loops the answer opens
								f.BeginInvoke(answer, f);
							}
						}
					};
					timer.Start();
					try { action(); }
					catch (Exception e) { error = e; }
				}
			});
			thread.IsBackground = true;
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			Assert.True(thread.Join(TimeSpan.FromSeconds(60)), "UI action did not finish");
			if (error != null)
			{
				throw new Exception("UI action failed", error);
			}
			return seen;
		}

		/// <summary>A private field of an object.</summary>
		internal static T Field<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		/// <summary>Clicks Next (or Finish) in the wizard dialog.</summary>
		internal static void Next(Form wizard)
		{
			object next = Field<object>(wizard, "btnNext");
			wizard.GetType().GetMethod("changeActiveTab", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(wizard, new object[] { next, EventArgs.Empty });
		}

		/// <summary>The wizard page control inside the dialog.</summary>
		internal static T Page<T>(Form wizard)
		{
			return Field<T>(wizard, "wizardControl");
		}
	}
}
