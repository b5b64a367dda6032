using System.Globalization;
using System.Threading;

namespace Zentevik.GALNENIA.SpeechExec.Common.Resources
{
	/// <summary>
	/// The UI culture the product shows its texts in. Worker threads take it over so that their
	/// messages come in the same language as the windows.
	/// </summary>
	public static class CultureInfoManager
	{
		private static CultureInfo s_current;

		/// <summary>
		/// The product's UI culture; until the host sets one, the UI culture of the thread that
		/// first asks.
		/// </summary>
		public static CultureInfo CurrentSpeechExecCultureInfo
		{
			get { return s_current ?? (s_current = Thread.CurrentThread.CurrentUICulture); }
			set { s_current = value; }
		}
	}
}
