namespace Zentevik.GALNENIA.SpeechExec.Common
{
	/// <summary>
	/// The background scan for cloud accounts. Dialogs that change the account pause it while they
	/// are open and let it go on afterwards.
	/// </summary>
	public class AccountScanner
	{
		private static readonly AccountScanner m_instance = new AccountScanner();
		private bool m_bPaused;

		/// <summary>
		/// The one instance of the process.
		/// </summary>
		public static AccountScanner I
		{
			get { return m_instance; }
		}

		/// <summary>
		/// True while the scan runs.
		/// </summary>
		public bool IsRunning { get; private set; }

		/// <summary>
		/// Starts the scan (the host does this once it has an account to watch).
		/// </summary>
		public void Start()
		{
			m_bPaused = false;
			IsRunning = true;
		}

		/// <summary>
		/// Pauses the scan when it runs, remembering to go on later.
		/// </summary>
		public void StopIfRunning()
		{
			if (IsRunning)
			{
				IsRunning = false;
				m_bPaused = true;
			}
		}

		/// <summary>
		/// Goes on with a scan that <see cref="StopIfRunning"/> paused; does nothing otherwise.
		/// </summary>
		public void StartIfNeeded()
		{
			if (m_bPaused)
			{
				Start();
			}
		}
	}
}
