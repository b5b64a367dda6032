using System;
using System.Threading;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common.Interfaces;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms.ProgressForms
{
	/// <summary>
	/// Base of the progress forms a worker thread reports to while the form is shown modally. The
	/// IProgressCallback calls may come from any thread: they wait until the form is on screen and
	/// run on its thread; once it is closed they do nothing.
	/// </summary>
	public class FrmBeginEndCallbackBase : FrmBase, IProgressCallback
	{
		private const int SHOWN_TIMEOUT_MS = 30000;
		private readonly ManualResetEvent m_shown = new ManualResetEvent(false);
		private volatile bool m_isAborting;
		private volatile bool m_closed;
		private readonly int m_ownerThreadId = Thread.CurrentThread.ManagedThreadId;

		/// <summary>Creates the form.</summary>
		public FrmBeginEndCallbackBase()
		{
			RestoreSizeInFirstPaint = false;
			StartPosition = FormStartPosition.CenterParent;
			ShowInTaskbar = false;
		}

		/// <summary>True once the user asked to stop.</summary>
		public bool IsAborting
		{
			get { return m_isAborting; }
			protected set { m_isAborting = value; }
		}

		/// <summary>The work starts.</summary>
		public void Begin() { Run(() => OnBegin(0, 100)); }

		/// <summary>The work starts with a range.</summary>
		public void Begin(int minimum, int maximum) { Run(() => OnBegin(minimum, maximum)); }

		/// <summary>Sets the range.</summary>
		public void SetRange(int minimum, int maximum) { Run(() => OnSetRange(minimum, maximum)); }

		/// <summary>Shows the text of the running step.</summary>
		public void SetProgressLabel(string progressLabel) { Run(() => OnSetProgressLabel(progressLabel)); }

		/// <summary>Moves the progress to a value.</summary>
		public void StepTo(int val) { Run(() => OnStepTo(val)); }

		/// <summary>Moves the progress on by a value.</summary>
		public void Increment(int val) { Run(() => OnIncrement(val)); }

		/// <summary>The work ended.</summary>
		public void End() { Run(OnEnd); }

		/// <summary>The work starts (on the form's thread).</summary>
		protected virtual void OnBegin(int minimum, int maximum) { }
		/// <summary>Sets the range (on the form's thread).</summary>
		protected virtual void OnSetRange(int minimum, int maximum) { }
		/// <summary>Shows the step text (on the form's thread).</summary>
		protected virtual void OnSetProgressLabel(string progressLabel) { }
		/// <summary>Moves the progress (on the form's thread).</summary>
		protected virtual void OnStepTo(int val) { }
		/// <summary>Moves the progress on (on the form's thread).</summary>
		protected virtual void OnIncrement(int val) { }
		/// <summary>The work ended (on the form's thread).</summary>
		protected virtual void OnEnd() { }

		/// <summary>Lets waiting callers in.</summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			m_shown.Set();
		}

		/// <summary>Later calls do nothing.</summary>
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			m_closed = true;
			m_shown.Set();
			base.OnFormClosed(e);
		}

		private void Run(Action action)
		{
			if (m_closed || IsDisposed) { return; }
			if (Thread.CurrentThread.ManagedThreadId != m_ownerThreadId)
			{
				// A worker may call before the modal form is up: wait for it.
				if (!m_shown.WaitOne(SHOWN_TIMEOUT_MS) || m_closed || IsDisposed) { return; }
			}
			try
			{
				if (InvokeRequired) { Invoke(action); }
				else { action(); }
			}
			catch (ObjectDisposedException)
			{
			}
			catch (InvalidOperationException)
			{
				// Closed between the check and the call.
			}
		}
	}
}
