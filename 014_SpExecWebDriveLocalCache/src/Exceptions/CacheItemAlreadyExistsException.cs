using System;
using Zentevik.GALNENIA.SpeechExec.Core.Exceptions;

namespace SpExec.WebDrive.LocalCache.Exceptions
{
    /// <summary>
    /// Exception which is thrown in case an item to be added to local cache database already exists there.
    /// </summary>
    public class CacheItemAlreadyExistsException : SpeechExecBaseException
    {
        /// <summary>
        /// Exception constructor
        /// </summary>
        public CacheItemAlreadyExistsException() { }

        /// <summary>
        /// Exception constructor
        /// </summary>
        /// <param name="message">Exception informative message</param>
        public CacheItemAlreadyExistsException(string message) : base(message) { }

        /// <summary>
        /// Exception constructor
        /// </summary>
        /// <param name="message">Exception informative message</param>
        /// <param name="innerException">Inner level exception</param>
        public CacheItemAlreadyExistsException(string message, Exception innerException) : base(message, innerException) { }
    }
}
