/*
 * Carries a cache item's identity with hash, its optional pending operation, its status flags and
 * its upload start time, copied from a stored CacheItem.
 */
using System;

namespace SpExec.WebDrive.LocalCache.Model
{
    public class CacheItemChangeInfo
    {
        public CacheItemInfoWithHash CacheItemInfoWithHash { get; set; }

        public LocalCacheOperation? Operation { get; set; }

        public bool IsDirty { get; set; }

        public bool IsNewlyArrived { get; set; }

        public bool IsBackgroundProcessed { get; set; }

        public DateTime? BeginUploadStarted { get; set; }
    }
}
