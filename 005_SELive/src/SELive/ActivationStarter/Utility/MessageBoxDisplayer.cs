/*
 * Shows error message boxes through a virtual method, so tests can suppress the dialog.
 */
using System.Windows.Forms;
using SELive.ActivationStarter.Resources;
using Zentevik.GALNENIA.SpeechExec;

namespace SELive.ActivationStarter.Utility
{
	public class MessageBoxDisplayer
	{
		public MessageBoxDisplayer()
		{
			Trace.LogEnter("MessageBoxDisplayer", "MessageBoxDisplayer");
		}

		// easier to stub when protected style
		public virtual DialogResult ShowError(IWin32Window owner, string errorMessage)
		{
			Trace.LogEnter("MessageBoxDisplayer", "ShowError", "{0}", errorMessage);
			// An OK button and error icon are fixed, the title comes from localized resources, and
			// the box is modal to owner.
			return MessageBox.Show(owner, errorMessage, ActivationStarterStrings.TitleError, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}
}
