/*
 * Covers what Initialize does with the database file. On first start it creates an empty database.
 * Calls made before Initialize throw. An older database at Db80Path is migrated into the current
 * file, including when its backup name is blocked and when it is not a database at all. The older
 * file is the embedded empty database with BeginUploadStarted dropped and one row added, so
 * migration has to add that column and carry the row over.
 */
using System;
using System.Data.SQLite;
using System.IO;
using SpExec.WebDrive.LocalCache.Exceptions;
using SpExec.WebDrive.LocalCache.Repositories;
using Xunit;

namespace SpExec.WebDrive.LocalCache.Tests
{
    public class InitializeTests : RepositoryTestBase
    {
        public InitializeTests() : base(false)
        {
        }

        [Fact]
        public void FirstStartCreatesAnEmptyDatabase()
        {
            Repository.Initialize();

            Assert.True(File.Exists(DbPath));
            Assert.False(Repository.DoesCacheItemExist(Item("rec1.xml")));
        }

        [Fact]
        public void NothingWorksBeforeInitialize()
        {
            // GetDirtyCacheItem is the call checked here; before Initialize it must throw
            // LocalCacheRepositoryNotInitializedException.
            Assert.Throws<LocalCacheRepositoryNotInitializedException>(() => Repository.GetDirtyCacheItem());
        }

        [Fact]
        public void OlderDatabaseIsMigratedWithItsItems()
        {
            Guid id = Guid.NewGuid();
            WriteVersion80Database(id);

            Repository.Initialize();

            Assert.Equal(id, Repository.GetDictationIdOfCacheItem(Item("rec1.xml")));
            // Writing and reading back BeginUploadStarted on the migrated row proves the column
            // now exists. The old file must then be gone, with a copy named
            // WebDriveLocalCache_Pre_86.sdf left in Root.
            Repository.SetBeginUploadStartedOfCacheItem(Item("rec1.xml"), new DateTime(2020, 1, 2, 3, 4, 5));
            Assert.Equal(new DateTime(2020, 1, 2, 3, 4, 5), Stored(Item("rec1.xml")).BeginUploadStarted);
            Assert.False(File.Exists(Db80Path));
            Assert.True(File.Exists(Path.Combine(Root, "WebDriveLocalCache_Pre_86.sdf")));
        }

        [Fact]
        public void OlderDatabaseThatCannotBeRenamedKeepsItsMigratedItems()
        {
            Guid id = Guid.NewGuid();
            WriteVersion80Database(id);
            // A directory under the backup file's name makes the rename impossible; Initialize
            // must still finish and keep the migrated item.
            Directory.CreateDirectory(Path.Combine(Root, "WebDriveLocalCache_Pre_86.sdf"));

            Repository.Initialize();

            Assert.Equal(id, Repository.GetDictationIdOfCacheItem(Item("rec1.xml")));
        }

        [Fact]
        public void UnreadableOlderDatabaseGivesAnEmptyOne()
        {
            // Plain text is not readable as SQLite; Initialize must not fail and leaves an empty
            // cache instead.
            File.WriteAllText(Db80Path, "not a database");

            Repository.Initialize();

            Assert.False(Repository.DoesCacheItemExist(Item("rec1.xml")));
        }

        /// <summary>
        /// The older file: the current schema without BeginUploadStarted, holding one item.
        /// </summary>
        private void WriteVersion80Database(Guid id)
        {
            // Starting from the embedded empty database makes the older file match the current
            // schema except for the one dropped column.
            using (Stream empty = typeof(LocalCacheRepository).Assembly.GetManifestResourceStream("SpExec.WebDrive.LocalCache.Resources.LocalCache.sdf"))
            using (FileStream file = File.Create(Db80Path))
            {
                empty.CopyTo(file);
            }
            using (var connection = new SQLiteConnection("Data Source=" + Db80Path))
            using (SQLiteCommand command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = "ALTER TABLE CacheItem DROP COLUMN BeginUploadStarted";
                command.ExecuteNonQuery();
                // The row uses the base class's Subs and Folder with file name rec1.xml and empty
                // hierarchy, so Item("rec1.xml") in the tests addresses it.
                command.CommandText = "INSERT INTO CacheItem (DictationId, FileName, Hierarchy, Hash, Operation, SubscriptionId, IsDirty, IsNewlyArrived, WebDriveFolderId, IsBackgroundProcessed) "
                    + "VALUES (@id, 'rec1.xml', '', NULL, NULL, @subs, 0, 0, @folder, 0)";
                command.Parameters.AddWithValue("@id", id);
                command.Parameters.AddWithValue("@subs", Subs);
                command.Parameters.AddWithValue("@folder", Folder);
                command.ExecuteNonQuery();
            }
        }
    }
}
