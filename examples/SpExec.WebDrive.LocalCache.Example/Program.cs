using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using SpExec.WebDrive.LocalCache;
using SpExec.WebDrive.LocalCache.Interfaces;
using SpExec.WebDrive.LocalCache.Model;
using SpExec.WebDrive.LocalCache.Repositories;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;
using Zentevik.GALNENIA.SpeechExec.Core;

namespace SpExec.WebDrive.LocalCache.Example
{
    /// <summary>
    /// The cloud drive client's side of the local cache: creates the cache in a folder, registers a
    /// dictation the way a download does, records local changes, queues it for upload and queries
    /// it. A second run on the same folder finds the dictation again.
    /// Usage: SpExec.WebDrive.LocalCache.Example.exe [folder]
    /// </summary>
    public static class Program
    {
        private const int SubscriptionId = 4711;
        private static readonly Guid FolderId = new Guid("6f1c2b0e-3a5d-4c1e-9b7a-2d4e6f8a0b1c");
        private const string Account = "author@example.com";

        public static int Main(string[] args)
        {
            string root = args.Length > 0 ? Path.GetFullPath(args[0]) : Path.Combine(Path.GetTempPath(), "LocalCacheExample");

            // The start that the client's host does: register the path provider of its role, then
            // create and initialize the one repository.
            ObjectFactory.RegisterInstance<LocalCacheFolderPathProvider>(new FolderRootedPathProvider(WorklistAppType.Author, true, root));
            ILocalCacheRepository repository = ObjectFactory.GetInstance<ILocalCacheRepository, LocalCacheRepository>(true);
            repository.UploadQueueItemAdded += item => Console.WriteLine("event: queued {0} (priority {1})", item.CacheItemInfo.CacheItemInfoWithHash.FileName, item.Priority);
            repository.Initialize();
            Console.WriteLine("cache database: {0}", ObjectFactory.GetInstance<LocalCacheFolderPathProvider>().GetLocalCacheDbFilePath());

            var xml = new CacheItemInfo(new Guid("0d9c6a52-8f43-4a8e-b1f0-5c3e7d2a9b64"), "rec0001.xml", "", FolderId, SubscriptionId);
            var audio = new CacheItemInfo(new Guid("7e2b4c16-d05a-4f39-a8c2-91b3e5f7d0a8"), "rec0001.dss", "", FolderId, SubscriptionId);

            if (repository.DoesCacheItemExist(xml))
            {
                Console.WriteLine("found again:");
            }
            else
            {
                // Download from the server: two-phase registration of each file.
                foreach (CacheItemInfo file in new[] { xml, audio })
                {
                    repository.StartAddOrUpdateCacheItemIfItHasNoOperation(file);
                    repository.FinishAddOrUpdateCacheItem(file, Hash(file.FileName + " v1"));
                }

                // Local changes: the audio is re-recorded, a document is attached.
                repository.SetUpdateOperation(audio, new CacheItemInfoWithHash("rec0001.dss", "", FolderId, SubscriptionId, Hash("rec0001.dss v2"), audio.DictationId), false);
                repository.AddCacheItemWithNewOperation(new CacheItemInfo(Guid.NewGuid(), "rec0001.docx", "", FolderId, SubscriptionId), Hash("letter"), false, false);
                repository.AddCacheItemOfDictationToUploadQueue(xml.DictationId, Account, DateTime.Now, (byte)UploadPriority.Normal);
                Console.WriteLine("created:");
            }

            foreach (CacheItemChangeInfo item in repository.GetCacheItemsOfDictation(xml.DictationId).Concat(repository.GetCacheItemsOfDictation(audio)))
            {
                Console.WriteLine("  {0,-14} operation={1,-7} hash={2}", item.CacheItemInfoWithHash.FileName, item.Operation.HasValue ? item.Operation.ToString() : "-", BitConverter.ToString(item.CacheItemInfoWithHash.Hash, 0, 4));
            }
            CacheItemInfoWithHash old = repository.GetOldCacheItemBeforeUpdate(audio.DictationId);
            Console.WriteLine("audio before the update: hash={0}", BitConverter.ToString(old.Hash, 0, 4));
            Console.WriteLine("upload queue of {0}: {1}", Account, String.Join(", ", repository.GetUploadQueueContent(SubscriptionId, Account, null).Select(q => q.CacheItemInfo.CacheItemInfoWithHash.FileName + " " + q.Priority)));
            Console.WriteLine("state of {0}: {1}", xml.FileName, repository.GetCacheItemStateInUploadQueue(xml));
            Console.WriteLine("dictation id of {0}: {1}", xml.FileName, repository.GetDictationIdOfCacheItem(xml));
            Console.WriteLine("newly arrived: {0}", repository.GetCacheItemNewlyArrivedValue(audio));

            ((IDisposable)repository).Dispose();
            return 0;
        }

        private static byte[] Hash(string content)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return sha.ComputeHash(Encoding.UTF8.GetBytes(content));
            }
        }

        /// <summary>
        /// The path provider of a role with its product data folder in the given folder instead of
        /// the user's local application data.
        /// </summary>
        private sealed class FolderRootedPathProvider : LocalCacheFolderPathProvider
        {
            private readonly string _Root;

            public FolderRootedPathProvider(WorklistAppType appType, bool isAuthor, string root) : base(appType, isAuthor)
            {
                _Root = root;
            }

            public override string GetLocalCacheDbFilePath()
            {
                return Path.Combine(_Root, "SpeechDrive", "Cache", Path.GetFileName(base.GetLocalCacheDbFilePath().Replace('\\', '/')));
            }

            public override string GetLocalCacheDbFilePathVersion80()
            {
                return Path.Combine(_Root, "SpeechDrive", "Cache", Path.GetFileName(base.GetLocalCacheDbFilePathVersion80().Replace('\\', '/')));
            }
        }
    }
}
