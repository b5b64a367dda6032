namespace Zentevik.GALNENIA.SpeechExec
{
	using System;
	using System.Reflection;
	using System.Windows.Forms;
	using System.IO;

	using Zentevik.GALNENIA.SpeechExec.Internal.SELogging;
	using Zentevik.GALNENIA.SpeechExec.Internal.Logging;
	using Zentevik.GALNENIA.SpeechExec.Internal.ExceptionManagement;

	/// <summary>
	/// This class is a wrapper for the logger class. This class will be used by all
	/// the speech drive applications so enhancement needs to be careful.
	/// </summary>
	internal class Trace
	{
		/// <summary>
		/// ilog object is a class level variable which will be used by all the methods in the
		/// class.
		/// </summary>
		private static ILog ModuleLogger = null;

		/// <summary>Startup info string</summary>
		private static string m_sStartupInfo = "";

		/// <summary>
		/// This constructor intializes the ilog object by calling
		/// Zentevik.GALNENIA.SpeechExec.Internal.Logging.Logger.GetLogger function. Function accepts string as
		/// parameter and returns ilog object.
		/// </summary>
		static Trace()
		{
			//Use the constructor to initialize the logger by passing the assembly name. Using this code logging
			//is initialized for all the operations in this class.
			Assembly assembly = typeof(Trace).Assembly;
			AssemblyName assemblyName = assembly.GetName();
			Trace.ModuleLogger = Logger.GetLogger(assemblyName.Name);
			try
			{
				Assembly entryAssembly = Assembly.GetEntryAssembly();
				if (entryAssembly != null)
				{
					AssemblyName entryAssemblyName = entryAssembly.GetName();

					Trace.m_sStartupInfo   = "\n*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-\n" + 
						"Entry assembly: "  + entryAssemblyName.Name + "\n" +
						"File version  : "  + entryAssemblyName.Version.ToString() + "\n" +
						"OS            : "  + System.Environment.OSVersion.ToString() + "\n" +
						"*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-\n";
				}
			}
			catch
			{}
		}

		/// <summary>
		/// This method logs a message if the IsInfoEnabled property of the ilogger is true.
		/// </summary>
		/// <param name="message"></param>
		internal static void Log(string message)
		{
			if (ModuleLogger != null && ModuleLogger.IsInfoEnabled)
			{
				innerLogStartupInfo();
				innerLogInfo(message);
			}
		}

		private static void innerLogStartupInfo()
		{
			if (StartupTimeLogFlag.AssemblyInfoHasBeenLogged)
				return;

			StartupTimeLogFlag.AssemblyInfoHasBeenLogged = true;

			if (Trace.ModuleLogger != null)
			{
				Trace.ModuleLogger.Fatal(Trace.m_sStartupInfo);
			}
		}

		private static void innerLogInfo(string message)
		{
			if (Trace.ModuleLogger != null)
			{
				Trace.ModuleLogger.Info(message);
			}
		}

		/// <summary>
		/// This method logs a message if the IsUsageLogEnabled property of the ilogger is true.
		/// </summary>
		internal static void LogUsage(string message)
		{
			if (ModuleLogger != null && ModuleLogger.IsUsageLogEnabled)
			{
				ModuleLogger.UsageLog(message);
			}
		}

		internal static bool IsLogEnabled()
		{
			if (ModuleLogger == null || !ModuleLogger.IsInfoEnabled)
				return false;

			return true;
		}

		/// <summary>
		/// This method logs a warning message if the IsWarnEnabled property of the ilogger is true.
		/// </summary>
		internal static void LogWarning(string message)
		{
			if (ModuleLogger != null && ModuleLogger.IsWarnEnabled)
			{
				ModuleLogger.Warn(message);
			}
		}


		/// <summary>
		/// This method logs an error message if the IsErrorEnabled property of the ilogger is true and appends string
		/// of exception for detailed information.
		/// </summary>
		internal static void LogError(string message, Exception exception)
		{
			if (ModuleLogger != null && ModuleLogger.IsErrorEnabled)
			{
				innerLogStartupInfo();
				ModuleLogger.Error(message);
				ModuleLogger.Error(Zentevik.GALNENIA.SpeechExec.Internal.ExceptionManagement.ExceptionManager.ExceptionString(exception));
			}
			else
			{
				Zentevik.GALNENIA.SpeechExec.Internal.Logging.Logger.LogError(message);
				Zentevik.GALNENIA.SpeechExec.Internal.Logging.Logger.LogError(exception);
			}
		}

		internal static void LogError(string message)
		{
			if (ModuleLogger != null && ModuleLogger.IsErrorEnabled)
			{
				innerLogStartupInfo();
				ModuleLogger.Error(message);
			}
			else
			{
				Zentevik.GALNENIA.SpeechExec.Internal.Logging.Logger.LogError(message);
			}
		}

		internal static bool IsLogErrorEnabled()
		{
			if (ModuleLogger == null || !ModuleLogger.IsErrorEnabled)
				return false;

			return true;
		}

		internal static void LogError(Exception ex)
		{
			if (ModuleLogger != null && ModuleLogger.IsErrorEnabled)
			{
				innerLogStartupInfo();
				ModuleLogger.Error(Zentevik.GALNENIA.SpeechExec.Internal.ExceptionManagement.ExceptionManager.ExceptionString(ex));
			}
			else
			{
				Zentevik.GALNENIA.SpeechExec.Internal.Logging.Logger.LogError(ex);
			}
		}

		/// <summary>
		/// Logs the enter.
		/// </summary>
		/// <param name="ClassName">Name of the class.</param>
		/// <param name="functionName">Name of the function.</param>
		/// <param name="argumentFormat">The argument format.</param>
		/// <param name="args">The args.</param>
		internal static void LogEnter(string ClassName, string functionName, string argumentFormat, params object[] args)
		{
			if (ModuleLogger != null && ModuleLogger.IsDebugEnabled)
			{
				innerLogStartupInfo();
				try
				{
					ModuleLogger.Debug(ClassName + "." + functionName + "(" +  string.Format(argumentFormat, args) + ")");
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Logs the entry into the calling method with the given arguments.
		/// </summary>
		/// <param name="args">The arguments of the call.</param>
		internal static void LogEnter(params object[] args)
		{
			if (ModuleLogger != null && ModuleLogger.IsDebugEnabled)
			{
				innerLogStartupInfo();
				System.Reflection.MethodBase caller = new System.Diagnostics.StackFrame(1).GetMethod();
				string name = caller != null ? caller.DeclaringType.Name + "." + caller.Name : "?";
				ModuleLogger.Debug(name + "(" + string.Join(", ", args ?? new object[0]) + ")");
			}
		}

		/// <summary>
		/// Logs the enter.
		/// </summary>
		/// <param name="ClassName">Name of the class.</param>
		/// <param name="functionName">Name of the function.</param>
		internal static void LogEnter(string ClassName, string functionName)
		{
			if (ModuleLogger != null && ModuleLogger.IsDebugEnabled)
			{
				innerLogStartupInfo();
				ModuleLogger.Debug(ClassName + "." + functionName + "()");
			}
		}

		/// <summary>
		/// Logs the return.
		/// </summary>
		/// <param name="ClassName">Name of the class.</param>
		/// <param name="functionName">Name of the function.</param>
		/// <param name="argumentFormat">The argument format.</param>
		/// <param name="args">The args.</param>
		internal static void LogReturn(string ClassName, string functionName, string argumentFormat, params object[] args)
		{
			if (ModuleLogger != null && ModuleLogger.IsDebugEnabled)
			{
				innerLogStartupInfo();
				try
				{
					ModuleLogger.Debug(ClassName + "." + functionName + "(" + string.Format(argumentFormat, args) + ")");
				}
				catch
				{
				}
			}
		}

		#region Debug
		internal static void LogDebug(string format, params object[] args)
		{
			if (ModuleLogger != null && ModuleLogger.IsDebugEnabled)
			{
				innerLogStartupInfo();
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

		internal static void LogDebug(Exception ex)
		{
			if (ModuleLogger != null && ModuleLogger.IsDebugEnabled)
			{
				innerLogStartupInfo();
				ModuleLogger.Debug(Zentevik.GALNENIA.SpeechExec.Internal.ExceptionManagement.ExceptionManager.ExceptionString(ex));
			}
		}
		#endregion

		/// <summary>
		/// Publishes the exception.
		/// </summary>
		/// <param name="exception">The exception.</param>
		internal static void PublishException(Exception exception)
		{
			ExceptionManager.Publish(exception);
		}
	}
}
