/*
 * Follows the two phases of registering a download: StartAddOrUpdateCacheItemIfItHasNoOperation
 * marks the item dirty, and FinishAddOrUpdateCacheItem stores its hash and clears the dirty mark.
 * The tests cover the refusal of a second dirty item, a Finish without a Start, and a skipped
 * Start for an item with a local change. They also check how a restarted download resets the newly
 * arrived flag across a dictation.
 */
using System;
using SpExec.WebDrive.LocalCache.Model;
using Xunit;

namespace SpExec.WebDrive.LocalCache.Tests
{
    /// <summary>
    /// The two-phase registration of a downloaded file around the one dirty item.
    /// </summary>
    public class RegistrationTests : RepositoryTestBase
    {
        [Fact]
        public void DownloadIsDirtyUntilFinished()
        {
            CacheItemInfo item = Item("rec1.xml");

            // Start returns true and the item becomes the repository's single dirty item.
            Assert.True(Repository.StartAddOrUpdateCacheItemIfItHasNoOperation(item));
            Assert.Equal(item, Repository.GetDirtyCacheItem());

            // Finish stores hash 5, clears the dirty item and leaves the item with no pending
            // operation.
            Repository.FinishAddOrUpdateCacheItem(item, Hash(5));
            Assert.Null(Repository.GetDirtyCacheItem());
            Assert.Equal(Hash(5), Stored(item).CacheItemInfoWithHash.Hash);
            Assert.Null(Stored(item).Operation);
        }

        [Fact]
        public void SecondDirtyItemIsRefused()
        {
            Repository.StartAddOrUpdateCacheItemIfItHasNoOperation(Item("rec1.xml"));

            // rec1.xml is still dirty because Finish was never called, so starting rec2.xml
            // throws.
            Assert.Throws<InvalidOperationException>(() => Repository.StartAddOrUpdateCacheItemIfItHasNoOperation(Item("rec2.xml")));
        }

        [Fact]
        public void RedownloadMarksTheDictationNewlyArrived()
        {
            CacheItemInfo xml = Downloaded("rec1.xml");
            CacheItemInfo document = Downloaded("rec1.docx");
            Repository.SetUpdateOperation(document, new CacheItemInfoWithHash(document, Hash(2)), false);
            // Executing the pending update clears the document's newly arrived flag, which the
            // next assert confirms before the restart.
            Repository.ExecuteCacheItemOperation(null, new[] { document });
            Assert.False(Repository.GetCacheItemNewlyArrivedValue(document));

            Assert.True(Repository.StartAddOrUpdateCacheItemIfItHasNoOperation(xml));

            // Restarting the xml's download sets the flag on the document of the same dictation,
            // not only on the xml.
            Assert.True(Repository.GetCacheItemNewlyArrivedValue(document));
            // The dirty item carries no hash until Finish supplies one.
            Assert.Null(Repository.GetDirtyCacheItem().Hash);
        }

        [Fact]
        public void ItemWithLocalChangeIsLeftAlone()
        {
            CacheItemInfo item = AddedLocally("rec1.xml");

            // The pending new operation from AddedLocally makes Start return false, and no item
            // becomes dirty.
            Assert.False(Repository.StartAddOrUpdateCacheItemIfItHasNoOperation(item));
            Assert.Null(Repository.GetDirtyCacheItem());
        }

        [Fact]
        public void FinishWithoutStartIsRefused()
        {
            CacheItemInfo item = Downloaded("rec1.xml");

            // The item was already finished by Downloaded, so it is not dirty, and a second Finish
            // throws.
            Assert.Throws<InvalidOperationException>(() => Repository.FinishAddOrUpdateCacheItem(item, Hash(3)));
        }

        [Fact]
        public void DocumentDownloadedAgainUnderAnotherIdIsFinished()
        {
            // The second argument is the hash byte, so the stored document has hash 1 and its own
            // random id.
            Downloaded("rec1.docx", 1);
            CacheItemInfo again = Item("rec1.docx");

            Assert.True(Repository.StartAddOrUpdateCacheItemIfItHasNoOperation(again));
            Repository.FinishAddOrUpdateCacheItem(again, Hash(2));

            Assert.Null(Repository.GetDirtyCacheItem());
            // The same name under a new id is accepted and its hash is replaced, from 1 to 2.
            Assert.Equal(Hash(2), Stored(again).CacheItemInfoWithHash.Hash);
        }
    }
}
