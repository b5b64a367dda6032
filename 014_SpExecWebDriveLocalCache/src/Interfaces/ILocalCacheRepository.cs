using System;
using System.Collections.Generic;
using SpExec.WebDrive.LocalCache.Model;

namespace SpExec.WebDrive.LocalCache.Interfaces
{
    /// <summary>
    /// The local cache database of the cloud drive client: one row per cached file with its pending
    /// local operation, the state before a pending update, and the upload queue.
    /// Every method other than Initialize and GetMatchingCacheItemByExtension throws
    /// LocalCacheRepositoryNotInitializedException until Initialize has run.
    /// </summary>
    public interface ILocalCacheRepository
    {
        /// <summary>
        /// Raised after an item of a dictation was added to the upload queue.
        /// </summary>
        event Action<CacheItemInfoToUpload> UploadQueueItemAdded;

        /// <summary>
        /// Raised after items were removed from the local cache, so the upload queue drops them too.
        /// </summary>
        event Action<CacheItemInfo[]> UploadQueueItemsDeleted;

        /// <summary>
        /// Creates the database file when it is missing (migrating the older one when there is one)
        /// and opens it.
        /// </summary>
        void Initialize();

        /// <summary>
        /// First step of registering a downloaded file: marks the item dirty (adding it when new).
        /// False when a local operation is pending on the item.
        /// </summary>
        Boolean StartAddOrUpdateCacheItemIfItHasNoOperation(CacheItemInfo cacheItemInfo);

        /// <summary>
        /// Second step of registering a downloaded file: stores its hash and clears the dirty flag.
        /// </summary>
        void FinishAddOrUpdateCacheItem(CacheItemInfo cacheItemInfo, Byte[] hash);

        /// <summary>
        /// Deletes a cache item (and its old state when an update is pending).
        /// </summary>
        void DeleteCacheItem(Nullable<Guid> dictationId, CacheItemInfoWithoutId cacheItemId);

        /// <summary>
        /// Adds a locally created item with the New operation.
        /// </summary>
        void AddCacheItemWithNewOperation(CacheItemInfo cacheItemInfo, Byte[] hash, Boolean setNewlyArrivedFlag, Boolean isBackgroundProcessed);

        /// <summary>
        /// Records a local change (new location and hash) of an item, keeping its old state.
        /// </summary>
        void SetUpdateOperation(CacheItemInfo sourceCacheItemInfo, CacheItemInfoWithHash targetCacheItemInfo, Boolean isBackgroundProcessed);

        /// <summary>
        /// Records a local delete of an item.
        /// </summary>
        void SetDeleteOperation(CacheItemInfo cacheItemId);

        /// <summary>
        /// Commits the pending operations of the items after the server accepted them.
        /// </summary>
        void ExecuteCacheItemOperation(Nullable<Guid> dictationId, CacheItemInfo[] cacheItemIdArray);

        /// <summary>
        /// Undoes the pending operations of the items of a dictation.
        /// </summary>
        void UndoCacheItemOperations(Guid dictationId, CacheItemInfo[] cacheItemIdArray);

        /// <summary>
        /// All items of a web drive folder, optionally only those whose name ends with the postfix.
        /// </summary>
        IEnumerable<CacheItem> GetCacheItemsForFolder(Int32 subsId, Guid folderId, String postfix = null);

        /// <summary>
        /// The item with its change state; throws CacheItemNotFoundException when it is missing.
        /// </summary>
        CacheItemChangeInfo GetCacheItem(CacheItemInfoWithoutId cacheItemId);

        /// <summary>
        /// The state before the pending update of the item with the dictation ID.
        /// </summary>
        CacheItemInfoWithHash GetOldCacheItemBeforeUpdate(Guid dictationId);

        /// <summary>
        /// The state before the pending update of the item.
        /// </summary>
        CacheItemInfoWithHash GetOldCacheItemBeforeUpdate(CacheItemInfo cacheItemId);

        /// <summary>
        /// True when the item is in the cache.
        /// </summary>
        Boolean DoesCacheItemExist(CacheItemInfoWithoutId cacheItemId);

        /// <summary>
        /// The items of every dictation of the subscription with a pending operation that is not
        /// in the upload queue; null when there is none.
        /// </summary>
        List<CacheItemChangeInfo[]> GetPendingDictationCacheItemsNotInUploadQueue(Int32 currentSubscriptionId, Boolean excludeBackgroundProcessedItems, Boolean isBackgroundProcessRunning);

        /// <summary>
        /// The one dirty item, or null.
        /// </summary>
        CacheItemInfoWithHash GetDirtyCacheItem();

        /// <summary>
        /// The items of the dictation with the ID, or null.
        /// </summary>
        CacheItemChangeInfo[] GetCacheItemsOfDictation(Guid dictationId);

        /// <summary>
        /// The items of the dictation the item belongs to, or null.
        /// </summary>
        CacheItemChangeInfo[] GetCacheItemsOfDictation(CacheItemInfoWithoutId cacheItemId);

        /// <summary>
        /// The IsNewlyArrived flag of the item (false when it is missing).
        /// </summary>
        Boolean GetCacheItemNewlyArrivedValue(CacheItemInfoWithoutId cacheItemId);

        /// <summary>
        /// The dictation ID of the item.
        /// </summary>
        Guid GetDictationIdOfCacheItem(CacheItemInfoWithoutId cacheItemId);

        /// <summary>
        /// The state before the pending update of the matching file of the dictation.
        /// </summary>
        CacheItemInfoWithHash GetOldCacheItemForCurrentlyUpdatedCacheItem(Nullable<Guid> dictationId, CacheItemInfoWithoutId searchedCacheItemInfo);

        /// <summary>
        /// The item of the same kind (xml, media or document) as the searched name.
        /// </summary>
        CacheItemInfoWithHash GetMatchingCacheItemByExtension(CacheItemInfoWithHash[] dictationCacheItemInfos, string searchedCacheItemName);

        /// <summary>
        /// Stores a new hash on an item whose update is pending.
        /// </summary>
        void UpdateHashOfPendingCacheItem(CacheItemInfo cacheItem, byte[] newHash);

        /// <summary>
        /// Deletes old states left without a pending update.
        /// </summary>
        void DeleteOrphanedOldCacheItems();

        /// <summary>
        /// Stores when the upload of the item began.
        /// </summary>
        void SetBeginUploadStartedOfCacheItem(CacheItemInfo cacheItem, DateTime value);

        /// <summary>
        /// Deletes the non-dirty duplicates of the item.
        /// </summary>
        void DeleteDuplicatedCacheItems(CacheItemInfoWithoutId cacheItemId);

        /// <summary>
        /// Queues the item of a dictation for upload.
        /// </summary>
        void AddCacheItemOfDictationToUploadQueue(Guid dictationId, String accountName, DateTime queuedTime, Byte priority);

        /// <summary>
        /// Removes the item of a dictation from the upload queue.
        /// </summary>
        void RemoveCacheItemOfDictationFromUploadQueue(Guid dictationId);

        /// <summary>
        /// Removes the dictation from the upload queue when it exists only locally.
        /// </summary>
        void RemoveDictationFromUploadQueueIfExistsOnlyLocally(CacheItemInfoWithoutId cacheItemId);

        /// <summary>
        /// The queued items of the account and subscription, and those in the common folders.
        /// </summary>
        CacheItemInfoToUpload[] GetUploadQueueContent(Int32 subscriptionId, String accountName, IEnumerable<Guid> commonFolderIds);

        /// <summary>
        /// Where the item stands with respect to the upload queue.
        /// </summary>
        CacheItemStateInUploadQueue GetCacheItemStateInUploadQueue(CacheItemInfoWithoutId cacheItemId);
    }
}
