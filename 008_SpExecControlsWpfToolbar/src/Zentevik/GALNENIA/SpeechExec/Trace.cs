using Zentevik.GALNENIA.SpeechExec.Internal.ExceptionManagement;
using Zentevik.GALNENIA.SpeechExec.Internal.Logging;
using System;
using System.Reflection;
namespace Zentevik.GALNENIA.SpeechExec
{
	/// <summary>
	/// This class handles the trace log services.
	/// </summary>
	internal class Trace
	{
		/// <summary>
		/// The logger is named after this assembly and is looked up once, in the static
		/// constructor.
		/// </summary>
		private static ILog ModuleLogger = null;
		static string m_sStartupInfo = "";
		static Trace()
		{
			Assembly thisAssembly = typeof(Zentevik.GALNENIA.SpeechExec.Trace).Assembly;
			AssemblyName thisAssemblyName = thisAssembly.GetName();
            ModuleLogger = Logger.GetLogger(thisAssemblyName.Name);
			// Building the banner must never stop the type from initializing, so any failure only
			// leaves m_sStartupInfo empty.
			try
			{
				//no timestamp here.
				Assembly AppAssembly = Assembly.GetEntryAssembly();
				// GetEntryAssembly can return null, for example when called from unmanaged code;
				// the banner then stays empty.
				if (AppAssembly != null)
				{
					AssemblyName AppAssemblyName = AppAssembly.GetName();
					m_sStartupInfo =
						"\n*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-\n"
						+ "Entry assembly: " + AppAssemblyName.Name + "\n"
						+ "File version  : " + AppAssemblyName.Version.ToString() + "\n"
						+ "OS            : " + Environment.OSVersion.ToString() + "\n"
						+ "*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-\n";
				}
			}
			catch { }
		}
		/// <summary>
		/// This method logs a message into trace module.
		/// </summary>
		/// <param name="message">User message</param>
		internal static void Log(string message)
		{
            if (ModuleLogger != null && ModuleLogger.IsInfoEnabled)
			{
				innerLogStartupInfo();
				innerLogInfo(message);
			}
		}

		/// <summary>
		/// Logs the startup information once.
		/// </summary>
		private static void innerLogStartupInfo()
		{
			// The flag is held outside this class, so the banner is written only once, whichever
			// module logs first.
			if (Internal.SELogging.StartupTimeLogFlag.AssemblyInfoHasBeenLogged)
			{
				return;
			}
			// The flag is set before writing, so a failure in Fatal will not cause the banner to
			// be written again.
			Internal.SELogging.StartupTimeLogFlag.AssemblyInfoHasBeenLogged = true;
            if (ModuleLogger != null)
			{
                // Logged at Fatal level so the banner shows up whatever threshold is configured.
                ModuleLogger.Fatal(m_sStartupInfo);
			}
		}

		/// <summary>
		/// Logs the message as info.
		/// </summary>
		/// <param name="message"></param>
		private static void innerLogInfo(string message)
		{
            if (ModuleLogger != null)
			{
                ModuleLogger.Info(message);
			}
		}

		internal static void LogUsage(string message)
		{
            if (ModuleLogger != null && ModuleLogger.IsUsageLogEnabled)
			{
                ModuleLogger.UsageLog(message);
			}

		}
		
		/// <summary>
		/// This method tell whether log is enabled or not.
		/// </summary>
		/// <returns>returns true if log is enabled else false</returns>
		internal static bool IsLogEnabled()
		{
            if (ModuleLogger == null || !ModuleLogger.IsInfoEnabled)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// This method logs a warning message into trace module.
		/// </summary>
		/// <param name="message">User message</param>
		internal static void LogWarning(string message)
		{
            if (ModuleLogger != null && ModuleLogger.IsWarnEnabled)
			{
                ModuleLogger.Warn(message);
			}
		}

		/// <summary>
		/// This method is used to log error message and information of the exception passed as input.
		/// </summary>
		/// <param name="message">message to be logged</param>
		/// <param name="exception">Exception whose details are to be logged</param>
		internal static void LogError(string message, Exception exception)
		{
            if (ModuleLogger != null && ModuleLogger.IsErrorEnabled)
			{
				innerLogStartupInfo();
                ModuleLogger.Error(message);
                ModuleLogger.Error(ExceptionManager.ExceptionString(exception));
			}
			else
			{
                Logger.LogError(message);
                Logger.LogError(exception);
			}
		}

		/// <summary>
		/// This method logs the input message as Error log.
		/// </summary>
		/// <param name="message">message to be loggeed.</param>
		internal static void LogError(string message)
		{
            if (ModuleLogger != null && ModuleLogger.IsErrorEnabled)
			{
				innerLogStartupInfo();
                ModuleLogger.Error(message);
			}
			else
			{
                Logger.LogError(message);
			}
		}

		/// <summary>
		/// This method tell whether error log is enabled or not.
		/// </summary>
		/// <returns>returns true if error log is enabled else false</returns>
		internal static bool IsLogErrorEnabled()
		{
            if (ModuleLogger == null || !ModuleLogger.IsErrorEnabled)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		///This method logs an exception into trace module.
		/// </summary>
		/// <param name="ex">exception</param>
		internal static void LogError(Exception ex)
		{
            if (ModuleLogger != null && ModuleLogger.IsErrorEnabled)
			{
				innerLogStartupInfo();
                ModuleLogger.Error(ExceptionManager.ExceptionString(ex));
			}
			else
			{
                Logger.LogError(ex);
			}
		}

		/// <summary>
		/// This method logs the input message as Enter log.
		/// </summary>
		/// <param name="ClassName">name of the class</param>
		/// <param name="functionName">name of the function</param>
		internal static void LogEnter(string ClassName, string functionName, string argumentFormat, params object[] args)
		{
            if (ModuleLogger != null && ModuleLogger.IsDebugEnabled)
			{
				innerLogStartupInfo();
				// A format string that does not match its arguments throws FormatException, which
				// is swallowed so that entry tracing never breaks the caller.
				try { ModuleLogger.Debug(ClassName + "." + functionName + "(" + string.Format(argumentFormat, args) + ")"); }
				catch { }
			}
		}

		/// <summary>
		/// This method logs the input message as Enter log.
		/// </summary>
		/// <param name="ClassName">name of the class</param>
		/// <param name="functionName">name of the function</param>
		internal static void LogEnter(string ClassName, string functionName)
		{
            if (ModuleLogger != null && ModuleLogger.IsDebugEnabled)
			{
				innerLogStartupInfo();
                ModuleLogger.Debug(ClassName + "." + functionName + "()");
			}
		}

		/// <summary>
		/// This method logs the input message as Return log.
		/// </summary>
		/// <param name="ClassName">name of the class</param>
		/// <param name="functionName">name of the function</param>
		internal static void LogReturn(string ClassName, string functionName, string argumentFormat, params object[] args)
		{
            if (ModuleLogger != null && ModuleLogger.IsDebugEnabled)
			{
				innerLogStartupInfo();
				try { ModuleLogger.Debug(ClassName + "." + functionName + "(" + string.Format(argumentFormat, args) + ")"); }
				catch { }
			}
		}

		/// <summary>
		/// This method is used to crate a formatted string for input message using .Net String.format() method 
		/// and logs the formatted string as Debug log.
		/// </summary>
		/// <param name="format">message to be logged</param>
		/// <param name="args">arguments for formatting the message</param>
		internal static void LogDebug(string format, params object[] args)
		{
            if (ModuleLogger != null && ModuleLogger.IsDebugEnabled)
			{
				innerLogStartupInfo();
				// With no arguments the text is logged as it is, so literal braces in a plain
				// message do not throw.
				if (args.Length > 0)
				{
                    ModuleLogger.Debug(string.Format(format, args));
				}
				else
				{
                    ModuleLogger.Debug(format);
				}
			}
		}

		/// <summary>
		/// This method logs the details of an exception as Debug log.
		/// </summary>
		/// <param name="ex">exception</param>
		internal static void LogDebug(Exception ex)
		{
            if (ModuleLogger != null && ModuleLogger.IsDebugEnabled)
			{
				innerLogStartupInfo();
                ModuleLogger.Debug(ExceptionManager.ExceptionString(ex));
			}
		}
		#region Exception service
		/// <summary>
		/// This method is to use to handle all exceptions.
		/// </summary>
		/// <param name="exception">The exception, to be handled.</param>
		internal static void PublishException(System.Exception exception)
		{
			ExceptionManager.Publish(exception);
		}
		#endregion
	}
}
