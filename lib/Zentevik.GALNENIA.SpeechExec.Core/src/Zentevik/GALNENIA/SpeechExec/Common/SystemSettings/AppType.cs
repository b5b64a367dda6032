namespace Zentevik.GALNENIA.SpeechExec.Common.SystemSettings
{
	/// <summary>
	/// The role the running application plays: author (dictation) or transcriptionist. Lists,
	/// choices and uploads differ between the two.
	/// </summary>
	public class AppType
	{
		private static readonly AppType m_instance = new AppType();
		private bool m_bIsAuthor = true;

		/// <summary>
		/// The one instance of the running application.
		/// </summary>
		public static AppType I
		{
			get { return m_instance; }
		}

		/// <summary>
		/// True for the author application (the default), false for the transcriptionist one.
		/// The host sets it at start.
		/// </summary>
		public bool IsAuthor
		{
			get { return m_bIsAuthor; }
			set { m_bIsAuthor = value; }
		}
	}
}
