using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms
{
	/// <summary>
	/// A small "please wait" window. <see cref="SecondPaint"/> is raised once the window has painted
	/// (its second paint), so the caller starts the long work while the notice is visible.
	/// </summary>
	public class FrmInitSREngine : FrmBase
	{
		private readonly Label m_lblText = new Label();
		private int m_paintCount;

		/// <summary>
		/// Creates the window.
		/// </summary>
		public FrmInitSREngine()
		{
			Trace.LogEnter("FrmInitSREngine", "FrmInitSREngine");
			RestoreSizeInFirstPaint = false;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ControlBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(320, 70);
			m_lblText.Dock = DockStyle.Fill;
			m_lblText.TextAlign = ContentAlignment.MiddleCenter;
			Controls.Add(m_lblText);
		}

		/// <summary>
		/// Raised once, on the second paint.
		/// </summary>
		public event EventHandler SecondPaint;

		/// <summary>
		/// The text shown.
		/// </summary>
		public string LabelText
		{
			get { return m_lblText.Text; }
			set { m_lblText.Text = value; }
		}

		/// <summary>
		/// Counts the paints and raises <see cref="SecondPaint"/>; a timer stands in when the window
		/// system sends a single paint.
		/// </summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += delegate
			{
				timer.Stop();
				timer.Dispose();
				RaiseSecondPaint();
			};
			timer.Start();
		}

		/// <summary>
		/// Counts the paints.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (++m_paintCount == 2)
			{
				BeginInvoke(new MethodInvoker(RaiseSecondPaint));
			}
		}

		private void RaiseSecondPaint()
		{
			EventHandler handler = SecondPaint;
			SecondPaint = null;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}
	}
}
