/*
 * Checks the repository's read queries against items registered through the base class helpers.
 * The queries cover lookup by name, the files of a dictation, folder listing with an extension
 * filter, pending dictations and matching a file among a dictation's files. Each test builds its
 * own state with Downloaded, AddedLocally or direct repository calls. It then asserts only on what
 * the queries return, including the cases that give null or throw instead of returning an empty
 * result.
 */
using System;
using System.Linq;
using SpExec.WebDrive.LocalCache.Exceptions;
using SpExec.WebDrive.LocalCache.Model;
using Xunit;

namespace SpExec.WebDrive.LocalCache.Tests
{
    public class QueryTests : RepositoryTestBase
    {
        [Fact]
        public void ItemIsFoundWhateverTheCaseOfItsName()
        {
            CacheItemInfo item = Downloaded("Rec1.xml");

            // The item is registered as Rec1.xml and found as REC1.XML, so the name lookup ignores
            // case. A name never stored throws CacheItemNotFoundException instead of returning
            // null.
            Assert.Equal(item.DictationId, Stored(Item("REC1.XML")).CacheItemInfoWithHash.DictationId);
            Assert.Throws<CacheItemNotFoundException>(() => Stored(Item("rec2.xml")));
        }

        [Fact]
        public void DictationHoldsItsXmlAndDocument()
        {
            CacheItemInfo xml = Downloaded("rec1.xml");
            Downloaded("rec1.docx");
            Downloaded("rec1.dss");
            Downloaded("other.xml");

            // Item gives every file its own random dictation id. Even so, rec1.docx comes back for
            // the xml's id, while rec1.dss and other.xml do not.
            var names = Repository.GetCacheItemsOfDictation(xml.DictationId).Select(i => i.CacheItemInfoWithHash.FileName).OrderBy(n => n);

            Assert.Equal(new[] { "rec1.docx", "rec1.xml" }, names);
            // An unknown dictation id yields null, not an empty sequence.
            Assert.Null(Repository.GetCacheItemsOfDictation(Guid.NewGuid()));
        }

        [Theory]
        [InlineData(null, 3)]
        [InlineData(".sye", 1)]
        public void FolderContentIsFilteredByPostfix(string postfix, int count)
        {
            Downloaded("rec1.xml");
            Downloaded("rec1.sye");
            Downloaded("rec2.xml");

            Assert.Equal(count, Repository.GetCacheItemsForFolder(Subs, Folder, postfix).Count());
        }

        [Theory]
        [InlineData(false, false, true)]
        [InlineData(true, false, true)]
        [InlineData(true, true, false)]
        public void PendingDictationsLeaveOutBackgroundItemsOnlyWhileTheBackgroundRuns(bool exclude, bool running, bool listed)
        {
            // This differs from AddedLocally in its hash and in the last argument being true. The
            // three cases expect the dictation to be left out only when both exclude and running
            // are true.
            Repository.AddCacheItemWithNewOperation(Item("rec1.xml"), Hash(1), false, true);

            var pending = Repository.GetPendingDictationCacheItemsNotInUploadQueue(Subs, exclude, running);

            // When nothing is pending, the query returns null rather than an empty collection, so
            // listed is checked through the null test.
            Assert.Equal(listed, pending != null);
        }

        [Fact]
        public void QueuedDictationIsNotPending()
        {
            CacheItemInfo xml = AddedLocally("rec1.xml");
            AddedLocally("rec1.docx");
            // Two locally added files of one dictation give exactly one pending entry holding both
            // items.
            Assert.Equal(2, Repository.GetPendingDictationCacheItemsNotInUploadQueue(Subs, false, false).Single().Length);

            // Queuing goes by dictation id, so the whole dictation leaves the pending result,
            // which then becomes null.
            Repository.AddCacheItemOfDictationToUploadQueue(xml.DictationId, "a", DateTime.Now, (byte)UploadPriority.Normal);

            Assert.Null(Repository.GetPendingDictationCacheItemsNotInUploadQueue(Subs, false, false));
        }

        [Theory]
        [InlineData("x.xml", "rec1.xml")]
        [InlineData("x.wav", "rec1.dss")]
        [InlineData("x.pdf", "rec1.docx")]
        public void MatchingFileIsFoundByKind(string searched, string found)
        {
            // The hash is null because matching only looks at names. For example, x.wav finds
            // rec1.dss and x.pdf finds rec1.docx, so matching goes by kind of file rather than by
            // equal extension.
            var files = new[] { "rec1.xml", "rec1.dss", "rec1.docx" }.Select(n => new CacheItemInfoWithHash(Item(n), null)).ToArray();

            Assert.Equal(found, Repository.GetMatchingCacheItemByExtension(files, searched).FileName);
        }

        [Fact]
        public void OldItemOfAnUpdatedFileIsFoundThroughItsDictation()
        {
            Downloaded("rec1.xml");
            CacheItemInfo audio = Downloaded("rec1.dss", 1);
            // This registers a pending update carrying hash 2 while the stored item keeps hash 1.
            Repository.SetUpdateOperation(audio, new CacheItemInfoWithHash(audio, Hash(2)), false);

            // Both lookups must still return the stored hash 1, not the pending hash 2. This one
            // is called with null as its first argument.
            CacheItemInfoWithHash old = Repository.GetOldCacheItemForCurrentlyUpdatedCacheItem(null, audio);

            Assert.Equal(Hash(1), old.Hash);
            Assert.Equal(Hash(1), Repository.GetOldCacheItemBeforeUpdate(audio).Hash);
        }
    }
}
