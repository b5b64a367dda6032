using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common.EventHandling;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms
{
	/// <summary>
	/// An error message with a link to troubleshooting help. Plainest form; the on-line recognition issue completes it.
	/// </summary>
	public static class FrmMessageWithLink
	{
		/// <summary>
		/// Shows the error; the link callback is not offered by this form yet.
		/// </summary>
		public static void ShowErrorWithTroubleshootingLink(string message, IWin32Window parent, VoidDelegate linkClickedCallback)
		{
			MessageBox.Show(parent, message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}
}
