using System;
using System.Diagnostics;
using Zentevik.GALNENIA.SpeechExec.Internal.Logging;

namespace Zentevik.GALNENIA.SpeechExec
{
	/// <summary>
	/// Entry tracing called on the object itself (<c>this.LogEnter(...)</c>): logs
	/// "Class.Member(arguments)" to the debug log of the object's assembly.
	/// </summary>
	public static class ObjectLogExtension
	{
		/// <summary>
		/// Logs entry into the calling member of <paramref name="obj"/> without arguments.
		/// </summary>
		public static void LogEnter(this object obj)
		{
			Write(obj, string.Empty);
		}

		/// <summary>
		/// Logs entry into the calling member of <paramref name="obj"/>. Without
		/// <paramref name="args"/> the text is logged as it is; with them it is a format string.
		/// </summary>
		public static void LogEnter(this object obj, string argumentFormat, params object[] args)
		{
			ILog log = obj == null ? null : Logger.GetLogger(obj.GetType().Assembly.GetName().Name);
			if (log == null || !log.IsDebugEnabled)
			{
				return;
			}
			string text = argumentFormat ?? string.Empty;
			if (args != null && args.Length > 0)
			{
				// Tracing must never break the caller: a format that does not match the
				// arguments logs the format as it is.
				try
				{
					text = string.Format(argumentFormat, args);
				}
				catch (FormatException)
				{
				}
			}
			Write(obj, text);
		}

		private static void Write(object obj, string text)
		{
			if (obj == null)
			{
				return;
			}
			ILog log = Logger.GetLogger(obj.GetType().Assembly.GetName().Name);
			if (log != null && log.IsDebugEnabled)
			{
				// Frame 0 is Write, 1 the LogEnter overload, 2 its caller.
				var method = new StackFrame(2).GetMethod();
				log.Debug(obj.GetType().Name + "." + (method == null ? "?" : method.Name) + "(" + text + ")");
			}
		}
	}
}
