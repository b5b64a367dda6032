using System;
using System.Drawing;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common.EventHandling;
using Zentevik.GALNENIA.SpeechExec.Common.Resources;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms
{
	/// <summary>
	/// An error message with a link to troubleshooting help; the link runs the caller's callback and
	/// closes the message.
	/// </summary>
	public class FrmMessageWithLink : FrmBase
	{
		private readonly PictureBox m_picIcon = new PictureBox();
		private readonly Label m_lblMessage = new Label();
		private readonly LinkLabel m_lnkTroubleshooting = new LinkLabel();
		private readonly Button m_btnOK = new Button();
		private VoidDelegate m_linkClickedCallback;

		/// <summary>
		/// Creates the message.
		/// </summary>
		public FrmMessageWithLink()
		{
			Trace.LogEnter("FrmMessageWithLink", "FrmMessageWithLink");
			RestoreSizeInFirstPaint = false;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(400, 130);
			Text = CommonStrings.ERROR;
			m_picIcon.Bounds = new Rectangle(12, 12, 32, 32);
			m_picIcon.Image = SystemIcons.Error.ToBitmap();
			m_lblMessage.Bounds = new Rectangle(56, 12, 332, 56);
			m_lnkTroubleshooting.Bounds = new Rectangle(56, 72, 332, 20);
			m_lnkTroubleshooting.Text = "Troubleshooting";
			m_lnkTroubleshooting.LinkClicked += LnkTroubleshooting_LinkClicked;
			m_btnOK.Bounds = new Rectangle(304, 98, 84, 26);
			m_btnOK.Text = "OK";
			m_btnOK.DialogResult = DialogResult.OK;
			Controls.Add(m_picIcon);
			Controls.Add(m_lblMessage);
			Controls.Add(m_lnkTroubleshooting);
			Controls.Add(m_btnOK);
			AcceptButton = m_btnOK;
		}

		/// <summary>
		/// The message shown.
		/// </summary>
		public string Message
		{
			get { return m_lblMessage.Text; }
			set { m_lblMessage.Text = value; }
		}

		/// <summary>
		/// Run when the troubleshooting link is clicked (no link is shown when null).
		/// </summary>
		public VoidDelegate LinkClickedCallback
		{
			get { return m_linkClickedCallback; }
			set
			{
				m_linkClickedCallback = value;
				m_lnkTroubleshooting.Visible = value != null;
			}
		}

		/// <summary>
		/// Clicks the troubleshooting link.
		/// </summary>
		public void ClickLink()
		{
			Trace.LogEnter("FrmMessageWithLink", "ClickLink");
			VoidDelegate callback = m_linkClickedCallback;
			DialogResult = DialogResult.OK;
			if (callback != null)
			{
				callback();
			}
		}

		/// <summary>
		/// Shows the error as a modal message; the link runs <paramref name="linkClickedCallback"/>.
		/// </summary>
		public static void ShowErrorWithTroubleshootingLink(string message, IWin32Window parent, VoidDelegate linkClickedCallback)
		{
			Trace.LogEnter("FrmMessageWithLink", "ShowErrorWithTroubleshootingLink", "{0}", message);
			using (FrmMessageWithLink form = new FrmMessageWithLink())
			{
				form.Message = message;
				form.LinkClickedCallback = linkClickedCallback;
				form.ShowDialog(parent);
			}
		}

		private void LnkTroubleshooting_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ClickLink();
		}
	}
}
