/*
 * Thrown when syncing from the client to the server fails. It carries the dictation cache changes
 * that were being sent, a fixed English message, a localized resource message and the inner
 * exception. IsSilent starts false and can be set after construction.
 */
using System;
using Zentevik.GALNENIA.SpeechExec.Core.Exceptions;
using SpExec.WebDrive.Client.Properties;
using SpExec.WebDrive.LocalCache.Model;

namespace SpExec.WebDrive.Client.Exceptions
{
    public class SynchronizeFromClientException : SpeechExecLocalizedException
    {
        public CacheItemChangeInfo[] DictationCacheItemChanges { get; private set; }
        public bool IsSilent { get; set; }

        public SynchronizeFromClientException(CacheItemChangeInfo[] dictationCacheItemChanges, Exception innerException)
            : base("An error occured during synchronization from client to SE Live server.", Resources.ErrorDefaultSynchronizeFromClient, innerException)
        {
            DictationCacheItemChanges = dictationCacheItemChanges;
            IsSilent = false;
        }
    }
}
