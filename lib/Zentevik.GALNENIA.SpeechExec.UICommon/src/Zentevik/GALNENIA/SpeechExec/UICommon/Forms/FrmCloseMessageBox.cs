using System.Drawing;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms
{
	/// <summary>
	/// A message with one button that closes it, shown while another program's dialog is open.
	/// </summary>
	public class FrmCloseMessageBox : FrmBase
	{
		private readonly Label m_lblMessage = new Label();
		private readonly Button m_btnClose = new Button();

		/// <summary>
		/// Creates the form.
		/// </summary>
		public FrmCloseMessageBox()
		{
			Trace.LogEnter("FrmCloseMessageBox", "FrmCloseMessageBox");
			RestoreSizeInFirstPaint = false;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(360, 120);
			m_lblMessage.SetBounds(12, 12, 336, 60);
			m_btnClose.SetBounds(264, 84, 84, 26);
			m_btnClose.DialogResult = DialogResult.Cancel;
			Controls.Add(m_lblMessage);
			Controls.Add(m_btnClose);
			CancelButton = m_btnClose;
		}

		/// <summary>The window title.</summary>
		public string Title { get { return Text; } set { Text = value; } }

		/// <summary>The message.</summary>
		public string Message { get { return m_lblMessage.Text; } set { m_lblMessage.Text = value; } }

		/// <summary>The button's text.</summary>
		public string ButtonText { get { return m_btnClose.Text; } set { m_btnClose.Text = value; } }
	}
}
