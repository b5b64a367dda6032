using System.Data.Entity.Core.Objects;
using SpExec.WebDrive.LocalCache.Model;

namespace SpExec.WebDrive.LocalCache.Helpers
{
    /// <summary>
    /// Helper class for mapping on EF ObjectContext instance.
    /// Used only for unit testing with mocks, since ObjectContext method defined as virtual.
    /// </summary>
    public class ObjectContextHelper
    {
        /// <summary>
        /// Calls corresponding ObjectContext method on respective ObjectContext instance.
        /// </summary>
        /// <param name="ctx">ObjectContext instance</param>
        public virtual void SaveChanges(Entities ctx)
        {
            // A virtual wrapper, so a mock can replace the context's save in unit tests.
            ctx.SaveChanges();
        }

        /// <summary>
        /// Calls corresponding ObjectContext method on respective ObjectContext instance.
        /// </summary>
        /// <param name="ctx">ObjectContext instance</param>
        /// <param name="refreshMode">Respective refresh mode</param>
        /// <param name="entity">Entity to be refreshed</param>
        public virtual void Refresh(Entities ctx, RefreshMode refreshMode, object entity)
        {
            // A virtual wrapper, so a mock can replace the context's refresh in unit tests.
            ctx.Refresh(refreshMode, entity);
        }
    }
}
