/*
 * Gives every repository test a fresh temporary folder and database and cleans them up afterwards.
 * Registration must come before construction: the path provider is registered in the process-wide
 * ObjectFactory, then the repository is constructed and, by default, initialised. Dispose runs the
 * same steps in reverse. The static helpers build items in one fixed folder and subscription. The
 * instance helpers register those items either as downloads or as local additions, which the tests
 * use to set up each state.
 */
using System;
using System.IO;
using SpExec.WebDrive.LocalCache.Model;
using SpExec.WebDrive.LocalCache.Repositories;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;
using Zentevik.GALNENIA.SpeechExec.Core;

// The repository finds its path provider through the process-wide ObjectFactory.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SpExec.WebDrive.LocalCache.Tests
{
    /// <summary>
    /// A repository on a database in a fresh temporary folder, created the way the client's host
    /// does it: register the path provider, construct, Initialize.
    /// </summary>
    public abstract class RepositoryTestBase : IDisposable
    {
        /// <summary>
        /// Every item built by Item uses this subscription and folder, so folder, subscription and
        /// queue queries in the tests pass these same values.
        /// </summary>
        protected const int Subs = 17;
        protected static readonly Guid Folder = new Guid("11111111-2222-3333-4444-555555555555");

        protected readonly string Root;
        protected readonly LocalCacheRepository Repository;

        protected RepositoryTestBase() : this(true)
        {
        }

        /// <summary>
        /// Passing false leaves the call to Initialize to the derived test.
        /// </summary>
        protected RepositoryTestBase(bool initialize)
        {
            // A new folder name per instance keeps each test's database apart from any folder a
            // failed delete left behind.
            Root = Path.Combine(Path.GetTempPath(), "lc-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
            // This must come before the constructor call, because the repository looks the
            // provider up through ObjectFactory.
            ObjectFactory.RegisterInstance<LocalCacheFolderPathProvider>(new TempPathProvider(Root));
            Repository = new LocalCacheRepository();
            if (initialize)
            {
                Repository.Initialize();
            }
        }

        /// <summary>
        /// These two paths equal what TempPathProvider returns, so a test can reach the same
        /// database files.
        /// </summary>
        protected string DbPath
        {
            get { return Path.Combine(Root, "WebDriveLocalCache86.sdf"); }
        }

        protected string Db80Path
        {
            get { return Path.Combine(Root, "WebDriveLocalCache80.sdf"); }
        }

        public void Dispose()
        {
            // The repository is disposed before the folder is deleted. An IOException from the
            // delete is swallowed so a leftover file does not fail the test.
            Repository.Dispose();
            ObjectFactory.UnregisterInstance(typeof(LocalCacheFolderPathProvider));
            try
            {
                Directory.Delete(Root, true);
            }
            catch (IOException)
            {
            }
        }

        protected static CacheItemInfo Item(string name, Guid? id = null)
        {
            // The third argument is always empty, and each item gets a new random id unless one is
            // passed in.
            return new CacheItemInfo(id ?? Guid.NewGuid(), name, "", Folder, Subs);
        }

        protected static byte[] Hash(byte value)
        {
            // For example, Hash(5) gives {5, 5, 5, 5}. Distinct bytes let tests tell the stored,
            // pending and new hashes apart.
            return new byte[] { value, value, value, value };
        }

        /// <summary>
        /// Registers a file the way a download from the server does.
        /// </summary>
        protected CacheItemInfo Downloaded(string name, byte hash = 1, Guid? id = null)
        {
            CacheItemInfo item = Item(name, id);
            // The assert makes this helper fail at once if the name already has a pending
            // operation.
            Assert.True(Repository.StartAddOrUpdateCacheItemIfItHasNoOperation(item));
            Repository.FinishAddOrUpdateCacheItem(item, Hash(hash));
            return item;
        }

        protected CacheItemInfo AddedLocally(string name)
        {
            CacheItemInfo item = Item(name);
            // This uses hash 9 and leaves a new operation pending. That pending operation is what
            // makes a later StartAddOrUpdate refuse the item.
            Repository.AddCacheItemWithNewOperation(item, Hash(9), false, false);
            return item;
        }

        protected CacheItemChangeInfo Stored(CacheItemInfoWithoutId item)
        {
            return Repository.GetCacheItem(item);
        }

        /// <summary>
        /// This overrides both database paths so they point into the test folder; the base
        /// constructor arguments are fixed.
        /// </summary>
        private sealed class TempPathProvider : LocalCacheFolderPathProvider
        {
            private readonly string _Root;

            public TempPathProvider(string root) : base(WorklistAppType.Author, true)
            {
                _Root = root;
            }

            public override string GetLocalCacheDbFilePath()
            {
                return Path.Combine(_Root, "WebDriveLocalCache86.sdf");
            }

            public override string GetLocalCacheDbFilePathVersion80()
            {
                return Path.Combine(_Root, "WebDriveLocalCache80.sdf");
            }
        }
    }
}
