using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Data.Entity.Core.EntityClient;
using System.Data.SqlServerCe;
using System.Data;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using SpExec.WebDrive.LocalCache.Exceptions;
using SpExec.WebDrive.LocalCache.Model;
using SpExec.WebDrive.LocalCache.Interfaces;
using SpExec.WebDrive.LocalCache.Helpers;
using SpExec.WebDrive.LocalCache;

namespace SpExec.WebDrive.LocalCache.Repositories
{
    public class LocalCacheRepository : ILocalCacheRepository, IDisposable
    {
        private const String LocalCacheModelUri = "Model.LocalCache";
        private const String EmbeddedDbFileResourceName = "SpExec.WebDrive.LocalCache.Resources.LocalCache.sdf";

        private IOOperation _IOOperation = ObjectFactory.GetInstance<IOOperation>(true);
        private EFUpdateHelper _EFUpdateHelper = ObjectFactory.GetInstance<EFUpdateHelper>(true);

        private String _DbFilePath;
        private String _ConnectionString;

        private SqlCeConnection _SqlCeConnection;

        /// <summary>
        /// Event to notify the upload queue (subscription layer) that a new item has to be added to the queue. 
        /// </summary>
        public event Action<CacheItemInfoToUpload> UploadQueueItemAdded;

        /// <summary>
        /// Event to notify the upload queue (subscription layer) that some items have to
        /// be deleted from the queue because they were deleted from the local cache too. 
        /// </summary>
        public event Action<CacheItemInfo[]> UploadQueueItemsDeleted;

        private Boolean _Initialized;

        public LocalCacheRepository()
        {
            Trace.LogEnter("LocalCacheRepository", "LocalCacheRepository");

            this._DbFilePath = ObjectFactory.GetInstance<LocalCacheFolderPathProvider>(false).GetLocalCacheDbFilePath();

            // The EF metadata is loaded from the resources named by LocalCacheModelUri, and the
            // provider is SQLite (see LocalCacheDbConfiguration). The database file is only
            // created later by Initialize.
            this._ConnectionString = new EntityConnectionStringBuilder()
                {
                    Provider = LocalCacheDbConfiguration.ProviderInvariantName,
                    Metadata = String.Format(@"res://*/{0}.csdl|res://*/{0}.ssdl|res://*/{0}.msl", LocalCacheModelUri),
                    ProviderConnectionString = String.Format(@"Data Source={0};", this._DbFilePath)
                }.ToString();

            Trace.Log(String.Format("Local cache db file path : {0}", this._DbFilePath));
        }

        #region private methods

        /// <summary>
        /// Copys the embedded empty local cache db file to the specified location.
        /// </summary>
        private void CopyEmptyDatabaseToAppDataFolder(String dbFilePath)
        {
            Trace.LogEnter("LocalCacheRepository", "CopyEmptyDatabaseToAppDataFolder", "{0}", dbFilePath);

            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(EmbeddedDbFileResourceName))
            {
                String dir = Path.GetDirectoryName(dbFilePath);
                if (!this._IOOperation.DirectoryExists(dir))
                {
                    this._IOOperation.CreateDirectory(dir);
                }

                this._IOOperation.CreateFile(stream, dbFilePath);
            }
        }

        /// <summary>
        /// Gets the cache item entity with the specified dictation ID. If such an item does not exist, then it returns null.
        /// </summary>
        private CacheItem GetCacheItem(Entities ctx, Guid dictationId)
        {
            Trace.LogEnter("LocalCacheRepository", "GetCacheItem");

            var relevantCacheItems = from i in ctx.CacheItems
                                     where (i.DictationId == dictationId)
                                     select i;

            return relevantCacheItems.FirstOrDefault();
        }

        /// <summary>
        /// Finds all CacheItem items with the subscription ID, web drive folder ID, hierarchy and file name
        /// of the given <paramref name="cacheItemIdentifier"/> (hierarchy and file name are compared case-insensitively).
        /// </summary>
        private IQueryable<CacheItem> GetCacheItems(Entities ctx, CacheItemInfoWithoutId cacheItemIdentifier)
        {
            Trace.LogEnter("LocalCacheRepository", "GetCacheItems");

            var relevantCacheItems = from i in ctx.CacheItems
                                     where (i.SubscriptionId == cacheItemIdentifier.SubscriptionId &&
                                     i.WebDriveFolderId == cacheItemIdentifier.WebDriveFolderId &&
                                     String.Compare(i.Hierarchy, cacheItemIdentifier.Hierarchy, true) == 0 &&
                                     String.Compare(i.FileName, cacheItemIdentifier.FileName, true) == 0)
                                     select i;
            return relevantCacheItems;
        }

        /// <summary>
        /// Gets the first CacheItem item matching the given <paramref name="cacheItemIdentifier"/>. If such an item does not exist, then it returns null.
        /// </summary>
        private CacheItem GetCacheItem(Entities ctx, CacheItemInfoWithoutId cacheItemIdentifier)
        {
            Trace.LogEnter("LocalCacheRepository", "GetCacheItem");

            IQueryable<CacheItem> relevantCacheItems = GetCacheItems(ctx, cacheItemIdentifier);

            return relevantCacheItems.FirstOrDefault();
        }

        private CacheItemToUpload GetCacheItemToUpload(Entities ctx, Guid dictationId)
        {
            Trace.LogEnter("LocalCacheRepository", "GetCacheItemToUpload");

            var relevantCacheItemsToUpload = from i in ctx.CacheItemToUploads
                                             where (i.DictationId == dictationId)
                                             select i;

            return relevantCacheItemsToUpload.FirstOrDefault();
        }

        /// <summary>
        /// Gets the old cache item (before update) with the specified dictation ID. If such an item does not exist, then it returns null.
        /// </summary>
        private OldCacheItemBeforeUpdate GetOldCacheItemBeforeUpdate(Entities ctx, Guid dictationId)
        {
            Trace.LogEnter("LocalCacheRepository", "GetOldCacheItemBeforeUpdate");

            var relevantOldCacheItem = from i in ctx.OldCacheItemBeforeUpdates
                                       where (i.DictationId == dictationId)
                                       select i;

            return relevantOldCacheItem.FirstOrDefault();
        }

        private OldCacheItemBeforeUpdate GetOldCacheItemBeforeUpdate(Entities ctx, CacheItemInfoWithoutId cacheItemIdentifier)
        {
            Trace.LogEnter("LocalCacheRepository", "GetOldCacheItemBeforeUpdate");

            var relevantOldCacheItem = from i in ctx.OldCacheItemBeforeUpdates
                                       where (String.Compare(i.FileName, cacheItemIdentifier.FileName, true) == 0 &&
                                              String.Compare(i.Hierarchy, cacheItemIdentifier.Hierarchy, true) == 0 &&
                                              i.WebDriveFolderId == cacheItemIdentifier.WebDriveFolderId &&
                                              i.SubscriptionId == cacheItemIdentifier.SubscriptionId)
                                       select i;

            return relevantOldCacheItem.FirstOrDefault();
        }


        private void AddCacheItemWithNewOperationToContext(Entities ctx, CacheItemInfo cacheItemInfo, Byte[] newHash, Boolean setNewlyArrivedFlag, Boolean isBackgroundProcessed)
        {
            Trace.LogEnter("LocalCacheRepository", "AddCacheItemWithNewOperationToContext");

            CacheItem newCacheItem = cacheItemInfo.CreateCacheItemWithNewOperation(cacheItemInfo.DictationId, newHash, setNewlyArrivedFlag, isBackgroundProcessed);

            ctx.CacheItems.AddObject(newCacheItem);

            // Each call saves at once, so any delete staged earlier on the same context is
            // committed in the same save.
            this._EFUpdateHelper.SaveChangesOfContext(ctx, 5);
        }

        private void ExecuteNewOperation(Entities ctx, CacheItem item)
        {
            Trace.LogEnter("LocalCacheRepository", "ExecuteNewOperation");

            // Completing New or Update clears the operation and the upload bookkeeping, which
            // returns the item to its plain synced state.
            item.Operation = null;
            item.IsBackgroundProcessed = false;
            item.BeginUploadStarted = null;
        }


        private void ExecuteUpdateOperation(Entities ctx, CacheItem item, Nullable<Guid> dictationId)
        {
            Trace.LogEnter("LocalCacheRepository", "ExecuteUpdateOperation");

            OldCacheItemBeforeUpdate oldCacheItem = FindRelevantOldCacheItemBeforeUpdate(ctx, dictationId, new CacheItemInfo(item.DictationId, item.FileName, item.Hierarchy, item.WebDriveFolderId, item.SubscriptionId));

            ctx.OldCacheItemBeforeUpdates.DeleteObject(oldCacheItem);

            item.Operation = null;
            item.IsBackgroundProcessed = false;
            item.BeginUploadStarted = null;
        }

        private CacheItem FindRelevantCacheItem(Entities ctx, Nullable<Guid> dictationId, CacheItemInfo searchedCacheItem)
        {
            CacheItemInfo relevantCacheItemInfo = searchedCacheItem;

            if (dictationId.HasValue)
            {
                // This opens a second context, through the public method, to find the dictation's
                // files.
                CacheItemChangeInfo[] dictationCacheItemChanges = GetCacheItemsOfDictation(dictationId.Value);

                if (dictationCacheItemChanges == null)
                {
                    throw new CacheItemNotFoundException(relevantCacheItemInfo);
                }

                var dictationCacheItemInfos = dictationCacheItemChanges.Select(cacheItem => cacheItem.CacheItemInfoWithHash);

                relevantCacheItemInfo = GetMatchingCacheItemByExtension(dictationCacheItemInfos.ToArray(), searchedCacheItem.FileName);

                if (relevantCacheItemInfo == null)
                {
                    // relevantCacheItemInfo is null at this point, so the exception carries no
                    // item info.
                    throw new CacheItemNotFoundException(relevantCacheItemInfo);
                }
            }

            CacheItem relevantCacheItem = GetCacheItem(ctx, relevantCacheItemInfo);

            if (relevantCacheItem == null)
            {
                throw new CacheItemNotFoundException(relevantCacheItemInfo);
            }

            return relevantCacheItem;
        }



        private OldCacheItemBeforeUpdate FindRelevantOldCacheItemBeforeUpdate(Entities ctx, Nullable<Guid> dictationId, CacheItemInfoWithoutId cacheItemInfo)
        {
            CacheItemInfoWithHash relevantOldCachedItemInfo = GetOldCacheItemForCurrentlyUpdatedCacheItem(dictationId, cacheItemInfo);

            if (relevantOldCachedItemInfo == null)
            {
                throw new CacheItemNotFoundException(relevantOldCachedItemInfo);
            }

            OldCacheItemBeforeUpdate relevantOldCacheItem = GetOldCacheItemBeforeUpdate(ctx, relevantOldCachedItemInfo);

            if (relevantOldCacheItem == null)
            {
                throw new CacheItemNotFoundException(relevantOldCachedItemInfo);
            }

            return relevantOldCacheItem;
        }

        private void ExecuteDeleteOperation(Entities ctx, CacheItem item)
        {
            Trace.LogEnter("LocalCacheRepository", "ExecuteDeleteOperation");

            ctx.CacheItems.DeleteObject(item);
        }

        #endregion


        #region internal methods

        /// <summary>
        /// Queries the DB for all matching cacheitems of a dictation based on the parameters. 
        /// <paramref name="soundFileName"/> The dictation sound file name without extension
        /// </summary>
        public List<CacheItem> GetCacheItemListOfDictation(Entities ctx, String soundFileName, String hierarchy, Guid webDriveFolderId, Int32 subscriptionId)
        {
            Trace.LogEnter("LocalCacheRepository", "GetCacheItemListOfDictation", "{0}, {1}, {2}, {3}", soundFileName, hierarchy, webDriveFolderId, subscriptionId);

            // The StartsWith prefix query over-selects on purpose, and IsMatchingDictationFile
            // narrows the result in memory. Hierarchy is compared exactly here, while
            // GetCacheItems compares it case-insensitively.
            var relevantDictationItems = from c in ctx.CacheItems
                                         where (c.FileName.StartsWith(soundFileName) &&
                                                c.Hierarchy == hierarchy &&
                                                c.WebDriveFolderId == webDriveFolderId &&
                                                c.SubscriptionId == subscriptionId
                                                )
                                         select c;

            List<CacheItem> relevantDictationItemsList = new List<CacheItem>();

            //list only those files which belongs to the specified dictation
            relevantDictationItems.ToList().ForEach(ci =>
            {
                if (IsMatchingDictationFile(ci.FileName, soundFileName))
                {
                    relevantDictationItemsList.Add(ci);
                }
            });

            // Returns null, never an empty list, when nothing matches. Callers that call ForEach
            // on the result without a check will throw in that case.
            return relevantDictationItemsList.Count == 0 ? null : relevantDictationItemsList;
        }

        /// <summary>
        /// Determines whether the <paramref name="searchedFileName"/>  matches the <paramref name="audioFileName"/>
        /// </summary>
        /// <param name="searchedFileName">Parameter to check.</param>
        /// <param name="audioFileName">The audio file name, exact match if no proceeding extensions are available</param>
        /// <returns>true if it mathces</returns>
        public virtual Boolean IsMatchingDictationFile(String searchedFileName, String audioFileName)
        {
            // This assumes searchedFileName starts with audioFileName. Callers filter with
            // StartsWith first, and a shorter name makes Substring throw. Example: "rec1.doc.xml"
            // against "rec1" leaves ".doc.xml", which has two dots and is rejected. "rec1.xml"
            // leaves ".xml", which is accepted unless it counts as a media extension.
            String extension = searchedFileName.Substring(audioFileName.Length);
            // A suffix with more than one dot belongs to a file of another dictation whose name
            // shares this prefix, or to a compound name, so it is not treated as part of this
            // dictation.
            if (extension.Count(c => c == '.') > 1)
            {
                return false;
            }
            // A media extension is rejected here, so the caller gets the dictation's non-media
            // files. This relies on how ExtensionConstants.fileHasMediaExtension classifies the
            // suffix.
            if (ExtensionConstants.fileHasMediaExtension(extension))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Gets a CacheItemChangeInfo array of cache items of a dictation.
        /// The input parameters will be used to search for all items of the dictation.
        /// </summary>
        private CacheItemChangeInfo[] GetCacheItemChangeInfoArrayOfDictation(Entities ctx, String soundFileName, String hierarchy, Guid webDriveFolderId, Int32 subscriptionId)
        {
            Trace.LogEnter("LocalCacheRepository", "GetCacheItemChangeInfoArrayOfDictation", "{0}, {1}, {2}, {3}", soundFileName, hierarchy, webDriveFolderId, subscriptionId);

            List<CacheItem> relevantDictationItemsList = GetCacheItemListOfDictation(ctx, soundFileName, hierarchy, webDriveFolderId, subscriptionId);

            if (relevantDictationItemsList != null)
            {
                return
                    relevantDictationItemsList.ConvertAll(c => c.GetItemChangeInfoFromCacheItem()).ToArray();
            }

            return null;
        }

        /// <summary>
        /// Gets a CacheItemInfoWithHash array of OldCacheItemBeforeUpdates of a dictation.
        /// The input parameters will be used to search for all items of the dictation.
        /// </summary>
        private CacheItemInfoWithHash[] GetOldCacheItemBeforeUpdateArrayOfDictation(Entities ctx, String soundFileName, String hierarchy, Guid webDriveFolderId, Int32 subscriptionId)
        {
            Trace.LogEnter("LocalCacheRepository", "GetOldCacheItemBeforeUpdateArrayOfDictation", "{0}, {1}, {2}, {3}", soundFileName, hierarchy, webDriveFolderId, subscriptionId);

            var relevantDictationItems = from c in ctx.OldCacheItemBeforeUpdates
                                         where (c.FileName.StartsWith(soundFileName) &&
                                                c.Hierarchy == hierarchy &&
                                                c.WebDriveFolderId == webDriveFolderId &&
                                                c.SubscriptionId == subscriptionId
                                                )
                                         select c;

            List<OldCacheItemBeforeUpdate> relevantDictationItemsList = new List<OldCacheItemBeforeUpdate>();

            // list only those files which belongs to the specified dictation
            relevantDictationItems.ToList().ForEach(oci =>
            {
                if (IsMatchingDictationFile(oci.FileName, soundFileName))
                {
                    relevantDictationItemsList.Add(oci);
                }
            });

            if (relevantDictationItemsList.Count != 0)
            {
                return relevantDictationItemsList.ConvertAll(c => c.GetCacheItemInfoFromCacheItem()).ToArray();
            }

            return null;
        }

        #endregion

        #region public methods

        private void CreateEmptyDbFileIfNeeded()
        {
            Trace.LogEnter("LocalCacheRepository", "CreateEmptyDbFileIfNeeded");

            // Migration is attempted only when the current file is missing. Any failure in copy or
            // migrate falls back to the empty embedded database, so a half-copied file may
            // then be overwritten by CreateFile.
            if (!this._IOOperation.FileExists(this._DbFilePath))
            {
                bool copyEmbeddedFile = false;

                string dbFilePath80Version = ObjectFactory.GetInstance<LocalCacheFolderPathProvider>(false).GetLocalCacheDbFilePathVersion80();

                if (this._IOOperation.FileExists(dbFilePath80Version))
                {
                    try
                    {
                        this._IOOperation.CopyFile(dbFilePath80Version, this._DbFilePath);
                        this.MigrateDataFromOldDB();
                        // The old file is renamed after migration so that it is not migrated again
                        // on the next run.
                        try
                        {
                            this._IOOperation.MoveFile(dbFilePath80Version, Path.Combine(Path.GetDirectoryName(dbFilePath80Version), "WebDriveLocalCache_Pre_86.sdf"));
                        }
                        catch (Exception e)
                        {
                            Trace.Log(String.Format("Could not rename old local cache db file: {0}", e.Message));
                        }
                    }
                    catch
                    {
                        copyEmbeddedFile = true;
                    }
                }
                else
                {
                    copyEmbeddedFile = true;
                }

                if (copyEmbeddedFile)
                {
                    try
                    {
                        // The copy is retried through RetryableOperation, and a final failure
                        // becomes LocalCacheRepositoryInitializationException.
                        RetryableOperation.DoOperation(this.CopyEmptyDatabaseToAppDataFolder, this._DbFilePath);
                    }
                    catch (Exception e)
                    {
                        throw new LocalCacheRepositoryInitializationException("Could not initialize local cache repository! Tried to copy embedded db file to: " + this._DbFilePath, e);
                    }
                }
            }
        }

        public virtual void MigrateDataFromOldDB()
        {
            using (SqlCeConnection cn = new SqlCeConnection(String.Format(@"Data Source={0}", this._DbFilePath)))
            {
                cn.Open();
                SqlCeCommand cmd = cn.CreateCommand();
                // Adds the column that newer code reads. Running this on a file that already has
                // it throws, and the caller then falls back to the empty database.
                cmd.CommandText = "ALTER TABLE CacheItem ADD COLUMN BeginUploadStarted DATETIME NULL DEFAULT NULL";
                cmd.ExecuteNonQuery();
                cn.Close();
            }
        }

        /// <summary>
        /// Opens the sdf db connection.
        /// </summary>
        private void OpenDbConnections()
        {
            Trace.LogEnter("LocalCacheRepository", "OpenDbConnections");

            this._SqlCeConnection = new SqlCeConnection(String.Format(@"Data Source={0}", this._DbFilePath));
            this._SqlCeConnection.Open();
        }

        private void RaiseUploadQueueItemDeletedEvent(CacheItemInfo cacheItemInfo)
        {
            this.RaiseUploadQueueItemsDeletedEvent(new CacheItemInfo[] { cacheItemInfo });
        }

        private void RaiseUploadQueueItemsDeletedEvent(CacheItemInfo[] cacheItemInfos)
        {
            // A null or empty array raises nothing, which keeps subscribers from getting empty
            // notifications.
            if (cacheItemInfos == null || cacheItemInfos.Length == 0)
            {
                return;
            }

            var eventHandler = this.UploadQueueItemsDeleted;
            if (eventHandler != null)
            {
                try
                {
                    eventHandler(cacheItemInfos);
                }
                catch { }
            }
        }

        #endregion

        #region ILocalCacheRepository Members


        /// <summary>
        /// Initializes the local cache repository instance. It opens an SQL (sdf) connection to the local repository db file. If the db file does not exist, creates an empty one from the embedded one.
        /// </summary>
        public virtual void Initialize()
        {
            Trace.LogEnter("LocalCacheRepository", "Initialize");

            this.CreateEmptyDbFileIfNeeded();
            // The shared SqlCe connection serves only the raw SQL queries. The EF contexts open
            // their own connections from _ConnectionString.
            this.OpenDbConnections();

            // The flag is set last, so every public method throws until both steps succeed.
            this._Initialized = true;
        }



        /// <summary>
        /// Starts to add a new cache item or updates an existing cache item (used by the server sync process). The hash is set to null and the operation field is set to null available. If an item with the same filename and webDriveFolderId exists, its operation field cannot be null!
        /// </summary>
        /// <param name="cacheItemInfo">Cache item to add or update.</param>
        /// <returns>True: the specified cache item can be modified by the sync process. False: the item is currently being modified by an local user request (another process).</returns>
        public Boolean StartAddOrUpdateCacheItemIfItHasNoOperation(CacheItemInfo cacheItemInfo)
        {
            Trace.LogEnter("LocalCacheRepository", "StartAddOrUpdateCacheItem");

            if (!this._Initialized)
            {
                throw new LocalCacheRepositoryNotInitializedException();
            }

            using (Entities ctx = new Entities(this._ConnectionString))
            {

                // At most one dirty item may exist at a time. A dirty item left over from an
                // unfinished Start/Finish pair blocks every later start until it is resolved.
                CacheItem existingDirtyItem = ctx.CacheItems.Where(c => c.IsDirty == true).FirstOrDefault();
                if (existingDirtyItem != null)
                {
                    throw new InvalidOperationException("Dirty cache item already exists in database!");
                }

                CacheItem cacheItem = this.GetCacheItem(ctx, cacheItemInfo.DictationId);

                // For .xml files only the dictation-ID lookup is used. For any other file the
                // identifier lookup is also tried.
                if (cacheItem == null && !cacheItemInfo.FileName.EndsWith(".xml"))
                {
                    // we do not delete .meta (xml) part of the dictation at this point
                    cacheItem = this.GetCacheItem(ctx, cacheItemInfo);
                }

                // The new dirty item waits until FinishAddOrUpdateCacheItem sets its hash and
                // clears IsDirty.
                if (cacheItem == null)
                {
                    // there's no item to update, add it as new, with a dirty flag set
                    CacheItem newDirtyCacheItem = cacheItemInfo.CreateDirtyCacheItem();
                    ctx.CacheItems.AddObject(newDirtyCacheItem);
                }
                else
                {
                    // we are going to modify an existing item
                    if (cacheItem.Operation != null)
                    {
                        // Returns false when a local operation is pending, so the sync process
                        // leaves the item untouched and nothing is saved.
                        return false;
                    }
                    else
                    {
                        cacheItem.Hash = null;
                        cacheItem.Operation = null;
                        cacheItem.IsDirty = true;

                        // set newly arrived flag(s)
                        var relevantDictationItemsList = this.GetCacheItemListOfDictation(ctx, cacheItem.GetSoundFileName(), cacheItem.Hierarchy, cacheItem.WebDriveFolderId, cacheItem.SubscriptionId);
                        // A null list from GetCacheItemListOfDictation would throw here. The item
                        // itself normally matches its own sound file name, so the list is not
                        // expected to be empty.
                        relevantDictationItemsList.ForEach(c => c.IsNewlyArrived = true);
                    }
                }

                this._EFUpdateHelper.SaveChangesOfContext(ctx, 5);

                return true;
            }
        }

        /// <summary>
        /// Finishes to add a new cache item or updates an existing cache item (used by the server sync process). The new hash is set and the operation field is set to null.
        /// </summary>
        /// <param name="cacheItemInfo">Cache item to add or update.</param>
        /// <param name="hash"></param>
        public void FinishAddOrUpdateCacheItem(CacheItemInfo cacheItemInfo, Byte[] hash)
        {
            Trace.LogEnter("LocalCacheRepository", "FinishAddOrUpdateCacheItem");

            if (!this._Initialized)
            {
                throw new LocalCacheRepositoryNotInitializedException();
            }

            if (hash == null)
            {
                throw new ArgumentException("Hash cannot be null!");
            }

            using (Entities ctx = new Entities(this._ConnectionString))
            {

                CacheItem cacheItem = this.GetCacheItem(ctx, cacheItemInfo.DictationId);

                // This fallback condition matches the one in Start, which tests for not-.xml.
                // Here every non-.xml file falls back to the identifier lookup.
                if (cacheItem == null && !cacheItemInfo.FileName.EndsWith(".xml"))
                {
                    // we do not delete .meta (xml) part of the dictation at this point
                    cacheItem = this.GetCacheItem(ctx, cacheItemInfo);
                }

                if (cacheItem == null)
                {
                    throw new CacheItemNotFoundException(cacheItemInfo);
                }

                // Only an item in the exact state left by Start, meaning dirty with no hash and no
                // operation, can be finished.
                if (cacheItem.Operation != null || !cacheItem.IsDirty || cacheItem.Hash != null)
                {
                    throw new InvalidOperationException(
                        "This cache item is not waiting for finishing the registration! (operation and hash should be null, isDirty should be true)"
                    );
                }

                cacheItem.Hash = hash;
                cacheItem.IsDirty = false;

                this._EFUpdateHelper.SaveChangesOfContext(ctx, 5);
            }
        }

        /// <summary>
        /// Deletes a cache item from the local cache.
        /// This call surely should previously be synchronized with the server one.
        /// </summary>
        public void DeleteCacheItem(Nullable<Guid> dictationId, CacheItemInfoWithoutId cacheItemId)
        {
            Trace.LogEnter("LocalCacheRepository", "DeleteCacheItem");

            if (!this._Initialized)
            {
                throw new LocalCacheRepositoryNotInitializedException();
            }

            using (Entities ctx = new Entities(this._ConnectionString))
            {
                CacheItem cacheItem = this.GetCacheItem(ctx, cacheItemId);
                if (cacheItem == null)
                {
                    throw new CacheItemNotFoundException(cacheItemId);
                }

                // Operation is a nullable byte, so the null test adds nothing here: a null never
                // equals the Update value. An Update item has a row in OldCacheItemBeforeUpdates
                // that is removed together with the item, so no old row is left without its item.
                if (cacheItem.Operation == (Byte)LocalCacheOperation.Update && cacheItem.Operation != null)
                {
                    // item being updated, dictation ID must be known to find the relevant OldCacheItemBeforeUpdate
                    if (dictationId == null || dictationId == Guid.Empty)
                    {
                        throw new InvalidOperationException("The Dictation ID cannot be null or empty GUID.");
                    }

                    OldCacheItemBeforeUpdate oldCacheItem = this.FindRelevantOldCacheItemBeforeUpdate(ctx, dictationId, cacheItemId);

                    ctx.OldCacheItemBeforeUpdates.DeleteObject(oldCacheItem);
                }

                ctx.CacheItems.DeleteObject(cacheItem);

                this._EFUpdateHelper.SaveChangesOfContext(ctx, 5);

                // The event is raised only after SaveChangesOfContext returns, so subscribers
                // never hear of a delete that failed to persist. The entity is still readable
                // after the delete, which is why its info can be built at this point.
                this.RaiseUploadQueueItemDeletedEvent(cacheItem.GetItemChangeInfoFromCacheItem().CacheItemInfoWithHash);
            }
        }


        /// <summary>
        /// Adds a CacheItem with a set NEW operation to the DB.
        /// </summary>
        /// <param name="cacheItemInfo"></param>
        public void AddCacheItemWithNewOperation(CacheItemInfo cacheItemInfo, Byte[] hash, Boolean setNewlyArrivedFlag, Boolean isBackgroundProcessed)
        {
            Trace.LogEnter("LocalCacheRepository", "AddCacheItemWithNewOperation");

            if (!this._Initialized)
            {
                throw new LocalCacheRepositoryNotInitializedException();
            }

            if (hash == null)
            {
                throw new ArgumentException("Hash cannot be null!");
            }

            using (Entities ctx = new Entities(this._ConnectionString))
            {
                // in case we have previously got a DELETE operation notification,
                // so the file cannot be found on the server anymore, 
                // it got a new chance in the mean time : we delete its old entry and add it as a new one
                CacheItem cacheItem = this.GetCacheItem(ctx, cacheItemInfo);

                if (cacheItem != null)
                {
                    ctx.CacheItems.DeleteObject(cacheItem);
                }

                this.AddCacheItemWithNewOperationToContext(ctx, cacheItemInfo, hash, setNewlyArrivedFlag, isBackgroundProcessed);
            }
        }

        /// <summary>
        /// Changes the items hash and operation (not the location) according to the values given in the ChangedItemNotification.
        /// </summary>
        public void SetUpdateOperation(CacheItemInfo sourceCacheItemInfo, CacheItemInfoWithHash targetCacheItemInfo, Boolean isBackgroundProcessed)
        {
            Trace.LogEnter("LocalCacheRepository", "SetUpdateOperation");

            if (!this._Initialized)
            {
                throw new LocalCacheRepositoryNotInitializedException();
            }

            if (targetCacheItemInfo.Hash == null)
            {
                throw new ArgumentException("Hash cannot be null!");
            }

            using (Entities ctx = new Entities(this._ConnectionString))
            {
                CacheItem cacheItem = this.GetCacheItem(ctx, sourceCacheItemInfo);

                // in case we do not have the item in our table (e.g. "ok" Doc item uploaded by a speechmike before we get it in the sync list)
                if (cacheItem == null)
                {
                    //register it as a new one
                    this.AddCacheItemWithNewOperationToContext(ctx, targetCacheItemInfo, targetCacheItemInfo.Hash, false, isBackgroundProcessed);
                }
                else // existing dictation, not new:
                {
                    if (cacheItem.IsDirty)
                    {
                        // change notification coming from the server is about an item which is being modified by a local user request inside the critical section
                        throw new InvalidOperationException("Dirty flag of the specifed cache item is set!");
                    }

                    // clear IsNewly flag for newly arrived dictations (so that the background process is allowed to deal with it)
                    if (cacheItem.IsNewlyArrived)
                    {
                        // clear newly arrived flag(s)
                        var relevantDictationItemsList = this.GetCacheItemListOfDictation(ctx, cacheItem.GetSoundFileName(), cacheItem.Hierarchy, cacheItem.WebDriveFolderId, cacheItem.SubscriptionId);
                        relevantDictationItemsList.ForEach(c => c.IsNewlyArrived = false);
                    }

                    switch ((LocalCacheOperation?)cacheItem.Operation)
                    {
                        // Saving the pre-update location and hash lets UndoCacheItemOperations
                        // restore the item if the upload fails. ExecuteUpdateOperation later
                        // removes that row.
                        case null: // None
                            // update old cached item, so that we should be able to roll back the modifications made by the server sync if the upload fails
                            OldCacheItemBeforeUpdate oldCacheItemBeforeUpdateNew = sourceCacheItemInfo.CreateOldCacheItemBeforeUpdate(sourceCacheItemInfo.DictationId, cacheItem.Hash);
                            ctx.OldCacheItemBeforeUpdates.AddObject(oldCacheItemBeforeUpdateNew);

#region delete orphan item if applicable 
                            // delete existing orphan item with same target name (if it exists)
                            // and update our cache item
                            CacheItem conflictingCacheItem = this.GetCacheItem(ctx, targetCacheItemInfo);
                            // Another row may already hold the target name. It is deleted first so
                            // that the rename does not leave two items with the same identifier.
                            if (conflictingCacheItem != null && conflictingCacheItem != cacheItem)
                            {
                                ctx.CacheItems.DeleteObject(conflictingCacheItem);
                            }
                            cacheItem.FileName = targetCacheItemInfo.FileName;
                            cacheItem.Hierarchy = targetCacheItemInfo.Hierarchy;
                            cacheItem.WebDriveFolderId = targetCacheItemInfo.WebDriveFolderId;
                            cacheItem.SubscriptionId = targetCacheItemInfo.SubscriptionId;
#endregion

                            cacheItem.Hash = targetCacheItemInfo.Hash;
                            cacheItem.IsBackgroundProcessed = isBackgroundProcessed;
                            cacheItem.Operation = (Byte)LocalCacheOperation.Update;
                            cacheItem.IsDirty = false;

                            this._EFUpdateHelper.SaveChangesOfContext(ctx, 5);

                            break;
                        // A New item has no server copy, so it stays New with the new values and
                        // gets no old-item row.
                        case LocalCacheOperation.New:
                            //if cacheitem.operation is NEW, then we know the dictation doesnt exist on the server
                            // existing pending item was a new item, we just have to update it with the incoming values
                            CacheItem conflictingCacheItemUpdate = this.GetCacheItem(ctx, targetCacheItemInfo);
                            // delete existing orphan item with same target name (if it exists) and update our cache item
                            if (conflictingCacheItemUpdate != null && conflictingCacheItemUpdate != cacheItem)
                            {
                                ctx.CacheItems.DeleteObject(conflictingCacheItemUpdate);
                            }
                            cacheItem.FileName = targetCacheItemInfo.FileName;
                            cacheItem.Hierarchy = targetCacheItemInfo.Hierarchy;
                            cacheItem.WebDriveFolderId = targetCacheItemInfo.WebDriveFolderId;
                            cacheItem.SubscriptionId = targetCacheItemInfo.SubscriptionId;
                            cacheItem.Hash = targetCacheItemInfo.Hash;
                            cacheItem.IsBackgroundProcessed = isBackgroundProcessed;
                            cacheItem.Operation = (Byte)LocalCacheOperation.New;
                            cacheItem.IsDirty = false;

                            this._EFUpdateHelper.SaveChangesOfContext(ctx, 5);
    
                            break;
                        // A pending Update or Delete cannot be overlaid with another update.
                        default:
                            throw new InvalidOperationException("Cache item to update has got a pending operation already!");
                    }
                }
            }
        }

        /// <summary>
        /// Marks a cache item in the local cache with DELETE operation. The item is not deleted from the cache until the SyncHandler finishes the upload procedure.
        /// User should not be visible this cache item.
        /// </summary>
        /// <param name="cacheItemId">Item to set to delete operation.</param>
        public void SetDeleteOperation(CacheItemInfo cacheItemId)
        {
            Trace.LogEnter("LocalCacheRepository", "SetDeleteOperation");

            if (!this._Initialized)
            {
                throw new LocalCacheRepositoryNotInitializedException();
            }

            using (Entities ctx = new Entities(this._ConnectionString))
            {
                CacheItem cacheItem = GetCacheItem(ctx, cacheItemId);
                if (cacheItem == null)
                {
                    throw new CacheItemNotFoundException(cacheItemId);
                }

                if (cacheItem.IsDirty)
                {
                    // change notification coming from the server is about an item which is being modified by a local user request inside the critical section
                    throw new InvalidOperationException("Dirty flag of the specifed cache item is set!");
                }

                switch ((LocalCacheOperation?)cacheItem.Operation)
                {
                    // A New item was never uploaded, so it is removed outright instead of being
                    // marked for delete.
                    case LocalCacheOperation.New:
                        //if cacheitem.operation is NEW, then we know the dictation doesnt exist on the server
                        // if it was a new item, because it has not been uploaded successfully, just delete it from local cache
                        ctx.CacheItems.DeleteObject(cacheItem);

                        this._EFUpdateHelper.SaveChangesOfContext(ctx, 5);
                        
                        // The item is gone from the cache, so the upload queue is told to drop it
                        // too.
                        this.RaiseUploadQueueItemDeletedEvent(cacheItem.GetItemChangeInfoFromCacheItem().CacheItemInfoWithHash);
                        break;
                    case null: // None
                        cacheItem.Operation = (Byte)LocalCacheOperation.Delete;

                        this._EFUpdateHelper.SaveChangesOfContext(ctx, 5);
                        break;
                    default:
                        throw new InvalidOperationException("Cache item to update has got a pending operation already!");
                }
            }
        }

        public void ExecuteCacheItemOperation(Nullable<Guid> dictationId, CacheItemInfo[] cacheItemIdArray)
        {
            Trace.LogEnter("LocalCacheRepository", "ExecuteCacheItemOperation");

            if (!this._Initialized)
            {
                throw new LocalCacheRepositoryNotInitializedException();
            }

            using (Entities ctx = new Entities(this._ConnectionString))
            {
                List<CacheItemInfo> uploadQueueItemsDeleted = new List<CacheItemInfo>();

                foreach (CacheItemInfo cacheItemInfo in cacheItemIdArray)
                {
                    CacheItem cacheItem = GetCacheItem(ctx, cacheItemInfo);
                    if (cacheItem == null)
                    {
                        throw new CacheItemNotFoundException(cacheItemInfo);
                    }
                    // Items with no pending operation are skipped, and any missing item aborts the
                    // whole batch before anything is saved.
                    if (cacheItem.Operation == null)
                    {
                        //item has no pending requests
                        continue;
                    }

                    if (cacheItem.IsDirty)
                    {
                        // change notification coming from the server is about an item which is being modified by a local user request inside the critical section
                        throw new InvalidOperationException("Dirty flag of the specifed cache item is set!");
                    }

                    switch ((LocalCacheOperation?)cacheItem.Operation)
                    {
                        case LocalCacheOperation.New:
                            this.ExecuteNewOperation(ctx, cacheItem);
                            break;
                        case LocalCacheOperation.Update:
                            // The matching old-item row must exist, or CacheItemNotFoundException
                            // is thrown.
                            this.ExecuteUpdateOperation(ctx, cacheItem, dictationId);
                            break;
                        case LocalCacheOperation.Delete:
                            this.ExecuteDeleteOperation(ctx, cacheItem);

                            uploadQueueItemsDeleted.Add(cacheItem.GetItemChangeInfoFromCacheItem().CacheItemInfoWithHash);

                            break;
                        default:
                            throw new InvalidOperationException("Unknown cache item operation!");
                    }

                }

                // All changes of the batch are saved together once, and the delete event follows
                // only after a successful save.
                this._EFUpdateHelper.SaveChangesOfContext(ctx, 5);

                RaiseUploadQueueItemsDeletedEvent(uploadQueueItemsDeleted.ToArray());
            }
        }

        /// <summary>
        /// Returns all files for a folder optionally filtered on filename postfix (e.g. sye)
        /// </summary>
        /// <param name="subsId">SubscId</param>
        /// <param name="folderId">folderGuid</param>
        /// <param name="postfix">optional, e.g. "Sye"</param>
        /// <returns></returns>
        public IEnumerable<CacheItem> GetCacheItemsForFolder(Int32 subsId ,Guid folderId, String postfix = null)
        {
            Trace.LogEnter("LocalCacheRepository", "GetCacheItemsForFolder");

            if (!this._Initialized)
            {
                throw new LocalCacheRepositoryNotInitializedException();
            }

            using (Entities ctx = new Entities(this._ConnectionString))
            {
                // The query runs while the context is open, and the postfix filter then runs in
                // memory over the loaded array. EndsWith is case-sensitive here.
                var data = ctx.CacheItems.Where(x => x.SubscriptionId == subsId && x.WebDriveFolderId == folderId).ToArray();
                if (!String.IsNullOrEmpty(postfix))
                {
                    return data.Where(y => y.FileName.EndsWith(postfix));
                }
                return data;
                
            }
        }

        public CacheItemChangeInfo GetCacheItem(CacheItemInfoWithoutId cacheItemId)
        {
            Trace.LogEnter("LocalCacheRepository", "GetCacheItem");

            if (!this._Initialized)
            {
                throw new LocalCacheRepositoryNotInitializedException();
            }

            using (Entities ctx = new Entities(this._ConnectionString))
            {
                CacheItem cacheItem = GetCacheItem(ctx, cacheItemId);
                if (cacheItem == null)
                {
                    throw new CacheItemNotFoundException(cacheItemId);
                }

                return cacheItem.GetItemChangeInfoFromCacheItem();
            }
        }

        public CacheItemInfoWithHash GetOldCacheItemBeforeUpdate(Guid dictationId)
        {
            Trace.LogEnter("LocalCacheRepository", "GetOldCacheItemBeforeUpdate");

            if (!this._Initialized)
            {
                throw new LocalCacheRepositoryNotInitializedException();
            }

            using (Entities ctx = new Entities(this._ConnectionString))
            {
                OldCacheItemBeforeUpdate oldCacheItem = GetOldCacheItemBeforeUpdate(ctx, dictationId);
                if (oldCacheItem == null)
                {
                    throw new CacheItemNotFoundException();
                }

                return new CacheItemInfoWithHash(oldCacheItem.FileName, oldCacheItem.Hierarchy, oldCacheItem.WebDriveFolderId, oldCacheItem.SubscriptionId, oldCacheItem.Hash, oldCacheItem.DictationId);
            }
        }

        public CacheItemInfoWithHash GetOldCacheItemBeforeUpdate(CacheItemInfo cacheItemId)
        {
            Trace.LogEnter("LocalCacheRepository", "GetOldCacheItemBeforeUpdate");

            if (!this._Initialized)
            {
                throw new LocalCacheRepositoryNotInitializedException();
            }

            using (Entities ctx = new Entities(this._ConnectionString))
            {
                OldCacheItemBeforeUpdate oldCacheItem = this.GetOldCacheItemBeforeUpdate(ctx, cacheItemId);
                if (oldCacheItem == null)
                {
                    throw new CacheItemNotFoundException(cacheItemId);
                }

                return new CacheItemInfoWithHash(oldCacheItem.FileName, oldCacheItem.Hierarchy, oldCacheItem.WebDriveFolderId, oldCacheItem.SubscriptionId, oldCacheItem.Hash, oldCacheItem.DictationId);
            }
        }

        public Boolean DoesCacheItemExist(CacheItemInfoWithoutId cacheItemId)
        {
            Trace.LogEnter("LocalCacheRepository", "DoesCacheItemExist");

            if (!this._Initialized)
            {
                throw new LocalCacheRepositoryNotInitializedException();
            }

            using (Entities ctx = new Entities(this._ConnectionString))
            {
                return (GetCacheItem(ctx, cacheItemId) != null);
            }
        }
                
        /// <summary>
        /// Gets the cache list of all pending dictation cache items that are not in the upload queue.
        /// </summary>
        /// <returns>The list of the matching cacheitem chages - if there is no pending dictation, it returns null</returns>
        public List<CacheItemChangeInfo[]> GetPendingDictationCacheItemsNotInUploadQueue(Int32 currentSubscriptionId, Boolean excludeBackgroundProcessedItems, Boolean isBackgroundProcessRunning)
        {
            Trace.LogEnter("LocalCacheRepository", "GetPendingDictationCacheItems");

            if (!this._Initialized)
            {
                throw new LocalCacheRepositoryNotInitializedException();
            }

            using (Entities ctx = new Entities(this._ConnectionString))
            {
                // Only the .xml part of each dictation is selected, and only when it has a pending
                // operation and is not already in the upload queue. The Length > 4 guard keeps
                // Substring from throwing on short names. Background-processed items are left out
                // only when both flags are true.
                IQueryable<CacheItem> relevantDictationItems = 
                    from item in ctx.CacheItems
                    where 
                    (/* if spi does not allow it to dowload wav in advance, for best performance we want to
                      * exclude the background processed items because we already have priority between the wav and it's meta file,
                      * so we dont need multiple background threads racing with the ordering of uploading the meta files...
                      */  
                     isBackgroundProcessRunning && excludeBackgroundProcessedItems ? 
                        (item.Operation != null && item.FileName.Length > 4 && String.Compare(item.FileName.Substring(item.FileName.Length - 4), ".xml", true) == 0 &&
                            item.CacheItemToUpload == null && 
                            item.SubscriptionId == currentSubscriptionId && 
                            item.IsBackgroundProcessed == false) : 
                        (item.Operation != null && item.FileName.Length > 4 && String.Compare(item.FileName.Substring(item.FileName.Length - 4), ".xml", true) == 0 &&
                            item.CacheItemToUpload == null && 
                            item.SubscriptionId == currentSubscriptionId)
                    )
                    select item;

                // Distinct equality comparer uses CacheItemByDictationComparer.
                IEnumerable<CacheItem> relevantDictations = relevantDictationItems.ToArray().Distinct(new CacheItemByDictationComparer());
                
                // Count() runs the Distinct a second time over the array. An empty result returns
                // null rather than an empty list, so callers must check for null.
                if (relevantDictations.Count() == 0)
                {
                    return null;
                }
                              
                var listOfRelevantCacheItems = new List<CacheItemChangeInfo[]>();
                foreach (CacheItem dictationCacheItem in relevantDictations)
                {
                    String soundFileName = dictationCacheItem.GetSoundFileName();

                    // get item change infos of all relevant dictation items
                    listOfRelevantCacheItems.Add(this.GetCacheItemChangeInfoArrayOfDictation(ctx,
                                                                                        soundFileName,
                                                                                        dictationCacheItem.Hierarchy,
                                                                                        dictationCacheItem.WebDriveFolderId,
                                                                                        dictationCacheItem.SubscriptionId)
                                                );
                }

                return listOfRelevantCacheItems.Count == 0 ? null : listOfRelevantCacheItems;
            }
        }

        /// <summary>
        /// Gets the one cache item which is marked as dirty (IsDirty flag is set). A dirty cache item is on which the change has already been recorded but hasn't been confirmed by the server. There can be only one dirty cacheitem at any given time.
        /// </summary>
        /// <returns>The dirty cache item's info with hash if it exists or null otherwise.</returns>
        public CacheItemInfoWithHash GetDirtyCacheItem()
        {
            Trace.LogEnter("LocalCacheRepository", "GetDirtyCacheItem");

            if (!this._Initialized)
            {
                throw new LocalCacheRepositoryNotInitializedException();
            }

            using (Entities ctx = new Entities(this._ConnectionString))
            {
                var relevantCacheItem = ctx.CacheItems.Where(c => c.IsDirty == true).FirstOrDefault();

                return relevantCacheItem == null ? null : relevantCacheItem.GetItemChangeInfoFromCacheItem().CacheItemInfoWithHash;
            }
        }

        /// <summary>
        /// Returns all CacheItems of the dictation with the specified dictation ID. If no such item exists, it returns null.
        /// </summary>
        public CacheItemChangeInfo[] GetCacheItemsOfDictation(Guid dictationId)
        {
            Trace.LogEnter("LocalCacheRepository", "GetCacheItemsOfDictation");

            if (!this._Initialized)
            {
                throw new LocalCacheRepositoryNotInitializedException();
            }

            using (Entities ctx = new Entities(this._ConnectionString))
            {
                CacheItem relevantDictationCacheItem = this.GetCacheItem(ctx, dictationId);

                if (relevantDictationCacheItem == null)
                {
                    return null;
                }

                string soundFileName = relevantDictationCacheItem.FileName.GetSoundFileNameOfDictationFile();

                return this.GetCacheItemChangeInfoArrayOfDictation(ctx, soundFileName, relevantDictationCacheItem.Hierarchy, relevantDictationCacheItem.WebDriveFolderId, relevantDictationCacheItem.SubscriptionId);            
            }
        }

        /// <summary>
        /// Returns all CacheItems of the dictation the specified item belongs to. If no such item exists, it returns null.
        /// </summary>
        public CacheItemChangeInfo[] GetCacheItemsOfDictation(CacheItemInfoWithoutId cacheItemId)
        {
            Trace.LogEnter("LocalCacheRepository", "GetCacheItemsOfDictation");

            if (!this._Initialized)
            {
                throw new LocalCacheRepositoryNotInitializedException();
            }

            using (Entities ctx = new Entities(this._ConnectionString))
            {
                if (GetCacheItem(ctx, cacheItemId) == null)
                {
                    return null;
                }

                // The dictation is found from the given name, not from the stored row, so the
                // stored casing of FileName is not used.
                string soundFileName = cacheItemId.FileName.GetSoundFileNameOfDictationFile();
                return this.GetCacheItemChangeInfoArrayOfDictation(ctx, soundFileName, cacheItemId.Hierarchy, cacheItemId.WebDriveFolderId, cacheItemId.SubscriptionId);
            }
        }

        /// <summary>
        /// Undoes all modifications recorded on an array of cache items of a given dictation.
        /// In case of a new item, the cache item will be deleted, in case of an update or delete on existing item, appropriate actions will be taken to undo the modification.
        /// </summary>
        public void UndoCacheItemOperations(Guid dictationId, CacheItemInfo[] cacheItemIdArray)
        {
            Trace.LogEnter("LocalCacheRepository", "UndoCacheItemOperations");

            if (!this._Initialized)
            {
                throw new LocalCacheRepositoryNotInitializedException();
            }

            using (Entities ctx = new Entities(this._ConnectionString))
            {
                List<CacheItemInfo> uploadQueueItemsDeleted = new List<CacheItemInfo>();

                foreach (CacheItemInfo cacheItemId in cacheItemIdArray)
                {
                    CacheItem cacheItem = this.GetCacheItem(ctx, cacheItemId);
                    if (cacheItem == null)
                    {
                        throw new CacheItemNotFoundException(cacheItemId);
                    }

                    if (cacheItem.IsDirty)
                    {
                        // change notification coming from the server is about an item which is being modified by a local user request inside the critical section
                        throw new InvalidOperationException("Dirty flag of the specifed cache item is set!");
                    }

                    switch ((LocalCacheOperation?)cacheItem.Operation)
                    {
                        case LocalCacheOperation.Delete:
                            // undoing the Delete cache item operation , simply remove the cache item's DELETE flag
                            cacheItem.BeginUploadStarted = null;
                            cacheItem.Operation = null;
                            break;

                        case LocalCacheOperation.Update:
                            // undoing the Update cache item operation , simply get back the file name, hierarchy, webdrive folder ID, subscription ID from the old (before change) cached item object

                            CacheItemInfoWithHash relevantOldCachedItemInfo = this.GetOldCacheItemForCurrentlyUpdatedCacheItem(dictationId, cacheItemId);
                            if (relevantOldCachedItemInfo == null)
                            {
                                throw new CacheItemNotFoundException(relevantOldCachedItemInfo);
                            }

                            OldCacheItemBeforeUpdate relevantOldCacheItem = this.GetOldCacheItemBeforeUpdate(ctx, relevantOldCachedItemInfo);
                            if (relevantOldCacheItem == null)
                            {
                                throw new CacheItemNotFoundException(relevantOldCachedItemInfo);
                            }

                            ctx.OldCacheItemBeforeUpdates.DeleteObject(relevantOldCacheItem);

                            // Location and hash are restored from the pre-update row, which is
                            // deleted in the same save.
                            cacheItem.FileName = relevantOldCachedItemInfo.FileName;
                            cacheItem.Hierarchy = relevantOldCachedItemInfo.Hierarchy;
                            cacheItem.WebDriveFolderId = relevantOldCachedItemInfo.WebDriveFolderId;
                            cacheItem.SubscriptionId = relevantOldCachedItemInfo.SubscriptionId;
                            cacheItem.Hash = relevantOldCachedItemInfo.Hash;
                            cacheItem.IsDirty = false;
                            cacheItem.IsBackgroundProcessed = false; //dont care, we didnt upload it anyway meaning it cant have been sent down...
                            cacheItem.BeginUploadStarted = null;
                            cacheItem.Operation = null;
                            break;

                        case LocalCacheOperation.New:
                            // undoing the New cache item operation , simply remove the cache item entry from the repo

                            // we must not delete xml txt files from local cache!
                            if (!cacheItem.FileName.EndsWith(".xml") && !ExtensionConstants.fileHasMediaExtension(cacheItem.FileName))
                            {
                                ctx.CacheItems.DeleteObject(cacheItem);

                                break;
                            }

                            cacheItem.BeginUploadStarted = null;
                            cacheItem.Operation = null;
                            break;

                        default:
                            // no or unknown operation: the altered items should be reset at least
                            cacheItem.BeginUploadStarted = null;
                            cacheItem.Operation = null;
                            break;
                    }
                }

                this._EFUpdateHelper.SaveChangesOfContext(ctx, 5);

                // uploadQueueItemsDeleted is never filled in this method, so the call raises
                // nothing.
                RaiseUploadQueueItemsDeletedEvent(uploadQueueItemsDeleted.ToArray());
            }
        }


        /// <summary>
        /// Gets the value of the IsNewlyArrived flag of a cached item by the given identifier of the item.
        /// Notice: hash is ignored!
        /// </summary>
        public Boolean GetCacheItemNewlyArrivedValue(CacheItemInfoWithoutId cacheItemId)
        {
            Trace.LogEnter("LocalCacheRepository", "GetCacheItemNewlyArrivedValue");

            if (!this._Initialized)
            {
                throw new LocalCacheRepositoryNotInitializedException();
            }

            String commandText =
                "select "
                + "IsNewlyArrived from CacheItem "
                + "where FileName = @FileName AND WebDriveFolderId = @WebDriveFolderId AND subscriptionid = @subscriptionid and hierarchy = @hierarchy";

            SqlCeCommand cmd = new SqlCeCommand(commandText, this._SqlCeConnection);
            cmd.Parameters.Add(new SqlCeParameter("@FileName", cacheItemId.FileName));
            cmd.Parameters.Add(new SqlCeParameter("@WebDriveFolderId", cacheItemId.WebDriveFolderId));
            cmd.Parameters.Add(new SqlCeParameter("@subscriptionid", cacheItemId.SubscriptionId));
            cmd.Parameters.Add(new SqlCeParameter("@hierarchy", cacheItemId.Hierarchy));

            using (SqlCeDataReader reader = cmd.ExecuteReader(CommandBehavior.SingleResult))
            {
                if (!reader.Read())
                {
                    return false;
                }

                // Only the first matching row is read, and a missing row reads as false. These raw
                // queries compare FileName and Hierarchy with the database's own collation rather
                // than String.Compare.
                return (Boolean)reader.GetValue(0);
            }
        }

        /// <summary>
        /// Returns the dictation ID of a cached item by the given identifier of the item.
        /// Notice: hash is ignored!
        /// </summary>
        public Guid GetDictationIdOfCacheItem(CacheItemInfoWithoutId cacheItemId)
        {
            Trace.LogEnter("LocalCacheRepository", "GetDictationIdOfCacheItem");

            if (!this._Initialized)
            {
                throw new LocalCacheRepositoryNotInitializedException();
            }

            String commandText =
                "select "
                + "DictationId from CacheItem "
                + "where FileName = @FileName AND WebDriveFolderId = @WebDriveFolderId AND subscriptionid = @subscriptionid and hierarchy = @hierarchy";

            SqlCeCommand cmd = new SqlCeCommand(commandText, this._SqlCeConnection);
            cmd.Parameters.Add(new SqlCeParameter("@FileName", cacheItemId.FileName));
            cmd.Parameters.Add(new SqlCeParameter("@WebDriveFolderId", cacheItemId.WebDriveFolderId));
            cmd.Parameters.Add(new SqlCeParameter("@subscriptionid", cacheItemId.SubscriptionId));
            cmd.Parameters.Add(new SqlCeParameter("@hierarchy", cacheItemId.Hierarchy));

            using (SqlCeDataReader reader = cmd.ExecuteReader(CommandBehavior.SingleResult))
            {
                if (!reader.Read())
                {
                    throw new CacheItemNotFoundException(cacheItemId);
                }

                return (Guid)reader.GetValue(0);
            }
        }

        /// <summary>
        /// Gets the OldCacheItem object of a given cached item.
        /// It will give back the records using the given cache item UNLESS it is not an UPDATE operation, in this case, it gets the OldCachedItem record using the given DictationId, if provided, otherwise it gets it based on the inputparameters's file name, hierarchy, subscription id and web drive folder id.
        /// </summary>
        public CacheItemInfoWithHash GetOldCacheItemForCurrentlyUpdatedCacheItem(Nullable<Guid> dictationId, CacheItemInfoWithoutId searchedCacheItemInfo)
        {
            Trace.LogEnter("LocalCacheRepository", "GetOldCacheItemForCurrentlyUpdatedDictation");

            if (!this._Initialized)
            {
                throw new LocalCacheRepositoryNotInitializedException();
            }

            using (Entities ctx = new Entities(this._ConnectionString))
            {
                CacheItemInfoWithHash[] dictationCacheItemInfos = null;
                string soundFileName = null;

                // The lookup is by dictation ID when one is given, otherwise by the item's
                // identifier.
                OldCacheItemBeforeUpdate relevantOldCachedItem = dictationId.HasValue ? this.GetOldCacheItemBeforeUpdate(ctx, dictationId.Value) : this.GetOldCacheItemBeforeUpdate(ctx, searchedCacheItemInfo);

                if (relevantOldCachedItem == null)
                {
                    // When no old row matches directly, the current cache item is used to find the
                    // dictation. If that item is also missing, FileName access throws.
                    CacheItem relevantCacheItem = dictationId.HasValue ? this.GetCacheItem(ctx, dictationId.Value) : this.GetCacheItem(ctx, searchedCacheItemInfo);

                    soundFileName = relevantCacheItem.FileName.GetSoundFileNameOfDictationFile();

                    dictationCacheItemInfos = this.GetOldCacheItemBeforeUpdateArrayOfDictation(
                        ctx,
                        soundFileName,
                        relevantCacheItem.Hierarchy,
                        relevantCacheItem.WebDriveFolderId,
                        relevantCacheItem.SubscriptionId);
                }
                else
                {
                    soundFileName = relevantOldCachedItem.FileName.GetSoundFileNameOfDictationFile();

                    dictationCacheItemInfos = this.GetOldCacheItemBeforeUpdateArrayOfDictation(
                        ctx,
                        soundFileName,
                        relevantOldCachedItem.Hierarchy,
                        relevantOldCachedItem.WebDriveFolderId,
                        relevantOldCachedItem.SubscriptionId);
                }

                //get the matching OldCacheItemBeforeUpdate based on the extension of its name (could have been changed from e.g. .wav to .xml...)
                CacheItemInfoWithHash relevantOldCacheItemInfo = this.GetMatchingCacheItemByExtension(dictationCacheItemInfos, searchedCacheItemInfo.FileName);

                return relevantOldCacheItemInfo;
            }
        }

        /// <summary>
        /// Gets the CacheItemInfoWithHash by the given one's extension - if xml returns xml, if media one if media, everything else gives the non media 'main' file 
        /// (.doc/.docx/.dotx/.xps...).
        /// </summary>
        public CacheItemInfoWithHash GetMatchingCacheItemByExtension(CacheItemInfoWithHash[] dictationCacheItemInfos, string searchedCacheItemName)
        {
            Trace.LogEnter("LocalCacheRepository", "GetMatchingCacheItemByExtension");

            CacheItemInfoWithHash oldRelevantCacheItemInfo = null;

            //determine the matching OldCacheItemBeforeUpdate
            if (searchedCacheItemName.EndsWith(".xml"))
            {
                // SingleOrDefault throws if a dictation holds more than one file of the same kind.
                oldRelevantCacheItemInfo = dictationCacheItemInfos.SingleOrDefault(x => x.FileName.EndsWith(".xml"));
            }
            else if (ExtensionConstants.fileHasMediaExtension(searchedCacheItemName))
            {
                oldRelevantCacheItemInfo = dictationCacheItemInfos.SingleOrDefault(x => ExtensionConstants.fileHasMediaExtension(x.FileName));
            }
            else
            {
                oldRelevantCacheItemInfo = dictationCacheItemInfos.SingleOrDefault(x => !x.FileName.EndsWith(".xml") && !ExtensionConstants.fileHasMediaExtension(x.FileName)); //means: .doc, .docx etc
            }

            return oldRelevantCacheItemInfo;
        }

        /// <summary>
        /// Fills the given cache item's hash with the new hash given only if its operation is UPDATE.
        /// </summary>
        public void UpdateHashOfPendingCacheItem(CacheItemInfo cacheItem, byte[] newHash)
        {
            Trace.LogEnter("LocalCacheRepository", "UpdateHashOfPendingCacheItem");

            if (!this._Initialized)
            {
                throw new LocalCacheRepositoryNotInitializedException();
            }

            using (Entities ctx = new Entities(this._ConnectionString))
            {
                CacheItem item = this.GetCacheItem(ctx, cacheItem);

                // item is not checked for null, so an unknown item throws here.
                if (item.Operation == (Byte)LocalCacheOperation.Update)
                {
                    item.Hash = newHash;

                    this._EFUpdateHelper.SaveChangesOfContext(ctx, 5);
                }
            }
        }

        /// <summary>
        /// Deletes all orphaned old cache items before updates, which are left e.g. after a transaction error 
        /// (such an item can be left if the update operation on a cache item could not complete because the sync process of the operation-needing cached item did not run after all)
        /// </summary>
        public void DeleteOrphanedOldCacheItems()
        {
            Trace.LogEnter("LocalCacheRepository", "DeleteOrphanedOldCacheItems");

            if (!this._Initialized)
            {
                throw new LocalCacheRepositoryNotInitializedException();
            }

            using (Entities ctx = new Entities(this._ConnectionString))
            {
                OldCacheItemBeforeUpdate[] oldCacheItemArray = ctx.OldCacheItemBeforeUpdates.ToArray();

                if (oldCacheItemArray.Length == 0)
                {
                    return;
                }

                // Old rows are cleared only when no Update is pending anywhere. While any one
                // Update is pending, all old rows are kept, including orphans.
                if (ctx.CacheItems.Any(i => i.Operation == (Byte)LocalCacheOperation.Update))
                {
                    return;
                }

                // there are no cacheitems with a pending UPDATE operation, so according to our working scenario, there should not be any OldCacheItemBeforeUpdates!
                // so these items should be orphaned ones
                foreach (OldCacheItemBeforeUpdate oldCacheItem in oldCacheItemArray)
                {
                    ctx.OldCacheItemBeforeUpdates.DeleteObject(oldCacheItem);
                }

                this._EFUpdateHelper.SaveChangesOfContext(ctx, 5);
            }
        }

        /// <summary>
        /// Sets the begin upload started value of the specifed cache item.
        /// </summary>
        public void SetBeginUploadStartedOfCacheItem(CacheItemInfo cacheItem, DateTime value)
        {
            Trace.LogEnter("LocalCacheRepository", "SetBeginUploadStartedOfCacheItem");

            if (!this._Initialized)
            {
                throw new LocalCacheRepositoryNotInitializedException();
            }

            using (Entities ctx = new Entities(this._ConnectionString))
            {
                CacheItem cacheItemToUpdate = this.GetCacheItem(ctx, cacheItem);

                if (cacheItemToUpdate == null)
                {
                    throw new CacheItemNotFoundException(cacheItem);
                }

                cacheItemToUpdate.BeginUploadStarted = value;

                this._EFUpdateHelper.SaveChangesOfContext(ctx, 5);
            }
        }

        /// <summary>
        /// Deletes duplicated (non-dirty) cache items. 
        /// Called when server sync creates inconsistency in the registry.
        /// </summary>
        public void DeleteDuplicatedCacheItems(CacheItemInfoWithoutId cacheItemId)
        {
            Trace.LogEnter("LocalCacheRepository", "DeleteDuplicatedCacheItems");

            if (!this._Initialized)
            {
                throw new LocalCacheRepositoryNotInitializedException();
            }

            using (Entities ctx = new Entities(this._ConnectionString))
            {
                IQueryable<CacheItem> relevantDictationItems = this.GetCacheItems(ctx, cacheItemId);

                // Saving inside the loop commits each delete on its own while the query is still
                // being enumerated.
                foreach (CacheItem cacheItem in relevantDictationItems)
                {
                    if(!cacheItem.IsDirty)
                    {
                        ctx.CacheItems.DeleteObject(cacheItem);
                        this._EFUpdateHelper.SaveChangesOfContext(ctx, 5);
                    }
                }
            }
        }

#region Local upload queue methods

        /// <summary>
        /// Adds a cache item of a dictation to upload queue.
        /// </summary>
        public void AddCacheItemOfDictationToUploadQueue(Guid dictationId, String accountName, DateTime queuedTime, Byte priority)
        {
            Trace.LogEnter("LocalCacheRepository", "AddCacheItemOfDictationToUploadQueue", "dictationId = {0}, accountName = {1}, queuedTime = {2}, priority = {3}", dictationId, accountName, queuedTime, priority);

            if (!this._Initialized)
            {
                throw new LocalCacheRepositoryNotInitializedException();
            }

            using (Entities ctx = new Entities(this._ConnectionString))
            {
                CacheItem cacheItem = this.GetCacheItem(ctx, dictationId);

                if (cacheItem == null)
                {
                    return;
                }

                // At most one queue row may exist per item, so a repeated add does nothing and
                // raises no event.
                if (cacheItem.CacheItemToUpload != null)
                {
                    // already in upload queue
                    return;
                }

                CacheItemToUpload cacheItemToUpload = new CacheItemToUpload();
                cacheItemToUpload.CacheItem = cacheItem;
                cacheItemToUpload.AccountName = accountName;
                cacheItemToUpload.Priority = priority;
                cacheItemToUpload.QueuedTime = queuedTime;

                ctx.CacheItemToUploads.AddObject(cacheItemToUpload);

                this._EFUpdateHelper.SaveChangesOfContext(ctx, 5);

                var eventhandler = this.UploadQueueItemAdded;
                if (eventhandler != null)
                {
                    // Unlike the delete event, an exception from this handler propagates to the
                    // caller after the row is already saved.
                    eventhandler(cacheItemToUpload.GetItemInfoFromCacheItemToUpload());
                }
            }
        }

        /// <summary>
        /// Removes a cache item of dictation from the local upload queue. It does not remove the dictation from the uploaded dictation repository.
        /// </summary>
        public void RemoveCacheItemOfDictationFromUploadQueue(Guid dictationId)
        {
            Trace.LogEnter("LocalCacheRepository", "RemoveCacheItemOfDictationFromUploadQueue", "{0}", dictationId);

            if (!this._Initialized)
            {
                throw new LocalCacheRepositoryNotInitializedException();
            }

            using (Entities ctx = new Entities(this._ConnectionString))
            {
                CacheItemToUpload cacheItemToUpload = this.GetCacheItemToUpload(ctx, dictationId);

                if (cacheItemToUpload != null)
                {
                    CacheItemInfo cacheItemInfo = cacheItemToUpload.CacheItem.GetItemChangeInfoFromCacheItem().CacheItemInfoWithHash;

                    ctx.CacheItemToUploads.DeleteObject(cacheItemToUpload);

                    this._EFUpdateHelper.SaveChangesOfContext(ctx, 5);

                    this.RaiseUploadQueueItemDeletedEvent(cacheItemInfo);
                }
            }
        }

        /// <summary>
        /// Removes a cache item of dictation from the local upload queue if its operation is NEW (it exists only locally).
        /// </summary>
        public void RemoveDictationFromUploadQueueIfExistsOnlyLocally(CacheItemInfoWithoutId cacheItemId)
        {
            Trace.LogEnter("LocalCacheRepository", "RemoveDictationFromUploadQueueIfExistsOnlyLocally");

            if (!this._Initialized)
            {
                throw new LocalCacheRepositoryNotInitializedException();
            }

            try
            {
                String commandText =
                    "select "
                    + "c.DictationId, "
                    + "c.Operation from CacheItem AS c "
                    + "INNER JOIN CacheItemToUpload AS u "
                    + "ON c.DictationId = u.DictationId "
                    + "where c.FileName = @FileName AND c.WebDriveFolderId = @WebDriveFolderId AND c.subscriptionid = @subscriptionid and c.hierarchy = @hierarchy";

                SqlCeCommand cmd = new SqlCeCommand(commandText, this._SqlCeConnection);
                cmd.Parameters.Add(new SqlCeParameter("@FileName", cacheItemId.FileName));
                cmd.Parameters.Add(new SqlCeParameter("@WebDriveFolderId", cacheItemId.WebDriveFolderId));
                cmd.Parameters.Add(new SqlCeParameter("@subscriptionid", cacheItemId.SubscriptionId));
                cmd.Parameters.Add(new SqlCeParameter("@hierarchy", cacheItemId.Hierarchy));

                using (SqlCeDataReader reader = cmd.ExecuteReader(CommandBehavior.SingleResult))
                {
                    if (!reader.Read())
                    {
                        return;
                    }

                    // Column 1 is Operation. A NULL operation makes int.Parse throw, and the catch
                    // below turns that into doing nothing.
                    LocalCacheOperation operation = (LocalCacheOperation)int.Parse(reader.GetValue(1).ToString());
                    Guid dictationId = Guid.Parse(reader.GetValue(0).ToString());

                    if (operation == LocalCacheOperation.New)
                    {
                        RemoveCacheItemOfDictationFromUploadQueue(dictationId);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Gets items in upload queue based on the given AccountName and subscription Id.
        /// </summary>
        /// <param name="subscriptionId">Subscription ID of current user.</param>
        /// <param name="accountName">Account name of current user.</param>
        public CacheItemInfoToUpload[] GetUploadQueueContent(Int32 subscriptionId, String accountName, IEnumerable<Guid> commonFolderIds)
        {
            Trace.LogEnter("LocalCacheRepository", "GetUploadQueueContent", "subscriptionId = {0}, accountName = {1}", subscriptionId, accountName);

            if (!this._Initialized)
            {
                throw new LocalCacheRepositoryNotInitializedException();
            }

            // A null folder list is treated as no common folders.
            var commonFolderIdSet = commonFolderIds != null ? new HashSet<Guid>(commonFolderIds) : new HashSet<Guid>();

            List<CacheItemInfoToUpload> queueList = new List<CacheItemInfoToUpload>();

            using (Entities ctx = new Entities(this._ConnectionString))
            {
                var itemsInUploadQueue = from i in ctx.CacheItemToUploads
                                          where 
                                          (
                                            (String.Compare(i.AccountName, accountName, true) == 0 && 
                                            i.CacheItem.SubscriptionId == subscriptionId) || // items of current user's own folders/library
                                            commonFolderIdSet.Contains(i.CacheItem.WebDriveFolderId) // items in common folders which the current user is an author in
                                          ) 
                                          select i;

                foreach (CacheItemToUpload item in itemsInUploadQueue)
                {
                    queueList.Add(item.GetItemInfoFromCacheItemToUpload());
                }
            }

            return queueList.ToArray();
        }

        /// <summary>
        /// Indicates whether the cache item given with the specified parameters is in the upload queue.
        /// </summary>
        public CacheItemStateInUploadQueue GetCacheItemStateInUploadQueue(CacheItemInfoWithoutId cacheItemId)
        {
            Trace.LogEnter("LocalCacheRepository", "IsCacheItemInUploadQueue");

            if (!this._Initialized)
            {
                throw new LocalCacheRepositoryNotInitializedException();
            }

            try
            {
                String commandText =
                    "select "
                    + "c.Operation from CacheItem AS c "
                    + "INNER JOIN CacheItemToUpload AS u ON c.DictationId = u.DictationId "
                    + "where c.FileName = @FileName AND c.WebDriveFolderId = @WebDriveFolderId AND c.subscriptionid = @subscriptionid and c.hierarchy = @hierarchy";

                SqlCeCommand cmd = new SqlCeCommand(commandText, this._SqlCeConnection);
                cmd.Parameters.Add(new SqlCeParameter("@FileName", cacheItemId.FileName));
                cmd.Parameters.Add(new SqlCeParameter("@WebDriveFolderId", cacheItemId.WebDriveFolderId));
                cmd.Parameters.Add(new SqlCeParameter("@subscriptionid", cacheItemId.SubscriptionId));
                cmd.Parameters.Add(new SqlCeParameter("@hierarchy", cacheItemId.Hierarchy));

                using (SqlCeDataReader reader = cmd.ExecuteReader(CommandBehavior.SingleResult))
                {
                    if (!reader.Read())
                    {
                        return CacheItemStateInUploadQueue.NotInUploadQueue;
                    }

                    int operationValue;
                    // A NULL operation fails to parse and falls through to ExistsOnServer. Any
                    // exception reports NotInUploadQueue.
                    if (int.TryParse(reader.GetValue(0).ToString(), out operationValue))
                    {
                        LocalCacheOperation operation = (LocalCacheOperation)operationValue;
                        return (operation == LocalCacheOperation.New) ? CacheItemStateInUploadQueue.OnlyInLocalCache : CacheItemStateInUploadQueue.InUploadQueueAndAlreadyUploadedToServer;
                    }
                }

                // the item is in the upload queue but has no pending operation
                return CacheItemStateInUploadQueue.ExistsOnServer;
            }
            catch
            {
                return CacheItemStateInUploadQueue.NotInUploadQueue;
            }
        }

#endregion


        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Trace.LogEnter("LocalCacheRepository", "Dispose");

            if (this._SqlCeConnection != null)
            {
                // Only the raw SQL connection needs closing. The EF contexts are disposed per
                // call.
                this._SqlCeConnection.Close();
            }
        }

        #endregion
    }
}
