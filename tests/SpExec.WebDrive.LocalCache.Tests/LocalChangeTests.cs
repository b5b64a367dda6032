/*
 * Tests how the repository records one pending local operation (New, Update or Delete) on a cache
 * item. ExecuteCacheItemOperation commits it and UndoCacheItemOperations reverts it. An update of
 * a downloaded item keeps the previous version as an old item, found by dictation id, until
 * commit, undo or deletion. Committing clears Operation; committing a delete removes the item and
 * raises UploadQueueItemsDeleted. Items still pending New behave differently: an update leaves
 * them New, and a delete removes them at once.
 */
using System;
using System.Collections.Generic;
using SpExec.WebDrive.LocalCache.Exceptions;
using SpExec.WebDrive.LocalCache.Model;
using Xunit;

namespace SpExec.WebDrive.LocalCache.Tests
{
    /// <summary>
    /// Local changes recorded on cache items, then committed or undone.
    /// </summary>
    public class LocalChangeTests : RepositoryTestBase
    {
        [Fact]
        public void NewItemIsCommittedToPlainState()
        {
            CacheItemInfo item = AddedLocally("rec1.docx");
            Assert.Equal(LocalCacheOperation.New, Stored(item).Operation);

            // Committing a New item passes no dictation id; only the operation is cleared and the
            // item stays.
            Repository.ExecuteCacheItemOperation(null, new[] { item });

            Assert.Null(Stored(item).Operation);
        }

        [Fact]
        public void UpdateKeepsTheOldItemUntilCommitted()
        {
            CacheItemInfo item = Downloaded("rec1.docx", 1);
            // Same dictation id, new file name and hash, so the update both renames and rehashes;
            // the pending entry is then found under the new name.
            var renamed = new CacheItemInfoWithHash("rec1.doc", "", Folder, Subs, Hash(2), item.DictationId);

            Repository.SetUpdateOperation(item, renamed, false);

            CacheItemChangeInfo stored = Stored(renamed);
            Assert.Equal(LocalCacheOperation.Update, stored.Operation);
            Assert.Equal(Hash(2), stored.CacheItemInfoWithHash.Hash);
            // While the update is pending, the old item still has the name rec1.docx and Hash(1).
            CacheItemInfoWithHash old = Repository.GetOldCacheItemBeforeUpdate(item.DictationId);
            Assert.Equal("rec1.docx", old.FileName);
            Assert.Equal(Hash(1), old.Hash);

            // Committing with the dictation id drops the old item, so looking it up afterwards
            // throws CacheItemNotFoundException.
            Repository.ExecuteCacheItemOperation(item.DictationId, new CacheItemInfo[] { renamed });

            Assert.Null(Stored(renamed).Operation);
            Assert.Throws<CacheItemNotFoundException>(() => Repository.GetOldCacheItemBeforeUpdate(item.DictationId));
        }

        [Fact]
        public void UpdateOfNewItemStaysNewWithoutOldItem()
        {
            CacheItemInfo item = AddedLocally("rec1.docx");

            // An update of an item pending New keeps the operation New and stores no old item.
            Repository.SetUpdateOperation(item, new CacheItemInfoWithHash(item, Hash(4)), false);

            Assert.Equal(LocalCacheOperation.New, Stored(item).Operation);
            Assert.Throws<CacheItemNotFoundException>(() => Repository.GetOldCacheItemBeforeUpdate(item.DictationId));
        }

        [Fact]
        public void SecondPendingChangeIsRefused()
        {
            CacheItemInfo item = Downloaded("rec1.docx");
            Repository.SetDeleteOperation(item);

            // With a Delete pending, a further SetUpdateOperation throws InvalidOperationException
            // instead of replacing it.
            Assert.Throws<InvalidOperationException>(() => Repository.SetUpdateOperation(item, new CacheItemInfoWithHash(item, Hash(4)), false));
        }

        [Fact]
        public void DeleteIsCommittedByRemovingTheItem()
        {
            CacheItemInfo item = Downloaded("rec1.docx");
            var deleted = new List<CacheItemInfo>();
            // Collects every item the event reports; committing the delete must report exactly the
            // one deleted item.
            Repository.UploadQueueItemsDeleted += items => deleted.AddRange(items);

            Repository.SetDeleteOperation(item);
            Assert.Equal(LocalCacheOperation.Delete, Stored(item).Operation);
            Repository.ExecuteCacheItemOperation(null, new[] { item });

            Assert.False(Repository.DoesCacheItemExist(item));
            Assert.Equal(new CacheItemInfo[] { item }, deleted);
        }

        [Fact]
        public void DeleteOfNewItemRemovesItAtOnce()
        {
            CacheItemInfo item = AddedLocally("rec1.docx");

            // No Delete stays pending for a New item; it disappears right away.
            Repository.SetDeleteOperation(item);

            Assert.False(Repository.DoesCacheItemExist(item));
        }

        [Fact]
        public void UndoRestoresTheItemBeforeTheUpdate()
        {
            CacheItemInfo item = Downloaded("rec1.docx", 1);
            var renamed = new CacheItemInfoWithHash("rec1.doc", "", Folder, Subs, Hash(2), item.DictationId);
            Repository.SetUpdateOperation(item, renamed, false);

            // Undo with the dictation id puts back the old item (original name, Hash(1), no
            // operation) and removes the renamed entry.
            Repository.UndoCacheItemOperations(item.DictationId, new CacheItemInfo[] { renamed });

            CacheItemChangeInfo stored = Stored(item);
            Assert.Null(stored.Operation);
            Assert.Equal(Hash(1), stored.CacheItemInfoWithHash.Hash);
            Assert.False(Repository.DoesCacheItemExist(renamed));
        }

        [Theory]
        [InlineData("rec1.docx", false)]
        [InlineData("rec1.xml", true)]
        [InlineData("rec1.wav", true)]
        public void UndoOfNewItemKeepsOnlyDictationAndAudio(string name, bool kept)
        {
            CacheItemInfo item = AddedLocally(name);

            // A fresh dictation id is passed because a New item has no old item. By extension,
            // .xml and .wav items stay after undo and .docx is removed.
            Repository.UndoCacheItemOperations(Guid.NewGuid(), new[] { item });

            Assert.Equal(kept, Repository.DoesCacheItemExist(item));
        }

        [Fact]
        public void DeletingAnUpdatedItemTakesItsOldItemAlong()
        {
            CacheItemInfo item = Downloaded("rec1.docx");
            Repository.SetUpdateOperation(item, new CacheItemInfoWithHash(item, Hash(2)), false);

            // Deleting by dictation id removes both the current item and its stored old item.
            Repository.DeleteCacheItem(item.DictationId, item);

            Assert.False(Repository.DoesCacheItemExist(item));
            Assert.Throws<CacheItemNotFoundException>(() => Repository.GetOldCacheItemBeforeUpdate(item.DictationId));
        }

        [Fact]
        public void SameIdUnderAnotherNameIsADuplicate()
        {
            CacheItemInfo item = AddedLocally("rec1.docx");

            // A second item with the same DictationId but another file name throws
            // CacheItemAlreadyExistsException, so the id alone counts as a duplicate.
            Assert.Throws<CacheItemAlreadyExistsException>(() => Repository.AddCacheItemWithNewOperation(Item("rec2.docx", item.DictationId), Hash(1), false, false));
        }

        [Fact]
        public void HashOfPendingUpdateIsReplaced()
        {
            CacheItemInfo item = Downloaded("rec1.docx");
            Repository.SetUpdateOperation(item, new CacheItemInfoWithHash(item, Hash(2)), false);

            // The pending update's hash goes from Hash(2) to Hash(3).
            Repository.UpdateHashOfPendingCacheItem(item, Hash(3));

            Assert.Equal(Hash(3), Stored(item).CacheItemInfoWithHash.Hash);
        }

        [Fact]
        public void DuplicatesOfAnItemAreDeleted()
        {
            Downloaded("rec1.xml");
            // Two downloads under one name make two entries; DeleteDuplicatedCacheItems must leave
            // none of them, not keep one.
            Downloaded("rec1.xml");

            Repository.DeleteDuplicatedCacheItems(Item("rec1.xml"));

            Assert.False(Repository.DoesCacheItemExist(Item("rec1.xml")));
        }

        [Fact]
        public void OldItemLeftWithoutItsUpdateIsDeleted()
        {
            CacheItemInfo item = Downloaded("rec1.docx");
            Repository.SetUpdateOperation(item, new CacheItemInfoWithHash(item, Hash(2)), false);
            // Removing the updated item this way leaves its old item without a current one;
            // DeleteOrphanedOldCacheItems then has to remove it.
            Repository.DeleteDuplicatedCacheItems(item);

            Repository.DeleteOrphanedOldCacheItems();

            Assert.Throws<CacheItemNotFoundException>(() => Repository.GetOldCacheItemBeforeUpdate(item.DictationId));
        }
    }
}
