using System;
using System.Runtime.InteropServices;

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

		private const int GWL_STYLE = -16;
		private const int WS_SYSMENU = 0x00080000;

		[DllImport("user32.dll", SetLastError = true)]
		private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

		[DllImport("user32.dll", SetLastError = true)]
		private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

		/// <summary>
		/// Removes the control box (window menu with the close button) from the title bar of the
		/// window; all other style bits stay.
		/// </summary>
		/// <param name="hwnd">Handle of the window.</param>
		public virtual void RemoveControlBox(IntPtr hwnd)
		{
			int style = GetWindowLong(hwnd, GWL_STYLE);
			SetWindowLong(hwnd, GWL_STYLE, style & ~WS_SYSMENU);
		}
	}
}
