using System;
using Zentevik.GALNENIA.SpeechExec.Core.Exceptions;

namespace SpExec.WebDrive.LocalCache.Exceptions
{
    /// <summary>
    /// Exception which is thrown in case any kind of error occurs while working with local cache database (which
    /// is represented with a repository).
    /// </summary>
    public class LocalCacheRepositoryException : SpeechExecBaseException
    {
        /// <summary>
        /// Exception constructor
        /// </summary>
        public LocalCacheRepositoryException() { }

        /// <summary>
        /// Exception constructor
        /// </summary>
        /// <param name="message">Exception informative message</param>
        public LocalCacheRepositoryException(string message) : base(message) { }

        /// <summary>
        /// Exception constructor
        /// </summary>
        /// <param name="message">Exception informative message</param>
        /// <param name="innerException">Inner level exception</param>
        public LocalCacheRepositoryException(string message, Exception innerException) : base(message, innerException) { }
    }
}
