namespace Zentevik.GALNENIA.SpeechExec.Common.Utility
{
	/// <summary>
	/// Window messages the product's forms handle.
	/// </summary>
	public static class Win32Protocol
	{
		/// <summary>The session is ending (log off, shut down).</summary>
		public const int WM_QUERYENDSESSION = 0x0011;

		/// <summary>Double click on the title bar.</summary>
		public const int WM_NCLBUTTONDBLCLK = 0x00A3;
	}
}
