namespace SpExec.WebDrive.LocalCache.Model
{
    /// <summary>
    /// The local change pending on a cache item (stored as a byte; NULL means the item is in sync
    /// with the server).
    /// </summary>
    public enum LocalCacheOperation : byte
    {
        /// <summary>
        /// The item was created locally and does not exist on the server yet.
        /// </summary>
        New = 0,

        /// <summary>
        /// The item was changed locally; the state before the change is kept as an
        /// OldCacheItemBeforeUpdate.
        /// </summary>
        Update = 1,

        /// <summary>
        /// The item was deleted locally and is removed once the server has deleted it too.
        /// </summary>
        Delete = 2
    }
}
