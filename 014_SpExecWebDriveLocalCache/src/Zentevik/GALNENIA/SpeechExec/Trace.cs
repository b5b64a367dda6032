using System.Reflection;
using Zentevik.GALNENIA.SpeechExec.Internal.ExceptionManagement;
using Zentevik.GALNENIA.SpeechExec.Internal.Logging;
using Zentevik.GALNENIA.SpeechExec.Internal.SELogging;

namespace Zentevik.GALNENIA.SpeechExec
{
    /// <summary>
    /// Public methods and variables related to loggin and tracing
    /// </summary>
    internal class Trace
    {
        /// <summary>
        /// Module  Logger
        /// </summary>
        private static ILog ModuleLogger = null;

        /// <summary>
        /// Holds startup informations (e.g. assemly, OS Version)
        /// </summary>
        private static string m_sStartupInfo = "";

        /// <summary>
        /// Static Consructor.
        /// </summary>
        static Trace()
        {
            // get the current executing assembly
            Assembly assembly = typeof(Trace).Assembly;
            // The logger is named after this assembly, so its levels and output follow whatever
            // configuration is keyed on that name.
            AssemblyName assemblyName = assembly.GetName();
            ModuleLogger = Logger.GetLogger(assemblyName.Name);

            // get assembly attributes
            try
            {
                // get the current executing assembly
                Assembly executingAssembly = Assembly.GetEntryAssembly();

                // GetEntryAssembly returns null when called from unmanaged code, in which case the
                // startup banner stays an empty string.
                if (executingAssembly != null)
                {
                    AssemblyName executingName = executingAssembly.GetName();

                    // This banner is written once per process ahead of the first trace, giving
                    // every log the entry assembly, its version and the OS.
                    m_sStartupInfo = "\n*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-\n" +
                                "Entry assembly: " + executingName.Name + "\n" +
                                "File version  : " + executingName.Version.ToString() + "\n" +
                                "OS            : " + System.Environment.OSVersion.ToString() + "\n" +
                                "*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-\n";
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Logs a regular trace message
        /// </summary>
        /// <param name="message"></param>
        internal static void Log(string message)
        {
            // log to log4net
            if (ModuleLogger != null && ModuleLogger.IsInfoEnabled)
            {
                // The startup banner goes ahead of the first message so a log file always begins
                // with the environment details.
                innerLogStartupInfo();

                innerLogInfo(message);
            }
        }

        /// <summary>
        /// Inner log startup info to trace
        /// </summary>
        private static void innerLogStartupInfo()
        {
            // The flag lives in StartupTimeLogFlag rather than in this class, so the banner is
            // written once however many callers reach this point.
            if (StartupTimeLogFlag.AssemblyInfoHasBeenLogged)
            {
                return;
            }
            // The flag is set before writing, so the banner is never retried if the write fails.
            StartupTimeLogFlag.AssemblyInfoHasBeenLogged = true;
            if (ModuleLogger != null)
            {
                // Fatal is used so the banner appears at any configured level, even when only
                // fatal messages are enabled.
                ModuleLogger.Fatal(m_sStartupInfo);
            }
        }

        /// <summary>
        /// Inner log Info to trace
        /// </summary>
        /// <param name="message"></param>
        private static void innerLogInfo(string message)
        {
            if (ModuleLogger != null)
            {
                ModuleLogger.Info(message);
            }
        }
        
        /// <summary>
        /// Logs the Usage of the Helper
        /// </summary>
        /// <param name="message"></param>
        internal static void LogUsage(string message)
        {
            if (ModuleLogger != null && ModuleLogger.IsUsageLogEnabled)
            {
                ModuleLogger.UsageLog(message);
            }
        }

        /// <summary>
        /// Returns whether trace logging is enabled or not
        /// </summary>
        /// <returns></returns>
        internal static bool IsLogEnabled()
        {   
            // log to log4net
            if (ModuleLogger != null && ModuleLogger.IsInfoEnabled)
            {
                return true;
            }

            return false;
        } 

        /// <summary>
        /// Logs a warning trace
        /// </summary>
        /// <param name="message"></param>
        internal static void LogWarning(string message)
        {
            // log to log4net
            if (ModuleLogger != null && ModuleLogger.IsWarnEnabled)
            {
                ModuleLogger.Warn(message);
            }
        }

        /// <summary>
        /// Logs an error message
        /// </summary>
        /// <param name="message"></param>
        /// <param name="exception"></param>
        internal static void LogError(string message, System.Exception exception)
        {
            // log to log4net
            if (ModuleLogger != null && ModuleLogger.IsErrorEnabled)
            {
                innerLogStartupInfo();

                ModuleLogger.Error(message);
                // The exception goes in a separate entry so its full text, as built by
                // ExceptionManager, follows the message.
                ModuleLogger.Error(ExceptionManager.ExceptionString(exception));
            }
            else
            {
                // When module error logging is off or the logger is missing, the error still
                // reaches the shared logger, so errors are never silently dropped.
                Logger.LogError(message);
                Logger.LogError(exception);
            }
        }

        /// <summary>
        /// Logs an error message irrespective of IsErrorEnabled flag.
        /// </summary>
        /// <param name="message"></param>
        internal static void LogError(string message)
        {
            // log to log4net
            if (ModuleLogger != null && ModuleLogger.IsErrorEnabled)
            {
                innerLogStartupInfo();
                ModuleLogger.Error(message);
            }
            else
            {
                // This overload falls back to the shared logger in the same way, so the message is
                // written whatever IsErrorEnabled says.
                Logger.LogError(message);
            }
        }

        /// <summary>
        /// Returns whether Error Logging is enabled or not
        /// </summary>
        /// <returns></returns>
        internal static bool IsLogErrorEnabled()
        {
            // log to log4net
            if (ModuleLogger != null && ModuleLogger.IsErrorEnabled)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Logs an error message
        /// </summary>
        /// <param name="ex"></param>
        internal static void LogError(System.Exception ex)
        {
            // log to log4net
            if (ModuleLogger != null && ModuleLogger.IsErrorEnabled)
            {
                innerLogStartupInfo();
                ModuleLogger.Error(ExceptionManager.ExceptionString(ex));
            }
            else
            {
                // The exception goes to the shared logger when module error logging is
                // unavailable.
                Logger.LogError(ex);
            }
        }

        /// <summary>
        /// Logs an enter into the function
        /// </summary>
        /// <param name="ClassName"></param>
        /// <param name="functionName"></param>
        /// <param name="argumentFormat"></param>
        /// <param name="args"></param>
        internal static void LogEnter(string ClassName, string functionName, string argumentFormat, params object[] args)
        {
            if (ModuleLogger != null && ModuleLogger.IsDebugEnabled)
            {
                innerLogStartupInfo();

                // A format string that does not match its args would throw FormatException, so it
                // is caught here to keep tracing from breaking the caller.
                try
                {
                    ModuleLogger.Debug(ClassName + "." + functionName + "(" + string.Format(argumentFormat, args) + ")");
                }
                catch { }
            }
        }

        /// <summary>
        /// Log enter.
        /// </summary>
        /// <param name="ClassName"></param>
        /// <param name="functionName"></param>
        internal static void LogEnter(string ClassName, string functionName)
        {
            if (ModuleLogger != null && ModuleLogger.IsDebugEnabled)
            {
                innerLogStartupInfo();
                ModuleLogger.Debug(ClassName + "." + functionName + "()");
            }
        }

        /// <summary>
        /// Logs a return message
        /// </summary>
        /// <param name="ClassName"></param>
        /// <param name="functionName"></param>
        /// <param name="argumentFormat"></param>
        /// <param name="args"></param>
        internal static void LogReturn(string ClassName, string functionName, string argumentFormat, params object[] args)
        {
            if (ModuleLogger != null && ModuleLogger.IsDebugEnabled)
            {
                innerLogStartupInfo();

                // Bad format arguments are swallowed here as in LogEnter, so a return trace never
                // throws.
                try
                {
                    ModuleLogger.Debug(ClassName + "." + functionName + "(" + string.Format(argumentFormat, args) + ")");
                }
                catch { }
            }
        }

        /// <summary>
        /// Logs a debug trace
        /// </summary>
        /// <param name="format"></param>
        /// <param name="args"></param>
        internal static void LogDebug(string format, params object[] args)
        {
            if (ModuleLogger != null && ModuleLogger.IsDebugEnabled)
            {
                innerLogStartupInfo();

                // With no args the text is logged as is, so braces in a plain message do not make
                // string.Format throw.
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
        /// Logs a debug trace
        /// </summary>
        /// <param name="ex"></param>
        internal static void LogDebug(System.Exception ex)
        {
            if (ModuleLogger != null && ModuleLogger.IsDebugEnabled)
            {
                innerLogStartupInfo();

                ModuleLogger.Debug(ExceptionManager.ExceptionString(ex));
            }
        }

        /// <summary>
        /// Publish Exception 
        /// </summary>
        /// <param name="exception"></param>
        internal static void PublishException(System.Exception exception)
        {
            ExceptionManager.Publish(exception);
        }
    }
}
