using System;
using System.Text;
using Zentevik.GALNENIA.SpeechExec.Internal.Logging;

namespace Zentevik.GALNENIA.SpeechExec.Internal.ExceptionManagement
{
	/// <summary>
	/// Formats exceptions for the log and publishes them there.
	/// </summary>
	public static class ExceptionManager
	{
		/// <summary>
		/// The exception with all its inner exceptions: type, message and stack trace of each.
		/// </summary>
		public static string ExceptionString(Exception ex)
		{
			if (ex == null)
			{
				return String.Empty;
			}
			StringBuilder sb = new StringBuilder();
			for (Exception e = ex; e != null; e = e.InnerException)
			{
				if (e != ex)
				{
					sb.AppendLine("--- Inner exception ---");
				}
				sb.AppendLine(e.GetType().FullName + ": " + e.Message);
				if (e.StackTrace != null)
				{
					sb.AppendLine(e.StackTrace);
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Writes the exception to the general log.
		/// </summary>
		public static void Publish(Exception ex)
		{
			Logger.LogError(ExceptionString(ex));
		}
	}
}
