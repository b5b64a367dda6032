/*
 * Shows a message and a Retry button on a white page. Retry asks the hosting main form to run its
 * start-up steps again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SELive.ActivationStarter.Forms;
using SELive.ActivationStarter.Resources;
using Zentevik.GALNENIA.SpeechExec;

namespace SELive.ActivationStarter.Controls.Pages
{
	/// <summary>
	/// Asks the user to exit the running SpeechExec application; Retry runs the start-up steps again.
	/// </summary>
	public class SpeechExecProcessAlreadyRunningPage : BasePages.BasePage
	{
		private readonly Label lblMessage = new Label();
		internal readonly Button btnRetry = new Button();

		public SpeechExecProcessAlreadyRunningPage()
		{
			Trace.LogEnter("SpeechExecProcessAlreadyRunningPage", "SpeechExecProcessAlreadyRunningPage");
			BackColor = Color.White;
			lblMessage.ForeColor = SpeechExec.Core.UI.WinForms.Styling.StyleConstants.DefaultForeColor;
			// The resource text marks line breaks as "<br />", and the Label needs real newlines.
			lblMessage.Text = ActivationStarterStrings.SpeechExecApplicationAlreadyRunningExitAndRetryActivation.Replace("<br />", Environment.NewLine);
			lblMessage.SetBounds(8, 8, 540, 80);
			// Anchored left and right, so the label widens with the page. The button sits below it
			// at y 96, which is the label's bottom at 88 plus an 8-pixel gap.
			lblMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			btnRetry.Text = ActivationStarterStrings.Retry;
			btnRetry.SetBounds(8, 96, 90, 26);
			btnRetry.Click += btnRetry_Click;
			Controls.Add(lblMessage);
			Controls.Add(btnRetry);
		}

		private void btnRetry_Click(object sender, EventArgs e)
		{
			Trace.LogEnter("SpeechExecProcessAlreadyRunningPage", "btnRetry_Click");
			// FindForm gives null when the page is not on a form. Retry only does something when
			// the host is FrmActivationStarterMain; otherwise the click is ignored.
			FrmActivationStarterMain mainForm = FindForm() as FrmActivationStarterMain;
			if (mainForm != null)
			{
				mainForm.RunStartupSteps();
			}
		}
	}
}
