/*
 * Exception for a bad command line. Every constructor funnels into the last one, which prefixes
 * the message, so the parameterless form carries only that prefix.
 */
using System;

namespace SELive.ActivationStarter.Exceptions
{
    public class InvalidCommandLineException : ApplicationException
    {
        public InvalidCommandLineException()
            : this("")
        { }

        public InvalidCommandLineException(string error)
            : this(error, null)
        { }

        public InvalidCommandLineException(string error, Exception innerException)
            : base(string.Format("Invalid command-line! {0}", error)
                , innerException)
        { }
    }
}
