using System;
using Zentevik.GALNENIA.SpeechExec.Core.Exceptions;

namespace SpExec.WebDrive.LocalCache.Exceptions
{
    /// <summary>
    /// Exception which is thrown in case an operation cannot be executed due the fact that local cache database (which
    /// is represented with a repository) has not been initialized yet.
    /// Database initialization is mandatory step before the first DB-related call can be made.
    /// </summary>
    public class LocalCacheRepositoryNotInitializedException : SpeechExecBaseException
    {
        /// <summary>
        /// Exception constructor
        /// </summary>
        public LocalCacheRepositoryNotInitializedException() { }

        /// <summary>
        /// Exception constructor
        /// </summary>
        /// <param name="message">Exception informative message</param>
        public LocalCacheRepositoryNotInitializedException(string message) : base(message) { }

        /// <summary>
        /// Exception constructor
        /// </summary>
        /// <param name="message">Exception informative message</param>
        /// <param name="innerException">Inner level exception</param>
        public LocalCacheRepositoryNotInitializedException(string message, Exception innerException) : base(message, innerException) { }
    }
}
