namespace SpExec.WebDrive.LocalCache.Model
{
    /// <summary>
    /// Where a cache item stands with respect to the upload queue and the server.
    /// </summary>
    public enum CacheItemStateInUploadQueue
    {
        /// <summary>
        /// The item is not in the upload queue.
        /// </summary>
        NotInUploadQueue = 0,

        /// <summary>
        /// The item is queued with a pending change of an item the server already has.
        /// </summary>
        InUploadQueueAndAlreadyUploadedToServer = 2,

        /// <summary>
        /// The item is queued but has no pending change: it exists on the server as it is.
        /// </summary>
        ExistsOnServer = 3,

        /// <summary>
        /// The item is queued and exists only in the local cache (created locally, never uploaded).
        /// </summary>
        OnlyInLocalCache = 4
    }
}
