// Shared by the cloud drive examples and tests (linked into each project): the local cache of the author
// with its database and dictations under a folder of the run's choosing instead of the user's local
// application data.
using System;
using System.IO;
using SpExec.WebDrive.LocalCache;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;

namespace SpExec.WebDrive.Examples
{
    /// <summary>The author's cache with its data folder in the given folder.</summary>
    internal sealed class RootedPathProvider : LocalCacheFolderPathProvider
    {
        private readonly string _root;

        public RootedPathProvider(string root) : base(WorklistAppType.Author, true)
        {
            _root = root;
        }

        public override string GetLocalCacheDbFilePath()
        {
            return Path.Combine(_root, "Cache", "WebDriveLocalCache86.sdf");
        }

        public override string GetLocalCacheDbFilePathVersion80()
        {
            return Path.Combine(_root, "Cache", "WebDriveLocalCache80.sdf");
        }

        public override string GetLocalCacheDictationsRootFolder()
        {
            return Path.Combine(_root, WEBDRIVE_DICTATIONS_SUBPATH);
        }

        public override string GetLocalCacheDictationsFolderForSubscriptionIDFolderId(int subscriptionID, Guid seLiveFolderID)
        {
            return Path.Combine(GetLocalCacheDictationsRootFolder(), subscriptionID.ToString(), seLiveFolderID.ToString());
        }
    }
}
