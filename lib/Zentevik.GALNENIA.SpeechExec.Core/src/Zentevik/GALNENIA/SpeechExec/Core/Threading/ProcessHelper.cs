using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Zentevik.GALNENIA.SpeechExec.Core.Threading
{
	/// <summary>
	/// Starts and finds processes, and runs work in the background.
	/// </summary>
	public class ProcessHelper
	{
		/// <summary>
		/// True when a process of that name (without extension) runs.
		/// </summary>
		public virtual bool CheckProcessExists(string procName)
		{
			Process[] processes = Process.GetProcessesByName(procName);
			try
			{
				return processes.Length > 0;
			}
			finally
			{
				foreach (Process p in processes)
				{
					p.Dispose();
				}
			}
		}

		/// <summary>
		/// Runs doWork on a background worker; workerCompleted follows on the caller's context.
		/// </summary>
		public virtual void StartActionInBackgroundWorker(DoWorkEventHandler doWork, RunWorkerCompletedEventHandler workerCompleted)
		{
			BackgroundWorker worker = new BackgroundWorker();
			worker.DoWork += doWork;
			worker.RunWorkerCompleted += (s, e) =>
			{
				try
				{
					if (workerCompleted != null)
					{
						workerCompleted(s, e);
					}
				}
				finally
				{
					worker.Dispose();
				}
			};
			worker.RunWorkerAsync();
		}

		/// <summary>
		/// Opens a file, a program or a URL with the program the desktop assigns to it. Off Windows
		/// a URL (https:, mailto: ...) goes to the desktop's opener "xdg-open", found on PATH.
		/// </summary>
		public virtual void Start(string fileOrUrl)
		{
			Uri uri;
			if (Environment.OSVersion.Platform == PlatformID.Unix && Uri.TryCreate(fileOrUrl, UriKind.Absolute, out uri) && !uri.IsFile)
			{
				ProcessStartInfo startInfo = new ProcessStartInfo("xdg-open", "\"" + fileOrUrl.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"");
				startInfo.UseShellExecute = false;
				Process.Start(startInfo).Dispose();
				return;
			}
			Process.Start(fileOrUrl);
		}

		/// <summary>
		/// Starts a program with arguments.
		/// </summary>
		public virtual void Start(string file, string args)
		{
			Process.Start(file, args);
		}

		/// <summary>
		/// Starts the program in the folder with administrator rights (the "runas" verb) and waits up
		/// to timeout milliseconds for it to end; its exit code, or -1 when it did not end in time.
		/// </summary>
		public virtual int StartElevated(string appName, string appDirectory, string args, int timeout)
		{
			ProcessStartInfo startInfo = new ProcessStartInfo(System.IO.Path.Combine(appDirectory, appName), args);
			startInfo.WorkingDirectory = appDirectory;
			startInfo.UseShellExecute = true;
			startInfo.Verb = "runas";
			using (Process process = Process.Start(startInfo))
			{
				if (!process.WaitForExit(timeout))
				{
					return -1;
				}
				return process.ExitCode;
			}
		}
	}
}
