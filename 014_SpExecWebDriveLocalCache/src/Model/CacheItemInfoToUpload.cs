/*
 * Describes one queued upload: the dictation, its cache item state, the account, when it was
 * queued and its priority.
 */
using System;

namespace SpExec.WebDrive.LocalCache.Model
{
    public class CacheItemInfoToUpload
    {
        public Guid DictationId { get; set; }

        public string AccountName { get; set; }

        public CacheItemChangeInfo CacheItemInfo { get; set; }

        public DateTime QueuedTime { get; set; }

        public UploadPriority Priority { get; set; }

        public CacheItemInfoToUpload(Guid dictationId, CacheItemChangeInfo cacheItemInfo, string accountName, DateTime queuedTime, UploadPriority priority)
        {
            DictationId = dictationId;
            AccountName = accountName;
            CacheItemInfo = cacheItemInfo;
            QueuedTime = queuedTime;
            Priority = priority;
        }

        /// <summary>
        /// Equality and hash use only DictationId, so two entries for the same dictation with
        /// different accounts, times or priorities count as one in sets and dictionaries.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as CacheItemInfoToUpload;
            if (other == null)
            {
                return false;
            }

            return DictationId == other.DictationId;
        }

        public override int GetHashCode()
        {
            return DictationId.GetHashCode();
        }
    }
}
