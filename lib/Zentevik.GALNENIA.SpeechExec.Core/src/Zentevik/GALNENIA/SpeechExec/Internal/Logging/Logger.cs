using System;
using System.IO;
using NLog;
using NLog.Config;
using NLog.Targets;

namespace Zentevik.GALNENIA.SpeechExec.Internal.Logging
{
	/// <summary>
	/// Hands out the module loggers, written through NLog. An NLog configuration found beside the
	/// program is used as it is; without one, every module writes Info and above to
	/// SpeechExec.log in the folder given by the environment variable SPEECHEXEC_LOGDIR, else in
	/// SpeechExec/Logs below the temporary folder.
	/// </summary>
	public static class Logger
	{
		private const string GeneralLoggerName = "SpeechExec";
		private const string UsageLoggerSuffix = ".Usage";
		private static readonly object m_lock = new object();
		private static bool m_bConfigured;

		/// <summary>
		/// The folder the default configuration writes to.
		/// </summary>
		public static string LogFolder
		{
			get
			{
				string folder = Environment.GetEnvironmentVariable("SPEECHEXEC_LOGDIR");
				return String.IsNullOrEmpty(folder) ? Path.Combine(Path.GetTempPath(), Path.Combine("SpeechExec", "Logs")) : folder;
			}
		}

		/// <summary>
		/// Returns the logger of one module (assembly).
		/// </summary>
		public static ILog GetLogger(string moduleName)
		{
			EnsureConfigured();
			return new NLogModuleLogger(LogManager.GetLogger(moduleName), LogManager.GetLogger(moduleName + UsageLoggerSuffix));
		}

		/// <summary>
		/// Writes an error of a module that has no logger of its own.
		/// </summary>
		public static void LogError(string message)
		{
			EnsureConfigured();
			LogManager.GetLogger(GeneralLoggerName).Error(message);
		}

		/// <summary>
		/// Writes an exception of a module that has no logger of its own.
		/// </summary>
		public static void LogError(Exception ex)
		{
			LogError(ExceptionManagement.ExceptionManager.ExceptionString(ex));
		}

		private static void EnsureConfigured()
		{
			lock (m_lock)
			{
				if (m_bConfigured)
				{
					return;
				}
				m_bConfigured = true;
				if (LogManager.Configuration != null)
				{
					return;
				}
				LoggingConfiguration config = new LoggingConfiguration();
				FileTarget file = new FileTarget("file")
				{
					FileName = Path.Combine(LogFolder, "SpeechExec.log"),
					Layout = "${longdate} ${level:uppercase=true} ${logger} [${threadid}] ${message}"
				};
				config.AddRule(LogLevel.Info, LogLevel.Fatal, file);
				LogManager.Configuration = config;
			}
		}

		private class NLogModuleLogger : ILog
		{
			private readonly NLog.Logger m_logger;
			private readonly NLog.Logger m_usageLogger;

			internal NLogModuleLogger(NLog.Logger logger, NLog.Logger usageLogger)
			{
				m_logger = logger;
				m_usageLogger = usageLogger;
			}

			public bool IsInfoEnabled { get { return m_logger.IsInfoEnabled; } }
			public bool IsWarnEnabled { get { return m_logger.IsWarnEnabled; } }
			public bool IsErrorEnabled { get { return m_logger.IsErrorEnabled; } }
			public bool IsDebugEnabled { get { return m_logger.IsDebugEnabled; } }
			public bool IsUsageLogEnabled { get { return m_usageLogger.IsInfoEnabled; } }

			public void Fatal(string message) { m_logger.Fatal(message); }
			public void Info(string message) { m_logger.Info(message); }
			public void Warn(string message) { m_logger.Warn(message); }
			public void Error(string message) { m_logger.Error(message); }
			public void Debug(string message) { m_logger.Debug(message); }
			public void UsageLog(string message) { m_usageLogger.Info(message); }
		}
	}
}
