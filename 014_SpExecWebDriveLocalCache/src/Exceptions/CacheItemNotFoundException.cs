using System;
using Zentevik.GALNENIA.SpeechExec.Core.Exceptions;
using SpExec.WebDrive.LocalCache.Model;

namespace SpExec.WebDrive.LocalCache.Exceptions
{
    /// <summary>
    /// Exception which is thrown in case a an existing item from local cache database cannot be found.
    /// It can be typically used to notify the upper layer when a file has been modified (i.e. being
    /// under caching) and it was not added to cache yet.
    /// </summary>
    public class CacheItemNotFoundException : SpeechExecBaseException
    {
        /// <summary>
        /// Gets the info about the item which was not found in the local cache database.
        /// </summary>
        public CacheItemInfoWithoutId NotFoundCacheItem { get; private set; }
        
        /// <summary>
        /// Exception constructor
        /// </summary>
        public CacheItemNotFoundException() : base("Cache item not found in local cache database!") { }

        /// <summary>
        /// Exception constructor
        /// </summary>
        /// <param name="notFoundCacheItem">Not found item (which causing this exception)</param>
        public CacheItemNotFoundException(CacheItemInfoWithoutId notFoundCacheItem)
            : base("Cache item not found in local cache database!")
        {
            // The missing item is kept on the exception so upper layers can find out which file
            // was changed before it was cached.
            NotFoundCacheItem = notFoundCacheItem;
        }

        /// <summary>
        /// Exception constructor
        /// </summary>
        /// <param name="message">Exception informative message</param>
        public CacheItemNotFoundException(string message) : base(message) { }

        /// <summary>
        /// Exception constructor
        /// </summary>
        /// <param name="message">Exception informative message</param>
        /// <param name="innerException">Inner level exception</param>
        public CacheItemNotFoundException(string message, Exception innerException) : base(message, innerException) { }
    }
}
