/*
 * Checks the upload queue: how a dictation is added, read back by subscription, account or common
 * folder, and removed. It also checks the events raised for additions and removals. Every test
 * queues the dictation of a single rec1.xml by its dictation id and then checks the queue content
 * or the item's queue state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SpExec.WebDrive.LocalCache.Model;
using Xunit;

namespace SpExec.WebDrive.LocalCache.Tests
{
    public class UploadQueueTests : RepositoryTestBase
    {
        [Fact]
        public void QueuedDictationIsAnnouncedOnce()
        {
            CacheItemInfo xml = AddedLocally("rec1.xml");
            var added = new List<CacheItemInfoToUpload>();
            // The handler is attached after AddedLocally, so only queue additions are recorded.
            Repository.UploadQueueItemAdded += added.Add;

            Repository.AddCacheItemOfDictationToUploadQueue(xml.DictationId, "author", new DateTime(2021, 5, 6, 7, 8, 9), (byte)UploadPriority.High);
            // Queuing the same dictation again with another priority and time must change nothing.
            Repository.AddCacheItemOfDictationToUploadQueue(xml.DictationId, "author", DateTime.Now, (byte)UploadPriority.Normal);

            CacheItemInfoToUpload queued = Repository.GetUploadQueueContent(Subs, "author", null).Single();
            Assert.Equal(UploadPriority.High, queued.Priority);
            Assert.Equal(new DateTime(2021, 5, 6, 7, 8, 9), queued.QueuedTime);
            Assert.Equal("rec1.xml", queued.CacheItemInfo.CacheItemInfoWithHash.FileName);
            // The queue keeps the first call's priority and time. The added event fires once, with
            // an entry equal to the one read back.
            Assert.Equal(new[] { queued }, added);
        }

        [Theory]
        [InlineData(Subs, "AUTHOR", false, 1)]
        [InlineData(Subs, "typist", false, 0)]
        [InlineData(Subs + 1, "author", false, 0)]
        [InlineData(Subs + 1, "typist", true, 1)]
        public void ContentBelongsToAccountAndSubscriptionOrCommonFolder(int subscriptionId, string account, bool commonFolder, int count)
        {
            CacheItemInfo xml = AddedLocally("rec1.xml");
            Repository.AddCacheItemOfDictationToUploadQueue(xml.DictationId, "author", DateTime.Now, (byte)UploadPriority.Normal);

            // Without a common folder, the cases pass an empty array, while other tests pass null.
            var content = Repository.GetUploadQueueContent(subscriptionId, account, commonFolder ? new[] { Folder } : new Guid[0]);

            Assert.Equal(count, content.Length);
        }

        [Fact]
        public void RemovedDictationIsAnnounced()
        {
            CacheItemInfo xml = AddedLocally("rec1.xml");
            Repository.AddCacheItemOfDictationToUploadQueue(xml.DictationId, "author", DateTime.Now, (byte)UploadPriority.Normal);
            var deleted = new List<CacheItemInfo>();
            Repository.UploadQueueItemsDeleted += deleted.AddRange;

            // Removal goes by dictation id and raises UploadQueueItemsDeleted with the dictation's
            // xml item.
            Repository.RemoveCacheItemOfDictationFromUploadQueue(xml.DictationId);

            Assert.Empty(Repository.GetUploadQueueContent(Subs, "author", null));
            Assert.Equal(new CacheItemInfo[] { xml }, deleted);
        }

        [Fact]
        public void DeletedItemLeavesTheQueue()
        {
            CacheItemInfo xml = Downloaded("rec1.xml");
            Repository.AddCacheItemOfDictationToUploadQueue(xml.DictationId, "author", DateTime.Now, (byte)UploadPriority.Normal);
            Repository.SetDeleteOperation(xml);

            // Executing the delete removes the queue entry. Downloading the name again under the
            // same dictation id does not put it back in the queue.
            Repository.ExecuteCacheItemOperation(null, new[] { xml });
            Downloaded("rec1.xml", 1, xml.DictationId);

            Assert.Equal(CacheItemStateInUploadQueue.NotInUploadQueue, Repository.GetCacheItemStateInUploadQueue(xml));
        }
    }
}
