using System;

namespace SpExec.WebDrive.LocalCache.Model
{
    /// <summary>
    /// Class which is inherited from <see cref="CacheItemInfo"/> and is enhanced by having hash property.
    /// This informtation is usefull in cases when we are not just interested in cache item properties.
    /// </summary>
    public class CacheItemInfoWithHash : CacheItemInfo
    {
        /// <summary>
        /// Cache item hash
        /// </summary>
        public byte[] Hash { get; set; }

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="cacheItemInfo">cache item info without hash</param>
        /// <param name="hash">cache item hash</param>
        public CacheItemInfoWithHash(CacheItemInfo cacheItemInfo, byte[] hash) : base(cacheItemInfo)
        {
            // The hash array is kept by reference, not copied.
            Hash = hash;
        }

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="hierarchy"></param>
        /// <param name="webDriveFolderId"></param>
        /// <param name="subscriptionId"></param>
        /// <param name="hash"></param>
        /// <param name="dictationId"></param>
        public CacheItemInfoWithHash(string fileName, string hierarchy, Guid webDriveFolderId, int subscriptionId, byte[] hash, Guid dictationId)
            : base(dictationId, fileName, hierarchy, webDriveFolderId, subscriptionId)
        {
            Hash = hash;
        }
    }
}
