/*
 * Static logging front end for this assembly. A module logger named after the assembly is fetched
 * once, and each method writes only when that logger exists and the relevant level is enabled.
 * Before the first entry at Info, Error or Debug level, a banner naming the entry assembly, its
 * version and the OS is written once, guarded by a shared flag. When the module logger is missing
 * or has Error disabled, the error methods pass their input to the static Logger instead.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using Zentevik.GALNENIA.SpeechExec.Internal.ExceptionManagement;
using Zentevik.GALNENIA.SpeechExec.Internal.Logging;
using Zentevik.GALNENIA.SpeechExec.Internal.SELogging;

namespace Zentevik.GALNENIA.SpeechExec
{
    internal class Trace
    {
        static ILog ModuleLogger = null;
        /// <summary>
        /// Stays empty if there is no entry assembly or if reading it throws.
        /// </summary>
        static string m_sStartupInfo = "";

        static Trace()
        {
            Assembly myAssembly = typeof(Trace).Assembly;
            AssemblyName assemblyName = myAssembly.GetName();
            ModuleLogger = Logger.GetLogger(assemblyName.Name);

            // add startup info to the info that will be logged in innerLogStartupInfo()
            try
            {
                // GetEntryAssembly returns null when the process was started from unmanaged code,
                // and the banner text is then left empty.
                Assembly entryAssembly = Assembly.GetEntryAssembly();
                if (null != entryAssembly)
                {
                    AssemblyName entryAssemblyName = entryAssembly.GetName();
                    m_sStartupInfo = "\n*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-\n"
                        + "Entry assembly: " + entryAssemblyName.Name
                        + "\nFile version  : " + entryAssemblyName.Version.ToString()
                        + "\nOS            : " + Environment.OSVersion.ToString()
                        + "\n*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-\n";
                }
            }
            catch { };
        }

        internal static void Log(string message)  
        {
            // Info-level entries also trigger the one-time startup banner.
            if (ModuleLogger != null && ModuleLogger.IsInfoEnabled) 
            {
                innerLogStartupInfo();

                innerLogInfo(message);
            }
        }

        /// <summary>
        /// The flag is set before writing, so a write that throws is not repeated on the next call.
        /// The banner goes out at Fatal level, not at the caller's level.
        /// </summary>
        private static void innerLogStartupInfo()
        {
            // log the info once
            if (StartupTimeLogFlag.AssemblyInfoHasBeenLogged)
            {
                return;
            }

            StartupTimeLogFlag.AssemblyInfoHasBeenLogged = true;

            if (null != ModuleLogger)
            {
                ModuleLogger.Fatal(m_sStartupInfo);
            }
        }

        private static void innerLogInfo(string message)
        {
            if (null != ModuleLogger)
            {
                ModuleLogger.Info(message);
            }
        }

        internal static void LogUsage(string message)
        {
            // Usage and warning entries never write the startup banner.
            if (ModuleLogger != null && ModuleLogger.IsUsageLogEnabled) {
                ModuleLogger.UsageLog(message);
            }
        }
        internal static bool IsLogEnabled()
        {
            // Reports the Info level only; Debug or Error may be enabled independently of it.
            if (ModuleLogger == null || !ModuleLogger.IsInfoEnabled)
                return false;
            else
                return true;
        }
        internal static void LogWarning(string message)
        {
            if (ModuleLogger != null && ModuleLogger.IsWarnEnabled) {
                ModuleLogger.Warn(message);
            }
        }

        internal static void LogError(string message, Exception exception)
        {
            if (ModuleLogger != null && ModuleLogger.IsErrorEnabled)
            {
                innerLogStartupInfo();

                // The message and the exception text are written as two separate Error entries.
                ModuleLogger.Error(message);
                ModuleLogger.Error(ExceptionManager.ExceptionString(exception));
            }
            else
            {
                // Used when the module logger is null or has Error disabled. The exception object
                // itself is passed on, not its formatted string.
                Logger.LogError(message);
                Logger.LogError(exception);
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
                Logger.LogError(message);
            }
        }
        internal static bool IsLogErrorEnabled()
        {
            if (ModuleLogger == null || !ModuleLogger.IsErrorEnabled)
                return false;
            else
                return true;

        }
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

        internal static void LogEnter(string ClassName, string functionName, string argumentFormat, params object[] args)
        {
            if (ModuleLogger != null && ModuleLogger.IsDebugEnabled)
            {
                innerLogStartupInfo();

                // A format string that does not match the arguments throws FormatException, which
                // is swallowed, so that entry is silently dropped.
                try
                {
                    ModuleLogger.Debug("" + ClassName + "." + functionName + "(" + String.Format(argumentFormat, args) + ")");
                }
                catch { }
            }
        }

        internal static void LogEnter(string ClassName, string functionName)
        {
            if (ModuleLogger != null && ModuleLogger.IsDebugEnabled)
            {
                innerLogStartupInfo();

                // The output has the form Class.Method(); for example, class A and method B give
                // A.B().
                ModuleLogger.Debug("" + ClassName + "." + functionName + "()");
            }
        }

        /// <summary>
        /// Logs entry into the calling member; the compiler fills in its name. Called with a
        /// string, it logs that text as the member's argument instead.
        /// </summary>
        internal static void LogEnter([System.Runtime.CompilerServices.CallerMemberName] string functionName = "")
        {
            if (ModuleLogger != null && ModuleLogger.IsDebugEnabled)
            {
                innerLogStartupInfo();

                // Only the member name is written, with no class prefix; a call from Initialize
                // writes Initialize().
                ModuleLogger.Debug(functionName + "()");
            }
        }

        /// <summary>
        /// Writes the same Class.Method(args) text as LogEnter at Debug level, so return entries
        /// read like entry entries.
        /// </summary>
        internal static void LogReturn(string ClassName, string functionName, string argumentFormat, params object[] args)
        {
            if (ModuleLogger != null && ModuleLogger.IsDebugEnabled)
            {
                innerLogStartupInfo();
                
                try
                {
                    ModuleLogger.Debug("" + ClassName + "." + functionName + "(" + String.Format(argumentFormat, args) + ")");
                }
                catch { }
            }
        }

        internal static void LogDebug(string format, params object[] args)
        {
            if (ModuleLogger != null && ModuleLogger.IsDebugEnabled)
            {
                innerLogStartupInfo();

                // Format is applied only when arguments are given, so a message that contains
                // braces but has no arguments is logged literally.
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

                // Exceptions at Debug level are formatted by ExceptionManager, just as in
                // LogError.
                ModuleLogger.Debug(ExceptionManager.ExceptionString(ex));
            }
        }

        /// <summary>
        /// Publish an exception for logging.
        /// </summary>
        /// <remarks>
        /// Better use this function instead of logging a <paramref name="exception"/> and then throwing it to give other exception listeners a chance to do something with it.
        /// </remarks>
        /// <param name="exception">The exception to publish for logging.</param>
        internal static void PublishException(Exception exception)
        {
            // Hands the exception to ExceptionManager without checking any log level here.
            ExceptionManager.Publish(exception);
        }
    }
}
