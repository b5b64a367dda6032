using System.Drawing;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Resources;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms
{
	/// <summary>
	/// A message box with an icon, an OK button and a "do not show again" check box (hidden when
	/// CheckBoxText is null). It can be shown modal or modeless.
	/// </summary>
	public class FrmMessageWithDisableChk : FrmBase
	{
		private readonly PictureBox m_picIcon = new PictureBox();
		private readonly Label m_lblMessage = new Label();
		private readonly CheckBox m_chkDisable = new CheckBox();
		private readonly Button m_btnOK = new Button();
		private Icon m_icon;

		/// <summary>Creates the box.</summary>
		public FrmMessageWithDisableChk()
		{
			Trace.LogEnter("FrmMessageWithDisableChk", "FrmMessageWithDisableChk");
			Name = "FrmMessageWithDisableChk";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			RestoreSizeInFirstPaint = false;
			ClientSize = new Size(400, 130);
			m_picIcon.SetBounds(12, 12, 32, 32);
			m_picIcon.SizeMode = PictureBoxSizeMode.CenterImage;
			m_lblMessage.SetBounds(54, 12, 334, 60);
			m_lblMessage.Name = "lblMessage";
			m_chkDisable.SetBounds(54, 96, 230, 22);
			m_chkDisable.Text = UICommonStrings.TEXT_DO_NOT_SHOW_AGAIN;
			m_btnOK.SetBounds(300, 94, 88, 26);
			m_btnOK.Name = "btnOK";
			m_btnOK.Text = UICommonStrings.TEXT_OK;
			m_btnOK.DialogResult = DialogResult.OK;
			m_btnOK.Click += delegate { Close(); };
			AcceptButton = m_btnOK;
			Controls.AddRange(new Control[] { m_picIcon, m_lblMessage, m_chkDisable, m_btnOK });
		}

		/// <summary>Title of the box.</summary>
		public string Title
		{
			get { return Text; }
			set { Text = value; }
		}

		/// <summary>The message.</summary>
		public string Message
		{
			get { return m_lblMessage.Text; }
			set { m_lblMessage.Text = value; }
		}

		/// <summary>Icon beside the message.</summary>
		public new Icon Icon
		{
			get { return m_icon; }
			set { m_icon = value; m_picIcon.Image = value == null ? null : value.ToBitmap(); }
		}

		/// <summary>Text of the check box; null hides it.</summary>
		public string CheckBoxText
		{
			get { return m_chkDisable.Visible ? m_chkDisable.Text : null; }
			set { m_chkDisable.Text = value ?? ""; m_chkDisable.Visible = value != null; }
		}

		/// <summary>Whether the user ticked the check box.</summary>
		public bool IsChecked
		{
			get { return m_chkDisable.Checked; }
		}
	}
}
