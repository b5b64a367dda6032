using System;

namespace SpeechExec.Core.WinAPI
{
	/// <summary>
	/// Windows system queries the product asks through the object factory.
	/// </summary>
	public class WinApiFunctionality
	{
		/// <summary>
		/// True when the program runs in a remote (terminal services / Citrix) session. Windows sets
		/// SESSIONNAME to "Console" for a local session and to "RDP-…"/"ICA-…" for a remote one.
		/// </summary>
		public virtual bool IsRunningInTerminalServices
		{
			get
			{
				string session = Environment.GetEnvironmentVariable("SESSIONNAME");
				return !String.IsNullOrEmpty(session)
					&& !String.Equals(session, "Console", StringComparison.OrdinalIgnoreCase);
			}
		}
	}
}
