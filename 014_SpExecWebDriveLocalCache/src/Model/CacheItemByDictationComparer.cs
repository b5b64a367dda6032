/*
 * Treats two cache items as the same dictation when their sound file names and hierarchies match
 * ignoring case and their folder and subscription ids are equal. The constant hash puts every item
 * in one bucket, so Equals decides each match.
 */
using System;
using System.Collections.Generic;

namespace SpExec.WebDrive.LocalCache.Model
{
    public class CacheItemByDictationComparer : IEqualityComparer<CacheItem>
    {
        public bool Equals(CacheItem cacheItem1, CacheItem cacheItem2)
        {
            return String.Compare(cacheItem1.GetSoundFileName(), cacheItem2.GetSoundFileName(), true) == 0 &&
                   String.Compare(cacheItem1.Hierarchy, cacheItem2.Hierarchy, true) == 0 &&
                   cacheItem1.WebDriveFolderId == cacheItem2.WebDriveFolderId &&
                   cacheItem1.SubscriptionId == cacheItem2.SubscriptionId;
        }

        public int GetHashCode(CacheItem obj)
        {
            return 0;
        }
    }
}
