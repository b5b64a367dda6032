using System;
using System.Globalization;
using NLog;

namespace GALNENIA.SpeechAir.Common
{
    /// <summary>
    /// Logging of the SDK over NLog: one factory for the class loggers, and the entry and exception
    /// records every class writes.
    /// </summary>
    internal static class SDKLog
    {
        /// <summary>
        /// The factory the classes take their loggers from; it reads the host's NLog configuration.
        /// </summary>
        public static LogFactory Factory
        {
            get { return LogManager.LogFactory; }
        }

        /// <summary>
        /// Writes a trace record "Enter method" with an optional message and the arguments.
        /// </summary>
        /// <param name="logger">The class logger.</param>
        /// <param name="methodName">The method entered.</param>
        /// <param name="message">Optional text; null for none.</param>
        /// <param name="args">Values of interest, written after the text.</param>
        public static void Enter(ILogger logger, string methodName, string message = null, params object[] args)
        {
            if (logger == null || !logger.IsTraceEnabled)
            {
                return;
            }
            var text = "Enter " + methodName;
            if (!string.IsNullOrEmpty(message))
            {
                text += ": " + message;
            }
            if (args != null && args.Length > 0)
            {
                text += " (" + string.Join(", ", Array.ConvertAll(args,
                    a => a == null ? "null" : Convert.ToString(a, CultureInfo.InvariantCulture))) + ")";
            }
            logger.Trace(text);
        }

        /// <summary>
        /// Writes an error record with the exception.
        /// </summary>
        /// <param name="logger">The class logger.</param>
        /// <param name="exception">The exception caught.</param>
        public static void Exception(ILogger logger, Exception exception)
        {
            if (logger != null)
            {
                logger.Error(exception, exception == null ? null : exception.Message);
            }
        }
    }
}
