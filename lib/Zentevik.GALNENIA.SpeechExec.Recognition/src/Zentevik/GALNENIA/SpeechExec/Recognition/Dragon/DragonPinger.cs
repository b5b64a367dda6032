using System;
using System.Threading;
using DragonEngine;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Dragon
{
	/// <summary>
	/// Checks that the recognition engine answers. Started with <c>true</c>, it also pings every few
	/// seconds and raises <see cref="DragonNotResponding"/> when the engine stops answering.
	/// </summary>
	public class DragonPinger
	{
		private const int PING_INTERVAL_MS = 5000;
		private readonly bool m_startPinging;
		private Timer m_timer;

		/// <summary>Creates a pinger that pings only on request.</summary>
		public DragonPinger() : this(false)
		{
		}

		/// <summary>Creates a pinger; <paramref name="startPinging"/> starts the periodic check.</summary>
		public DragonPinger(bool startPinging)
		{
			Trace.LogEnter("DragonPinger", "DragonPinger", "{0}", startPinging);
			m_startPinging = startPinging;
			Start();
		}

		/// <summary>Starts the periodic check again after <see cref="Stop"/>; a pinger created to ping only on request stays so.</summary>
		public void Start()
		{
			Trace.LogEnter("DragonPinger", "Start");
			if (m_startPinging && m_timer == null)
			{
				m_timer = new Timer(delegate { if (!PingDragon() && DragonNotResponding != null) { DragonNotResponding(); } }, null, PING_INTERVAL_MS, PING_INTERVAL_MS);
			}
		}

		/// <summary>Raised by the periodic check when the engine does not answer.</summary>
		public event Action DragonNotResponding;

		/// <summary>Whether the engine answers now.</summary>
		public bool PingDragon()
		{
			Trace.LogEnter("DragonPinger", "PingDragon");
			return SpeechEngine.Ping();
		}

		/// <summary>Stops the periodic check.</summary>
		public void Stop()
		{
			Trace.LogEnter("DragonPinger", "Stop");
			if (m_timer != null)
			{
				m_timer.Dispose();
				m_timer = null;
			}
		}
	}
}
