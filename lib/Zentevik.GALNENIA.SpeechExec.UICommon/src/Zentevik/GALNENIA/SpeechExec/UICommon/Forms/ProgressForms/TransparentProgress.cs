using System;
using System.Drawing;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Resources;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms.ProgressForms
{
	/// <summary>
	/// A small borderless "please wait" window over the parent while a worker runs: a running bar
	/// and the step text. It closes itself when the worker calls End.
	/// </summary>
	public class TransparentProgress : FrmBeginEndCallbackBase
	{
		private readonly Label m_lblText = new Label();
		private readonly ProgressBar m_progressBar = new ProgressBar();
		private readonly Button m_btnCancel = new Button();

		/// <summary>Creates the window.</summary>
		public TransparentProgress()
		{
			Trace.LogEnter("TransparentProgress", "TransparentProgress");
			Name = "TransparentProgress";
			FormBorderStyle = FormBorderStyle.None;
			ClientSize = new Size(300, 76);
			BackColor = Color.FromArgb(222, 238, 251);
			Opacity = 0.9;
			m_lblText.SetBounds(10, 8, 280, 20);
			m_progressBar.SetBounds(10, 32, 280, 14);
			m_progressBar.Style = ProgressBarStyle.Marquee;
			m_btnCancel.SetBounds(210, 50, 80, 22);
			m_btnCancel.Text = UICommonStrings.TEXT_CANCEL;
			m_btnCancel.Click += delegate { IsAborting = true; m_btnCancel.Enabled = false; };
			Controls.AddRange(new Control[] { m_lblText, m_progressBar, m_btnCancel });
		}

		/// <summary>Whether the window takes its last position on first paint (it is always placed over the parent here).</summary>
		public bool RestorePositionInFirstPaint { get; set; }

		/// <summary>Whether the cancel button shows.</summary>
		public bool CancelButtonVisible
		{
			get { return m_btnCancel.Visible; }
			set { m_btnCancel.Visible = value; }
		}

		/// <summary>Whether the cancel button can be pressed.</summary>
		public bool CancelButtonEnabled
		{
			get { return m_btnCancel.Enabled; }
			set { m_btnCancel.Enabled = value; }
		}

		/// <summary>Whether the running bar shows.</summary>
		public bool ProgressBarVisible
		{
			get { return m_progressBar.Visible; }
			set { m_progressBar.Visible = value; }
		}

		/// <summary>Shows the step text.</summary>
		protected override void OnSetProgressLabel(string progressLabel) { m_lblText.Text = progressLabel; }

		/// <summary>Closes the window.</summary>
		protected override void OnEnd() { Close(); }
	}
}
