/*
 * Shows a fixed message that fills the page with 8 pixels of padding. The exception is only
 * written to the trace.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SELive.ActivationStarter.Resources;
using Zentevik.GALNENIA.SpeechExec;

namespace SELive.ActivationStarter.Controls.Pages
{
	/// <summary>
	/// Tells the user that the command line could not be used for an activation.
	/// </summary>
	public class InvalidCommandLinePage : BasePages.BasePage
	{
		private readonly Label lblMessage = new Label();

		public InvalidCommandLinePage(Exception error)
		{
			// A null error is logged as an empty string.
			Trace.LogEnter("InvalidCommandLinePage", "InvalidCommandLinePage", "{0}", error == null ? "" : error.Message);
			BackColor = Color.White;
			lblMessage.ForeColor = SpeechExec.Core.UI.WinForms.Styling.StyleConstants.DefaultForeColor;
			lblMessage.Text = ActivationStarterStrings.InvalidCommandLine;
			lblMessage.Dock = DockStyle.Fill;
			lblMessage.Padding = new Padding(8);
			Controls.Add(lblMessage);
		}
	}
}
