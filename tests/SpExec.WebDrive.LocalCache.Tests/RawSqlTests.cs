/*
 * Covers the repository queries that the class summary says run as SQL on its own connection.
 * These read the newly arrived flag, read an item's dictation id, classify an item's upload queue
 * state and remove a dictation from the queue only when it exists locally alone. The Setup enum
 * and Arrange give the queue tests a shared way to build each starting state.
 */
using System;
using SpExec.WebDrive.LocalCache.Exceptions;
using SpExec.WebDrive.LocalCache.Model;
using Xunit;

namespace SpExec.WebDrive.LocalCache.Tests
{
    /// <summary>
    /// The queries that run as SQL on the repository's own connection.
    /// </summary>
    public class RawSqlTests : RepositoryTestBase
    {
        [Fact]
        public void NewlyArrivedFlagIsRead()
        {
            CacheItemInfo item = Item("rec1.xml");
            // StartAddOrUpdate without a matching Finish is enough to set the newly arrived flag.
            Repository.StartAddOrUpdateCacheItemIfItHasNoOperation(item);

            // The flag lookup ignores the case of the name. An unknown name reads as false rather
            // than throwing, unlike GetDictationIdOfCacheItem below.
            Assert.True(Repository.GetCacheItemNewlyArrivedValue(Item("REC1.xml")));
            Assert.False(Repository.GetCacheItemNewlyArrivedValue(Item("rec2.xml")));
        }

        [Fact]
        public void DictationIdIsRead()
        {
            CacheItemInfo item = Downloaded("rec1.xml");

            Assert.Equal(item.DictationId, Repository.GetDictationIdOfCacheItem(Item("rec1.xml")));
            Assert.Throws<CacheItemNotFoundException>(() => Repository.GetDictationIdOfCacheItem(Item("rec2.xml")));
        }

        /// <summary>
        /// Each value picks how Arrange builds and queues rec1.xml.
        /// </summary>
        public enum Setup { NotQueued, QueuedNew, QueuedUpdate, QueuedInSync }

        [Theory]
        [InlineData(Setup.NotQueued, CacheItemStateInUploadQueue.NotInUploadQueue)]
        [InlineData(Setup.QueuedNew, CacheItemStateInUploadQueue.OnlyInLocalCache)]
        [InlineData(Setup.QueuedUpdate, CacheItemStateInUploadQueue.InUploadQueueAndAlreadyUploadedToServer)]
        [InlineData(Setup.QueuedInSync, CacheItemStateInUploadQueue.ExistsOnServer)]
        public void StateInUploadQueue(Setup setup, CacheItemStateInUploadQueue expected)
        {
            CacheItemInfo item = Arrange(setup);

            Assert.Equal(expected, Repository.GetCacheItemStateInUploadQueue(item));
        }

        [Theory]
        [InlineData(Setup.QueuedNew, 0)]
        [InlineData(Setup.QueuedInSync, 1)]
        public void OnlyLocalDictationLeavesTheQueue(Setup setup, int queued)
        {
            CacheItemInfo item = Arrange(setup);

            // A QueuedNew dictation, which exists only locally, is taken out of the queue. A
            // QueuedInSync one, already on the server, stays, so the count is 0 or 1.
            Repository.RemoveDictationFromUploadQueueIfExistsOnlyLocally(item);

            Assert.Equal(queued, Repository.GetUploadQueueContent(Subs, "a", null).Length);
        }

        /// <summary>
        /// For QueuedNew the item is added locally; for every other setup it is downloaded.
        /// QueuedUpdate adds a pending update with hash 2 before queuing. Every queued setup uses
        /// account "a", which is what the removal test reads the queue content back with.
        /// </summary>
        private CacheItemInfo Arrange(Setup setup)
        {
            CacheItemInfo item = setup == Setup.QueuedNew ? AddedLocally("rec1.xml") : Downloaded("rec1.xml");
            if (setup == Setup.QueuedUpdate)
            {
                Repository.SetUpdateOperation(item, new CacheItemInfoWithHash(item, Hash(2)), false);
            }
            if (setup != Setup.NotQueued)
            {
                Repository.AddCacheItemOfDictationToUploadQueue(item.DictationId, "a", DateTime.Now, (byte)UploadPriority.Default);
            }
            return item;
        }
    }
}
