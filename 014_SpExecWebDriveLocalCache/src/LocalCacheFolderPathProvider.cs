using System;
using System.IO;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;
using SpExec.WebDrive.LocalCache.Model;

namespace SpExec.WebDrive.LocalCache
{
    /// <summary>
    /// Defines official paths for files inside the local cache database.
    /// Database itself, as well as files and folders have predefined location on the disk, because it's the only way
    /// local cache could work on the local office during all the upgrades through time.
    /// </summary>
    public class LocalCacheFolderPathProvider
    {
        /// <summary>
        /// The same subpath is used by both the root and the per-subscription folder getters, so
        /// changing it moves every cached dictation.
        /// </summary>
        public const string WEBDRIVE_DICTATIONS_SUBPATH = @"SpeechDrive\Dictations";

        private string _ProductNameAcronym;

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="appType">Tells us which app (either Author or Transcriptionist) will use the WebDrive bee</param>
        /// <param name="isAuthor">Needed for situation when the app type is both transcriptionist and author</param>
        public LocalCacheFolderPathProvider(WorklistAppType appType, bool isAuthor)
        {
            Trace.LogEnter(nameof(LocalCacheFolderPathProvider), nameof(LocalCacheFolderPathProvider), "{0}", isAuthor);

            // The acronym is fixed here for the life of the provider and picks the per-role
            // subfolder under the product data folder.
            _ProductNameAcronym = InitalizeProductNameAcronym(appType, isAuthor);
        }

        private string InitalizeProductNameAcronym(WorklistAppType appType, bool isAuthor)
        {
            Trace.LogEnter(nameof(LocalCacheFolderPathProvider), nameof(InitalizeProductNameAcronym), "{0}", isAuthor);

            switch (appType)
            {
                // When the app plays both roles, the isAuthor flag picks the folder. For example,
                // Both with isAuthor true maps to "PD" and with false maps to "PT", keeping the
                // two roles' caches apart.
                case WorklistAppType.Both:
                    if (isAuthor)
                    {
                        return "PD";
                    }
                    return "PT";
                case WorklistAppType.Author:
                    return "D";
                case WorklistAppType.Transcriptionist:
                    return "T";
                default:
                    // Any enum value not listed fails at construction, so no path is ever built
                    // without a role folder.
                    throw new InvalidOperationException("Invalid (unknown) WorklistAppType enum value!");
            }
        }

        /// <summary>
        /// Gets application data folder
        /// </summary>
        /// <returns>Application data folder</returns>
        private string GetProductAppDataFolder()
        {
            Trace.LogEnter(nameof(LocalCacheFolderPathProvider), nameof(GetProductAppDataFolder));

            //we first need the top level data folder
            string topZentevik = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), 
                @"Zentevik Speech\SpeechExec");

            // For an author-only app this gives LocalApplicationData\Zentevik Speech\SpeechExec\D.
            return Path.Combine(topZentevik, _ProductNameAcronym);
        }

        /// <summary>
        /// This method gets the path for Speech Drive Local cache database file
        /// </summary>
        /// <returns>DB file path</returns>
        public virtual string GetLocalCacheDbFilePath()
        {
            Trace.LogEnter(nameof(LocalCacheFolderPathProvider), nameof(GetLocalCacheDbFilePath));

            // The database file name is fixed, so the cache is found in the same place across
            // upgrades.
            string path = Path.Combine(GetProductAppDataFolder(), @"SpeechDrive\Cache\WebDriveLocalCache86.sdf");
            return path;
        }

        /// <summary>
        /// This method gets the path for Speech Drive Local cache database file
        /// </summary>
        /// <returns>DB file path</returns>
        public virtual string GetLocalCacheDbFilePathVersion80()
        {
            Trace.LogEnter(nameof(LocalCacheFolderPathProvider), nameof(GetLocalCacheDbFilePath)); 

            // This is the path of the database file named with 80, kept next to the current file
            // in the same Cache folder.
            string path = Path.Combine(GetProductAppDataFolder(), @"SpeechDrive\Cache\WebDriveLocalCache80.sdf");
            return path;
        }

        /// <summary>
        /// This method gets the path to the local cache folder.
        /// </summary>
        /// <returns>Local cache root folder path</returns>
        public virtual string GetLocalCacheDictationsRootFolder()
        {
            Trace.LogEnter(nameof(LocalCacheFolderPathProvider), nameof(GetLocalCacheDictationsRootFolder));

            return Path.Combine(GetProductAppDataFolder(), WEBDRIVE_DICTATIONS_SUBPATH);
        }

        /// <summary>
        /// This method gets the path to a particular user's local cache folder where authors dictations are stored.
        /// </summary>
        /// <param name="subscriptionID">user's subscription id</param>
        /// <param name="seLiveFolderID">web (SE Live) folder's id</param>
        /// <returns></returns>
        public virtual string GetLocalCacheDictationsFolderForSubscriptionIDFolderId(int subscriptionID, Guid seLiveFolderID)
        {
            Trace.LogEnter(nameof(LocalCacheFolderPathProvider), nameof(GetLocalCacheDictationsFolderForSubscriptionIDFolderId), "{0}, {1}", subscriptionID, seLiveFolderID);

            //compose final uri (this path is going to be the local path for the dictation)
            string authorCacheRootPath = Path.Combine(GetProductAppDataFolder(), WEBDRIVE_DICTATIONS_SUBPATH);
            // For example, subscription 42 and folder G give ...\SpeechDrive\Dictations\42\G,
            // using the Guid's default "D" format.
            authorCacheRootPath = Path.Combine(Path.Combine(authorCacheRootPath, subscriptionID.ToString()), seLiveFolderID.ToString());

            return authorCacheRootPath;
        }

        /// <summary>
        /// This method gets the local path for cache item.
        /// </summary>
        /// <param name="cacheItem">Cache item for which local path is needed</param>
        /// <returns>Local path for the given cache item</returns>
        public virtual string GetLocalPathForCacheItem(CacheItemInfoWithoutId cacheItem)
        {
            Trace.LogEnter(nameof(LocalCacheFolderPathProvider), nameof(GetLocalPathForCacheItem));

            return GetLocalPathForCacheItem(cacheItem.SubscriptionId, cacheItem.WebDriveFolderId, cacheItem.Hierarchy, cacheItem.FileName);
        }

        /// <summary>
        /// This method gets the local path for cache item.
        /// </summary>
        /// <param name="subscriptionId">Cache item's subscription ID</param>
        /// <param name="seLiveFolderID">Web (SE Live) folder ID</param>
        /// <param name="hierarchy">Cache item's hierarchy</param>
        /// <param name="filename">Cache item's filename</param>
        /// <returns>Local path for the given cache item</returns>
        public virtual string GetLocalPathForCacheItem(int subscriptionId, Guid seLiveFolderID, string hierarchy, string filename)
        {
            Trace.LogEnter(nameof(LocalCacheFolderPathProvider), nameof(GetLocalPathForCacheItem), "subsId = {0}, webFolderId = {1}, hierarchy = {2}, filenam = {3}", subscriptionId, seLiveFolderID, hierarchy, filename);
            
            string localPath = GetLocalCacheDictationsFolderForSubscriptionIDFolderId(subscriptionId, seLiveFolderID);
            
            // A null, empty or whitespace hierarchy adds no folder level, so the file sits
            // directly in the web folder's directory.
            if (!string.IsNullOrWhiteSpace(hierarchy))
            {
                localPath = Path.Combine(localPath, hierarchy);
            }

            // A null filename makes Path.Combine throw ArgumentNullException.
            return Path.Combine(localPath, filename);
        }
    }
}
