using System;
using System.Reflection;
using Zentevik.GALNENIA.SpeechExec.Internal.Logging;
using Zentevik.GALNENIA.SpeechExec.Internal.ExceptionManagement;
using Zentevik.GALNENIA.SpeechExec.Internal.SELogging;


namespace Zentevik.GALNENIA.SpeechExec
{
    /// <summary>
    /// High level trace class.
    /// This class is designed to allow tracing of certain events in a 
    /// high level API.  This allows us to trace to either the legacy 
    /// system or to a rolling log at the RemixShared level.
    /// </summary>
    class Trace
    {
        /// <summary>
        /// Named after the assembly that contains this class. If it stays null, every level check
        /// fails and errors fall back to the shared Logger.
        /// </summary>
        static Zentevik.GALNENIA.SpeechExec.Internal.Logging.ILog ModuleLogger = null;
        /// <summary>
        /// Stays empty when there is no entry assembly or building the banner throws. In that case
        /// an empty Fatal entry is still written once.
        /// </summary>
        static string m_sStartupInfo = "";

        /// <summary>
        /// Static constructor that initializes the trace logger.
        /// </summary>
        static Trace()
        {
            // This is the assembly holding this code, not the host process. So each assembly that
            // compiles this file gets its own logger name.
            Assembly entryAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            AssemblyName entryAssemblyName = entryAssembly.GetName();

            ModuleLogger = Logger.GetLogger(entryAssemblyName.Name);
            
            // A failure here must not break the static constructor. Otherwise every later use of
            // Trace would throw TypeInitializationException.
            try
            {
                // If no entry assembly, we are in in-proc operation..
                Assembly entAssembly = Assembly.GetEntryAssembly();
                // Null when managed code is hosted without a managed entry point. The banner is
                // then left empty.
                if (entAssembly != null)
                {
                    // We are OOP .. tell it who we are
                    AssemblyName Ass = entAssembly.GetName();

                    m_sStartupInfo = "\n*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-\n" +
                                     "Entry assembly: " + Ass.Name + "\n" +
                                     "File version  : " + Ass.Version.ToString() + "\n" +
                                      "OS            : " + Environment.OSVersion.ToString() + "\n" +
                                     "*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-\n";

                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Logs a message.
        /// </summary>
        /// <param name="message">The message to log.</param>
        internal static void Log(string message)
        {
            // Log only if we have a module logger instance.
            if ((ModuleLogger != null) && (ModuleLogger.IsInfoEnabled))
            {
                // The banner goes out before the first message, so it heads the log.
                innerLogStartupInfo();
                innerLogInfo(message);
            }
        }

        /// <summary>
        /// Writes the startup banner at most once, through a flag shared by the whole process. It
        /// does so only when some later log call passes its level check.
        /// </summary>
        private static void innerLogStartupInfo()
        {
            if (StartupTimeLogFlag.AssemblyInfoHasBeenLogged)
                return;

            // The flag is set before writing, so a throwing logger cannot cause a retry on every
            // call. Two threads arriving together could both pass the check.
            StartupTimeLogFlag.AssemblyInfoHasBeenLogged = true;
            if (ModuleLogger != null)
            {
                // Written at Fatal level, so the banner shows under any level filter that still
                // emits fatal entries, even when the message that triggered it is filtered out.
                ModuleLogger.Fatal(m_sStartupInfo);
            }
        }

        private static void innerLogInfo(string message)
        {
            // Log only if we have a module logger instance.
            if (ModuleLogger != null)
            {
                ModuleLogger.Info(message);
            }
        }

        /// <summary>
        /// Logs usage message into log
        /// </summary>
        /// <param name="message">The message to log.</param>
        internal static void LogUsage(string message)
        {
            // Log only if we have a module logger instance
            if ((ModuleLogger != null) && (ModuleLogger.IsUsageLogEnabled))
                ModuleLogger.UsageLog(message);
        }

        /// <summary>
        /// Check if logging during development or testing is currently enabled 
        /// Useful for ensuring long messages do not get made when not required 
        /// </summary>
        /// <returns></returns>
        internal static bool IsLogEnabled() 
        {
            // return false if logging is disabled
            if ((ModuleLogger == null) || (!ModuleLogger.IsInfoEnabled))
                return false;
            // return true as logging is enabled 
            return true;
        }

        /// <summary>
        /// Logs a warning.
        /// </summary>
        /// <param name="message">The message to log.</param>
        internal static void LogWarning(string message)
        {
            // Log only if we have a module logger instance.
            if ((ModuleLogger != null) && (ModuleLogger.IsWarnEnabled))
            {
                ModuleLogger.Warn(message);
            }
        }

        /// <summary>
        /// When error logging is off for this module, the message still goes to the shared Logger,
        /// so errors are never silently dropped.
        /// </summary>
        internal static void LogError(string message)
        {
            // Log only if we have a module logger instance.
            if ((ModuleLogger != null) && (ModuleLogger.IsErrorEnabled))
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
        /// The fallback path passes on the message and the exception details.
        /// </summary>
        internal static void LogError(string message, Exception exception)
        {
            // Log only if we have a module logger instance.
            if ((ModuleLogger != null) && (ModuleLogger.IsErrorEnabled))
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

        internal static bool IsLogErrorEnabled()
        {
            // return false if logging is disabled
            if ((ModuleLogger == null) || (!ModuleLogger.IsErrorEnabled))
                return false;
            // return true as logging is enabled 
            return true;
        }

        /// <summary>
        /// The fallback path hands the exception itself to the shared Logger.
        /// </summary>
        internal static void LogError(Exception ex)
        {
            //Log only if we have a module logger instance.
            if ((ModuleLogger != null) && (ModuleLogger.IsErrorEnabled))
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
        /// Formatting errors are swallowed, so a bad format string or argument count never breaks
        /// the traced method.
        /// </summary>
        internal static void LogEnter(string ClassName, string functionName, string argumentFormat, params Object[] args)
        {
            if ((ModuleLogger != null) && (ModuleLogger.IsDebugEnabled))
            {
                innerLogStartupInfo();
                try
                {
                    // Produces, for example, "CarouselListBox.ForceScrollIntoPosition(True, 3)".
                    ModuleLogger.Debug(ClassName + "." + functionName + "(" + string.Format(argumentFormat, args) + ")");
                }
                catch 
                { 
                }
            }
        }

        internal static void LogEnter(string ClassName, string functionName)
        {
            if ((ModuleLogger != null) && (ModuleLogger.IsDebugEnabled))
            {
                innerLogStartupInfo();
                ModuleLogger.Debug(ClassName + "." + functionName + "()");
            }
        }

        /// <summary>
        /// Same output shape as LogEnter. Only the caller's choice of method tells entry and return
        /// apart.
        /// </summary>
        internal static void LogReturn(string ClassName, string functionName, string argumentFormat, params Object[] args)
        {
            if ((ModuleLogger != null) && (ModuleLogger.IsDebugEnabled))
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

        /// <summary>
        /// With no args the format string is logged as is, so literal braces in it are allowed.
        /// With args, a bad format throws to the caller.
        /// </summary>
        internal static void LogDebug(string format, params Object[] args)
        {
            if ((ModuleLogger != null) && (ModuleLogger.IsDebugEnabled))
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
            if ((ModuleLogger != null) && (ModuleLogger.IsDebugEnabled))
            {
                innerLogStartupInfo();
                ModuleLogger.Debug(ExceptionManager.ExceptionString(ex));
            }
        }

        /// <summary>
        /// Goes straight to ExceptionManager, whatever the log levels are.
        /// </summary>
        internal static void PublishException(Exception exception)
        {
            ExceptionManager.Publish(exception);
        }
    }
}
