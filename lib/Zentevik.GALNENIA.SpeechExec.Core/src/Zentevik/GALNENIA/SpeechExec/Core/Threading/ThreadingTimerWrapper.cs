using System;
using System.Threading;

namespace Zentevik.GALNENIA.SpeechExec.Core.Threading
{
	/// <summary>
	/// A <see cref="Timer"/> behind virtual members, so that callers can be tested without waiting.
	/// </summary>
	public class ThreadingTimerWrapper : IDisposable
	{
		private Timer m_timer;

		/// <summary>
		/// Creates the timer for the callback; it does not run until <see cref="Change"/>.
		/// </summary>
		public virtual void Initialize(TimerCallback callback)
		{
			m_timer = new Timer(callback, null, Timeout.Infinite, Timeout.Infinite);
		}

		/// <summary>
		/// First call after dueTime milliseconds, then every period milliseconds
		/// (<see cref="Timeout.Infinite"/> stops it).
		/// </summary>
		public virtual bool Change(int dueTime, int period)
		{
			return m_timer != null && m_timer.Change(dueTime, period);
		}

		/// <summary>
		/// Stops and releases the timer.
		/// </summary>
		public virtual void Dispose()
		{
			if (m_timer != null)
			{
				m_timer.Dispose();
				m_timer = null;
			}
		}
	}
}
