using System.IO;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common.EventHandling;
using Zentevik.GALNENIA.SpeechExec.Common.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Recognition.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation
{
	/// <summary>What the thread that lists the adaptation folder reports to.</summary>
	public class RefreshAdaptationDictationsThreadParam
	{
		/// <summary>The progress display.</summary>
		public IProgressCallback ProgressForm { get; set; }
	}

	/// <summary>
	/// Watches the adaptation folder of <see cref="AdaptationManager.I"/>: every change lists the
	/// waiting dictations again (on the owner form's thread); a missing folder is reported.
	/// </summary>
	public class AdaptationFolderMonitor
	{
		private readonly Form m_owner;
		private FileSystemWatcher m_watcher;

		/// <summary>Creates a stopped monitor whose events arrive on <paramref name="owner"/>'s thread.</summary>
		public AdaptationFolderMonitor(Form owner)
		{
			Trace.LogEnter("AdaptationFolderMonitor", "AdaptationFolderMonitor");
			m_owner = owner;
		}

		/// <summary>The waiting dictations, after every listing.</summary>
		public event TemplatedVoidDelegate<AdaptationInformation[]> AdaptationFolderContentChanged;
		/// <summary>The folder (its path given) cannot be read.</summary>
		public event TemplatedVoidDelegate<string> AdaptationFolderNotAvailable;

		/// <summary>Whether the folder is being watched.</summary>
		public bool IsRunning
		{
			get { return m_watcher != null && m_watcher.EnableRaisingEvents; }
		}

		/// <summary>Starts watching and lists the folder once.</summary>
		public void Start()
		{
			Trace.LogEnter("AdaptationFolderMonitor", "Start");
			string folder = AdaptationManager.I.AdaptationFolderPath;
			if (!Directory.Exists(folder))
			{
				RaiseNotAvailable(folder);
				return;
			}
			if (m_watcher == null || m_watcher.Path != folder)
			{
				Stop();
				m_watcher = new FileSystemWatcher(folder);
				if (m_owner != null && m_owner.IsHandleCreated) { m_watcher.SynchronizingObject = m_owner; }
				m_watcher.Created += delegate { Refresh(); };
				m_watcher.Deleted += delegate { Refresh(); };
				m_watcher.Renamed += delegate { Refresh(); };
				m_watcher.Changed += delegate { Refresh(); };
			}
			m_watcher.EnableRaisingEvents = true;
			Refresh();
		}

		/// <summary>Stops watching.</summary>
		public void Stop()
		{
			Trace.LogEnter("AdaptationFolderMonitor", "Stop");
			if (m_watcher != null)
			{
				m_watcher.EnableRaisingEvents = false;
			}
		}

		/// <summary>
		/// Lists the folder, reporting to the parameter's progress display, and raises
		/// AdaptationFolderContentChanged; <paramref name="notifyAdaptationManager"/> also lets the
		/// adaptation manager raise its own event.
		/// </summary>
		public void CollectDictations(RefreshAdaptationDictationsThreadParam param, bool notifyAdaptationManager)
		{
			Trace.LogEnter("AdaptationFolderMonitor", "CollectDictations", "{0}", notifyAdaptationManager);
			AdaptationManager manager = AdaptationManager.I;
			if (!manager.IsAdaptationFolderExists)
			{
				RaiseNotAvailable(manager.AdaptationFolderPath);
				return;
			}
			if (param != null && param.ProgressForm != null)
			{
				param.ProgressForm.SetProgressLabel(Strings.ADAPTATION_COLLECTING_DICTATIONS);
			}
			if (notifyAdaptationManager)
			{
				manager.GetDictationsForAdaptation(AdaptationMode.Full, false, param == null ? null : param.ProgressForm, null);
			}
			AdaptationInformation[] infos = manager.GetAdaptationInformation();
			if (AdaptationFolderContentChanged != null) { AdaptationFolderContentChanged(infos); }
		}

		private void Refresh()
		{
			try
			{
				CollectDictations(null, false);
			}
			catch (IOException ex)
			{
				Trace.LogError(ex);
				RaiseNotAvailable(AdaptationManager.I.AdaptationFolderPath);
			}
		}

		private void RaiseNotAvailable(string folder)
		{
			if (AdaptationFolderNotAvailable != null) { AdaptationFolderNotAvailable(folder); }
		}
	}

	/// <summary>Starts and stops a monitor that may be missing.</summary>
	public class AdaptationFolderMonitorHelper
	{
		/// <summary>Starts <paramref name="monitor"/> (null: nothing).</summary>
		public void StartAdaptationFolderMonitor(AdaptationFolderMonitor monitor)
		{
			Trace.LogEnter("AdaptationFolderMonitorHelper", "StartAdaptationFolderMonitor");
			if (monitor != null) { monitor.Start(); }
		}

		/// <summary>Stops <paramref name="monitor"/> (null: nothing).</summary>
		public void StopAdaptationFolderMonitor(AdaptationFolderMonitor monitor)
		{
			Trace.LogEnter("AdaptationFolderMonitorHelper", "StopAdaptationFolderMonitor");
			if (monitor != null) { monitor.Stop(); }
		}
	}
}
