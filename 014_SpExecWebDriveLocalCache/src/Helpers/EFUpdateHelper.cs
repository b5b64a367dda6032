using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Data.Entity.Core;
using System.Data.Entity.Core.Objects;
using Zentevik.GALNENIA.SpeechExec.Core;
using SpExec.WebDrive.LocalCache.Exceptions;
using SpExec.WebDrive.LocalCache.Model;

namespace SpExec.WebDrive.LocalCache.Helpers
{
    /// <summary>
    /// Helper class which facilitates calls of SaveChanges method on DB context pre-configured to work with SQL Compact.
    /// </summary>
    public class EFUpdateHelper
    {
        /// <summary>
        /// SQL Server Compact native error code for a duplicate key, which is turned into
        /// CacheItemAlreadyExistsException.
        /// </summary>
        private const int SSCE_M_KEYDUPLICATE = 25016;

        /// <summary>
        /// Saves go through this virtual helper so tests can replace SaveChanges and Refresh with
        /// mocks.
        /// </summary>
        private readonly ObjectContextHelper _ObjectContextHelper = ObjectFactory.GetInstance<ObjectContextHelper>();

        /// <summary>
		/// Saves changes (changed values of entity properties) registered with specified DB context to underlaying DB.
        /// </summary>
        /// <param name="ctx">DB context to be mapped</param>
        /// <param name="retryCount">Max number of allowed refresh-and-retry operations in case of <see cref="OptimisticConcurrencyException"/></param>
        public virtual void SaveChangesOfContext(Entities ctx, int retryCount = 5)
        {
            try
            {
                _ObjectContextHelper.SaveChanges(ctx);
            }
            catch(OptimisticConcurrencyException oce)
            {
                // Each retry reloads CacheItems with ClientWins so this context's values overwrite
                // the stored ones. With the default of 5 the save is tried at most 6 times before
                // the failure is wrapped.
                if(retryCount > 0)
                {
                    _ObjectContextHelper.Refresh(ctx, RefreshMode.ClientWins, ctx.CacheItems);
                    SaveChangesOfContext(ctx, retryCount - 1);
                }
                else
                {
                    throw new LocalCacheRepositoryException("OptimisticConcurrencyException occured when updating local cache database!", oce); 
                }
            }
            catch (UpdateException ue)
            {
                var ssceException = ue.InnerException as SqlCeException;
                // Only a duplicate-key error reported by SQL Compact becomes the "already exists"
                // exception. Any other update failure is wrapped as a general repository error.
                if (ssceException != null && ssceException.NativeError == SSCE_M_KEYDUPLICATE)
                {
                    throw new CacheItemAlreadyExistsException("Cache item with the same key already exists in local cache database!", ue.InnerException);
                }
                throw new LocalCacheRepositoryException("UpdateException occured when updating local cache database!", ue);
            }
            catch(Exception e)
            {
                // "all other exceptions thrown by Entity Framework here"
                throw new LocalCacheRepositoryException("Exception occured when updating local cache database!", e);
            }
        }
    }
}
