/*
 * Entity Framework object context over the local cache database, exposing three tables (cache
 * items, queued uploads and pre-update snapshots) as object sets with Add methods. EFUpdateHelper
 * saves a context and, on an optimistic concurrency conflict, refreshes its CacheItems with client
 * values winning.
 */
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;

namespace SpExec.WebDrive.LocalCache.Model
{
    public class Entities : ObjectContext
    {
        /// <summary>
        /// Runs once before the first use of Entities, so the registration precedes every
        /// constructor below.
        /// </summary>
        static Entities()
        {
            // The store provider is configured in code, so no application configuration file
            // needs to name it.
            SpExec.WebDrive.LocalCache.Helpers.LocalCacheDbConfiguration.Register();
        }

        /// <summary>
        /// Reads the connection string named Entities from configuration; the second argument is
        /// the default container name, against which entity set names resolve.
        /// </summary>
        public Entities()
			: base("name=Entities", "Entities")
        {
            // Lazy loading lets navigation properties such as CacheItemToUpload.CacheItem load on
            // first access while the context is alive.
            this.ContextOptions.LazyLoadingEnabled = true;
        }

        public Entities(string connectionString)
            : base(connectionString, "Entities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }

        public Entities(EntityConnection connection)
            : base(connection, "Entities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
        public ObjectSet<CacheItem> CacheItems
        {
            get
            {
                // Each object set is created on first access and reused for the life of the
                // context; the string must match the entity set name.
                if ((_CacheItems == null))
                {
                    _CacheItems = base.CreateObjectSet<CacheItem>("CacheItems");
                }
                return _CacheItems;
            }
        }
        private ObjectSet<CacheItem> _CacheItems;
        public ObjectSet<CacheItemToUpload> CacheItemToUploads
        {
            get
            {
                if ((_CacheItemToUploads == null))
                {
                    _CacheItemToUploads = base.CreateObjectSet<CacheItemToUpload>("CacheItemToUploads");
                }
                return _CacheItemToUploads;
            }
        }
        private ObjectSet<CacheItemToUpload> _CacheItemToUploads;
        public ObjectSet<OldCacheItemBeforeUpdate> OldCacheItemBeforeUpdates
        {
            get
            {
                if ((_OldCacheItemBeforeUpdates == null))
                {
                    _OldCacheItemBeforeUpdates = base.CreateObjectSet<OldCacheItemBeforeUpdate>("OldCacheItemBeforeUpdates");
                }
                return _OldCacheItemBeforeUpdates;
            }
        }
        private ObjectSet<OldCacheItemBeforeUpdate> _OldCacheItemBeforeUpdates;
    
        /// <summary>
        /// The Add methods mark objects as Added; nothing reaches the database until SaveChanges.
        /// </summary>
        public void AddToCacheItems(CacheItem cacheItem)
        {
            base.AddObject("CacheItems", cacheItem);
        }

        public void AddToCacheItemToUploads(CacheItemToUpload cacheItemToUpload)
        {
            base.AddObject("CacheItemToUploads", cacheItemToUpload);
        }

        public void AddToOldCacheItemBeforeUpdates(OldCacheItemBeforeUpdate oldCacheItemBeforeUpdate)
        {
            base.AddObject("OldCacheItemBeforeUpdates", oldCacheItemBeforeUpdate);
        }
    }
}
