using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;

namespace SpeechExec.Core.UI.WinForms.Forms
{
	/// <summary>
	/// A question with a title, a message, an icon and a column of command buttons, each with a
	/// title and a description. A button either closes the dialog with its result or runs an action
	/// (with this dialog as the parent) and then closes it with OK.
	/// </summary>
	public class FrmTaskDialog : FrmBase
	{
		private readonly Label m_lblTitle = new Label();
		private readonly Label m_lblMessage = new Label();
		private readonly PictureBox m_picIcon = new PictureBox();
		private readonly FlowLayoutPanel m_pnlButtons = new FlowLayoutPanel();
		private readonly SortedDictionary<int, Button> m_buttons = new SortedDictionary<int, Button>();
		private Icon m_icon;
		private bool m_isCancelable;

		/// <summary>Creates an empty dialog.</summary>
		public FrmTaskDialog()
		{
			Trace.LogEnter("FrmTaskDialog", "FrmTaskDialog");
			Name = "FrmTaskDialog";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			RestoreSizeInFirstPaint = false;
			ClientSize = new Size(460, 300);
			ControlBox = false;
			KeyPreview = true;

			m_picIcon.SetBounds(12, 12, 32, 32);
			m_picIcon.SizeMode = PictureBoxSizeMode.CenterImage;
			m_lblTitle.SetBounds(54, 12, 394, 24);
			m_lblTitle.Font = new Font(Font.FontFamily, 11f, FontStyle.Bold);
			m_lblTitle.ForeColor = Color.FromArgb(0, 51, 153);
			m_lblMessage.SetBounds(54, 40, 394, 40);
			m_pnlButtons.SetBounds(54, 84, 394, 200);
			m_pnlButtons.FlowDirection = FlowDirection.TopDown;
			m_pnlButtons.WrapContents = false;
			Controls.AddRange(new Control[] { m_picIcon, m_lblTitle, m_lblMessage, m_pnlButtons });
		}

		/// <summary>Bold first line.</summary>
		public string Title
		{
			get { return m_lblTitle.Text; }
			set { m_lblTitle.Text = value; Text = value; }
		}

		/// <summary>The question.</summary>
		public string Message
		{
			get { return m_lblMessage.Text; }
			set { m_lblMessage.Text = value; }
		}

		/// <summary>Icon shown beside the title.</summary>
		public new Icon Icon
		{
			get { return m_icon; }
			set { m_icon = value; m_picIcon.Image = value == null ? null : value.ToBitmap(); }
		}

		/// <summary>Whether Escape closes the dialog with Cancel.</summary>
		public bool IsCancelable
		{
			get { return m_isCancelable; }
			set { m_isCancelable = value; ControlBox = value; }
		}

		/// <summary>Whether the buttons need administrator rights (marked in their text only).</summary>
		public bool NeedAdminPrivileges { get; set; }

		/// <summary>Button <paramref name="index"/> runs <paramref name="action"/>.</summary>
		public void SetButtonOptions(int index, string title, string description, Action<Form> action)
		{
			SetButtonOptions(index, title, description, null, action);
		}

		/// <summary>Button <paramref name="index"/>, with a second description line, runs <paramref name="action"/>.</summary>
		public void SetButtonOptions(int index, string title, string description, string description2, Action<Form> action)
		{
			Button button = CreateButton(index, title, description, description2, null);
			button.Click += delegate
			{
				action(this);
				DialogResult = DialogResult.OK;
			};
		}

		/// <summary>Button <paramref name="index"/> closes the dialog with the DialogResult number <paramref name="dialogResult"/>.</summary>
		public void SetButtonOptions(int index, string title, string description, int dialogResult, Image image)
		{
			Button button = CreateButton(index, title, description, null, image);
			button.Click += delegate { DialogResult = (DialogResult)dialogResult; };
		}

		/// <summary>Gives button <paramref name="index"/> the focus.</summary>
		public void SelectButton(int index)
		{
			Button button;
			if (m_buttons.TryGetValue(index, out button))
			{
				AcceptButton = button;
				ActiveControl = button;
			}
		}

		/// <summary>Escape cancels when the dialog is cancelable.</summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape && m_isCancelable)
			{
				DialogResult = DialogResult.Cancel;
			}
			base.OnKeyDown(e);
		}

		/// <summary>Only cancelable dialogs close by the window's close box.</summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing && DialogResult == DialogResult.None && !m_isCancelable)
			{
				e.Cancel = true;
			}
			base.OnFormClosing(e);
		}

		private Button CreateButton(int index, string title, string description, string description2, Image image)
		{
			Button button;
			if (m_buttons.TryGetValue(index, out button))
			{
				m_pnlButtons.Controls.Remove(button);
				button.Dispose();
			}
			button = new Button();
			button.Name = "btnOption" + index;
			button.FlatStyle = FlatStyle.Flat;
			button.FlatAppearance.BorderColor = Color.FromArgb(200, 214, 232);
			button.TextAlign = ContentAlignment.MiddleLeft;
			button.ImageAlign = ContentAlignment.MiddleLeft;
			button.TextImageRelation = TextImageRelation.ImageBeforeText;
			button.Image = image;
			button.UseMnemonic = false;
			string text = "\u2192 " + title + (NeedAdminPrivileges ? " (admin)" : "");
			if (!string.IsNullOrEmpty(description)) { text += Environment.NewLine + "    " + description; }
			if (!string.IsNullOrEmpty(description2)) { text += Environment.NewLine + "    " + description2; }
			button.Text = text;
			int lines = text.Split('\n').Length;
			button.Size = new Size(386, 12 + lines * 16);
			m_buttons[index] = button;
			m_pnlButtons.Controls.Clear();
			m_pnlButtons.Controls.AddRange(new List<Button>(m_buttons.Values).ToArray());
			int height = 0;
			foreach (Button b in m_buttons.Values) { height += b.Height + b.Margin.Vertical; }
			m_pnlButtons.Height = height + 4;
			ClientSize = new Size(ClientSize.Width, m_pnlButtons.Bottom + 12);
			return button;
		}
	}
}
