namespace Zentevik.GALNENIA.SpeechExec
{
    /// <summary>
    /// Gives the trace of this assembly as a logger object, for code that logs through a factory.
    /// </summary>
    internal static class TraceFactory
    {
        private static readonly TraceLogger _logger = new TraceLogger();

        /// <summary>
        /// The logger.
        /// </summary>
        internal static TraceLogger Logger
        {
            get { return _logger; }
        }
    }

    /// <summary>
    /// Logs through <see cref="Trace"/>.
    /// </summary>
    internal sealed class TraceLogger
    {
        /// <summary>
        /// Logs the entry into a method with its arguments.
        /// </summary>
        internal void LogEnter(string className, string functionName, string argumentFormat, params object[] args)
        {
            Trace.LogEnter(className, functionName, argumentFormat, args);
        }

        /// <summary>
        /// Logs the entry into a method.
        /// </summary>
        internal void LogEnter(string className, string functionName)
        {
            Trace.LogEnter(className, functionName);
        }
    }
}
