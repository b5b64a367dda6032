using System;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Util
{
	/// <summary>
	/// Helpers on WinForms controls.
	/// </summary>
	public static class ControlExtensions
	{
		/// <summary>
		/// Runs <paramref name="action"/> on the control's thread (waiting for it); does nothing once
		/// the control is gone.
		/// </summary>
		public static void InvokeIfRequired(this Control control, Action action)
		{
			if (control.IsDisposed)
			{
				return;
			}
			if (!control.InvokeRequired)
			{
				action();
				return;
			}
			try
			{
				control.Invoke(action);
			}
			catch (ObjectDisposedException)
			{
			}
			catch (InvalidOperationException)
			{
				// The handle went away between the check and the call.
			}
		}
	}
}
