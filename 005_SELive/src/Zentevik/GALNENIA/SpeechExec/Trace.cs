/*
 * Static logging front for this assembly. The static constructor gets a logger named after the
 * assembly and builds a banner with the entry assembly name, its version and the OS version. Most
 * methods write that banner once, before their own message, using the flag in StartupTimeLogFlag.
 * The error methods fall back to the static Logger.LogError when the module logger is missing or
 * error logging is off. The other methods drop their message in that case.
 */
using System;
using System.Reflection;

using Zentevik.GALNENIA.SpeechExec.Internal.Logging;
using Zentevik.GALNENIA.SpeechExec.Internal.ExceptionManagement;
using Zentevik.GALNENIA.SpeechExec.Internal.SELogging;

namespace Zentevik.GALNENIA.SpeechExec
{
	internal class Trace
	{
		/// <summary>
		/// The field initializers for ModuleLogger and m_sStartupInfo run before this body, so the
		/// values assigned here are not overwritten.
		/// </summary>
		static Trace()
		{
			//specific for each class
			Assembly a = typeof(Trace).Assembly;
			AssemblyName name = a.GetName();
			ModuleLogger = Logger.GetLogger(name.Name);

			//startup information
			try {
				// When there is no entry assembly, or anything here throws, the exception is
				// swallowed and the banner stays an empty string.
				Assembly ea = Assembly.GetEntryAssembly();
				if (ea != null) {
					AssemblyName eaName = ea.GetName();
					m_sStartupInfo = "\n*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-\n" +
										"Entry assembly: " + eaName.Name + "\n" +
										"File version  : " + eaName.Version.ToString() + "\n" +
										"OS            : " + Environment.OSVersion.ToString() +  "\n" +
										"*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-\n";
				}
			} catch {
			}
		}

		#region info
		internal static void Log(string message)
		{
			if ( ModuleLogger != null && ModuleLogger.IsInfoEnabled ) {
				// The banner is written only when info logging is enabled, so a suppressed message
				// does not use up the one-time banner.
				innerLogStartupInfo();
				innerLogInfo(message);
			}
		}

		private static void innerLogStartupInfo()
		{
			// Once the flag is set, later calls return immediately, so the banner appears at most
			// once for as long as the flag stays set.
			if (StartupTimeLogFlag.AssemblyInfoHasBeenLogged) {
				return;
			}
			StartupTimeLogFlag.AssemblyInfoHasBeenLogged = true;

			if (ModuleLogger != null) {
				// The banner is written through Fatal rather than Info, whatever level the
				// triggering message has.
				ModuleLogger.Fatal(m_sStartupInfo);
			}
		}

		private static void innerLogInfo(string message)
		{
			if (ModuleLogger != null) {
				ModuleLogger.Info(message);
			}
		}

		internal static void LogUsage(string message)
		{
			if (ModuleLogger != null && ModuleLogger.IsUsageLogEnabled) {
				ModuleLogger.UsageLog(message);
			}
		}

		internal static bool IsLogEnabled()
		{
			if (ModuleLogger ==null || !ModuleLogger.IsInfoEnabled) {
				return false;
			}
			return true;
		}
		#endregion
		#region warning
		internal static void LogWarning(string message)
		{
			if ( ModuleLogger != null && ModuleLogger.IsWarnEnabled ) {
				ModuleLogger.Warn(message);
			}
		}
		#endregion
		#region error
		internal static void LogError(string message, Exception exception)
		{
			if ( ModuleLogger != null && ModuleLogger.IsErrorEnabled ) {
				innerLogStartupInfo();

				ModuleLogger.Error(message);
				ModuleLogger.Error(ExceptionManager.ExceptionString(exception));
			} else {
				// Fallback path: when the module logger is missing or has error logging off, the
				// message and exception still go to the static Logger.
				Logger.LogError(message);
				Logger.LogError(exception);
			}
		}

		internal static void LogError(string message)
		{
			if ( ModuleLogger != null && ModuleLogger.IsErrorEnabled ) {
				innerLogStartupInfo();

				ModuleLogger.Error(message);
			} else {
				Logger.LogError(message);
			}
		}

		internal static bool IsLogErrorEnabled()
		{
			if (ModuleLogger == null || !ModuleLogger.IsErrorEnabled) {
				return false;
			}
			return true;
		}

		internal static void LogError(Exception ex)
		{
			if ( ModuleLogger != null && ModuleLogger.IsErrorEnabled ) {
				innerLogStartupInfo();

				ModuleLogger.Error(ExceptionManager.ExceptionString(ex));
			} else {
				Logger.LogError(ex);
			}
		}
		#endregion
		#region debug
		internal static void LogEnter(string ClassName, string functionName, string argumentFormat, params object[] args)
		{
			if ( ModuleLogger != null && ModuleLogger.IsDebugEnabled ) {
				innerLogStartupInfo();

				string argumentString = ClassName + "." + functionName + "(";
				try {
					// A format that does not match the arguments, for example "{1}" with one
					// argument, throws here. The catch then drops the whole entry, not just the
					// arguments.
					argumentString += String.Format(argumentFormat, args) + ")";
					ModuleLogger.Debug(argumentString);
				} catch {
				}
			}
		}

		internal static void LogEnter(string ClassName, string functionName)
		{
			if ( ModuleLogger != null && ModuleLogger.IsDebugEnabled ) {
				innerLogStartupInfo();
				
				ModuleLogger.Debug(ClassName + "." + functionName + "()");
			}
		}

		/// <summary>
		/// Produces the same "Class.Method(args)" text as LogEnter, so entry and return lines look
		/// alike in the log.
		/// </summary>
		internal static void LogReturn(string ClassName, string functionName, string argumentFormat, params object[] args)
		{
			if ( ModuleLogger != null && ModuleLogger.IsDebugEnabled ) {
				innerLogStartupInfo();

				string argumentString = ClassName + "." + functionName + "(";
				try {
					argumentString += String.Format(argumentFormat, args) + ")";
					ModuleLogger.Debug(argumentString);
				} catch {
				}
			}
		}

		internal static void LogDebug(string format, params object[] args)
		{
			if ( ModuleLogger != null && ModuleLogger.IsDebugEnabled ) {
				innerLogStartupInfo();

				// With no arguments the text is written as given, so braces in a plain message
				// need no escaping.
				if (args.Length > 0) {
					ModuleLogger.Debug(String.Format(format, args));
				} else {
					ModuleLogger.Debug(format);
				}
			}
		}


		internal static void LogDebug(Exception ex)
		{
			if ( ModuleLogger != null && ModuleLogger.IsDebugEnabled ) {
				innerLogStartupInfo();

				ModuleLogger.Debug(ExceptionManager.ExceptionString(ex));
			}
		}
		#endregion
		#region exception
		internal static void PublishException(Exception exception)
		{
			// Runs regardless of logger state or levels.
			ExceptionManager.Publish(exception);
		}
		#endregion

		/// <summary>
		/// Assigned only in the static constructor. It stays null when Logger.GetLogger returns
		/// null, which every method checks.
		/// </summary>
		private static ILog ModuleLogger = null;
		private static string m_sStartupInfo = "";
	}
}
