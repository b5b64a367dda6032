using System;
using System.Drawing;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms.ProgressForms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Resources;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms
{
	/// <summary>
	/// A progress dialog: a text, a progress bar and a cancel button. The cancel button raises
	/// CancelButtonClicked; without a handler it marks the work as aborting and closes the form.
	/// </summary>
	public class FrmProgress : FrmBeginEndCallbackBase
	{
		private readonly Label m_lblProgress = new Label();
		private readonly ProgressBar m_progressBar = new ProgressBar();
		private readonly Button m_btnCancel = new Button();
		private bool m_secondPaintRaised;

		/// <summary>Creates the dialog with its progress bar shown.</summary>
		public FrmProgress() : this(true)
		{
		}

		/// <summary>Creates the dialog; <paramref name="isProgressVisible"/> shows the progress bar.</summary>
		public FrmProgress(bool isProgressVisible)
		{
			Trace.LogEnter("FrmProgress", "FrmProgress", "{0}", isProgressVisible);
			Name = "FrmProgress";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ControlBox = false;
			ClientSize = new Size(400, 118);
			m_lblProgress.SetBounds(12, 12, 376, 36);
			m_lblProgress.Name = "lblProgress";
			m_progressBar.SetBounds(12, 52, 376, 20);
			m_progressBar.Name = "progressBar";
			m_btnCancel.SetBounds(300, 82, 88, 26);
			m_btnCancel.Name = "btnCancel";
			m_btnCancel.Text = UICommonStrings.TEXT_CANCEL;
			m_btnCancel.Click += BtnCancel_Click;
			Controls.AddRange(new Control[] { m_lblProgress, m_progressBar, m_btnCancel });
			IsProgressVisible = isProgressVisible;
		}

		/// <summary>The cancel button was clicked.</summary>
		public event EventHandler CancelButtonClicked;

		/// <summary>Raised once, right after the dialog is first on screen.</summary>
		public event EventHandler SecondPaint;

		/// <summary>Help topic of the dialog.</summary>
		public int HelpID { get; set; }

		/// <summary>Text of the running step.</summary>
		public string ProgressText
		{
			get { return m_lblProgress.Text; }
			set { m_lblProgress.Text = value; }
		}

		/// <summary>Progress in percent.</summary>
		public int ProgressValue
		{
			get { return m_progressBar.Value; }
			set { m_progressBar.Value = Math.Max(m_progressBar.Minimum, Math.Min(m_progressBar.Maximum, value)); }
		}

		/// <summary>Text of the cancel button.</summary>
		public string CancelButtonText
		{
			get { return m_btnCancel.Text; }
			set { m_btnCancel.Text = value; }
		}

		/// <summary>Whether the progress bar shows.</summary>
		public bool IsProgressVisible
		{
			get { return m_progressBar.Visible; }
			set { m_progressBar.Visible = value; }
		}

		/// <summary>Whether the cancel button shows.</summary>
		public bool IsCancelVisible
		{
			get { return m_btnCancel.Visible; }
			set { m_btnCancel.Visible = value; }
		}

		/// <summary>Sets the range of the bar.</summary>
		protected override void OnBegin(int minimum, int maximum) { OnSetRange(minimum, maximum); }
		/// <summary>Sets the range of the bar.</summary>
		protected override void OnSetRange(int minimum, int maximum) { m_progressBar.Minimum = minimum; m_progressBar.Maximum = maximum; }
		/// <summary>Shows the step text.</summary>
		protected override void OnSetProgressLabel(string progressLabel) { ProgressText = progressLabel; }
		/// <summary>Moves the bar.</summary>
		protected override void OnStepTo(int val) { ProgressValue = val; }
		/// <summary>Moves the bar on.</summary>
		protected override void OnIncrement(int val) { ProgressValue = m_progressBar.Value + val; }

		/// <summary>Raises SecondPaint once the dialog is up.</summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			BeginInvoke((MethodInvoker)delegate
			{
				if (m_secondPaintRaised) { return; }
				m_secondPaintRaised = true;
				if (SecondPaint != null) { SecondPaint(this, EventArgs.Empty); }
			});
		}

		private void BtnCancel_Click(object sender, EventArgs e)
		{
			if (CancelButtonClicked != null)
			{
				CancelButtonClicked(this, e);
				return;
			}
			IsAborting = true;
			Close();
		}
	}
}
