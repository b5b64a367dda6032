using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Infrastructure.Interception;
using System.Data.SQLite;
using System.Data.SQLite.EF6;
using System.Data.SqlServerCe;

namespace SpExec.WebDrive.LocalCache.Helpers
{
    /// <summary>
    /// Entity Framework configuration of the local cache: the SQLite provider that stores the cache
    /// database file, and database errors reported as SqlCeException (as the SQL Server Compact
    /// store did), so that a duplicate key still becomes CacheItemAlreadyExistsException.
    /// </summary>
    public class LocalCacheDbConfiguration : DbConfiguration
    {
        /// <summary>
        /// Invariant name of the store provider (the Provider of the entity connection and of the
        /// store model).
        /// </summary>
        public const string ProviderInvariantName = "System.Data.SQLite.EF6";

        private static readonly object _Lock = new object();
        private static bool _Registered;

        /// <summary>
        /// Registers the SQLite factories and provider services and the error translation.
        /// </summary>
        public LocalCacheDbConfiguration()
        {
            DbProviderServices services = (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices));

            this.SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
            this.SetProviderFactory(ProviderInvariantName, SQLiteProviderFactory.Instance);
            this.SetProviderServices("System.Data.SQLite", services);
            this.SetProviderServices(ProviderInvariantName, services);
            this.AddInterceptor(new SqlCeErrorInterceptor());
        }

        /// <summary>
        /// Makes this the configuration of Entity Framework in the process; later calls do nothing.
        /// </summary>
        public static void Register()
        {
            lock (_Lock)
            {
                if (!_Registered)
                {
                    DbConfiguration.SetConfiguration(new LocalCacheDbConfiguration());
                    _Registered = true;
                }
            }
        }

        /// <summary>
        /// Hands SQLite errors of Entity Framework's commands on as SqlCeException.
        /// </summary>
        private sealed class SqlCeErrorInterceptor : IDbCommandInterceptor
        {
            public void NonQueryExecuting(DbCommand command, DbCommandInterceptionContext<int> interceptionContext) { }

            public void NonQueryExecuted(DbCommand command, DbCommandInterceptionContext<int> interceptionContext)
            {
                Translate(interceptionContext);
            }

            public void ReaderExecuting(DbCommand command, DbCommandInterceptionContext<DbDataReader> interceptionContext) { }

            public void ReaderExecuted(DbCommand command, DbCommandInterceptionContext<DbDataReader> interceptionContext)
            {
                Translate(interceptionContext);
            }

            public void ScalarExecuting(DbCommand command, DbCommandInterceptionContext<object> interceptionContext) { }

            public void ScalarExecuted(DbCommand command, DbCommandInterceptionContext<object> interceptionContext)
            {
                Translate(interceptionContext);
            }

            private static void Translate<TResult>(DbCommandInterceptionContext<TResult> interceptionContext)
            {
                SQLiteException sqliteException = interceptionContext.Exception as SQLiteException;
                if (sqliteException != null)
                {
                    interceptionContext.Exception = SqlCeException.From(sqliteException);
                }
            }
        }
    }
}
