using System.Collections.Generic;
using System.Linq;

namespace SpExec.WebDrive.LocalCache.Model
{
    /// <summary>
    /// Comparer for correct comparison of two objects with <see cref="CacheItemInfoWithHash"/> type.
    /// </summary>
    public class CacheItemInfoWithHashEqualityComparer : IEqualityComparer<CacheItemInfoWithHash>
    {
        /// <summary>
        /// Compares two provided cache items to the last property of the underlaying type.
        /// </summary>
        /// <param name="cacheItem1">First cache item to be compared with second one</param>
        /// <param name="cacheItem2">Second cache item to be compared with first one</param>
        /// <returns><c>True</c> if all properties of two cache item are the same (i.e. cache items are equal), <c>false</c> otherwise.</returns>
        public bool Equals(CacheItemInfoWithHash cacheItem1, CacheItemInfoWithHash cacheItem2)
        {
            // The items must be equal by the base fields and have hashes with the same bytes. A
            // null Hash on either side throws, because SequenceEqual does not accept null.
            return cacheItem1.Equals(cacheItem2) && cacheItem1.Hash.SequenceEqual(cacheItem2.Hash);
        }

        /// <summary>
        /// Gets hash code of cache item object.
        /// </summary>
        /// <param name="cacheItem">Cache item object for which hash is requested</param>
        /// <returns>Hash code used for internal HASH LINQ functionalities</returns>
        public int GetHashCode(CacheItemInfoWithHash cacheItem)
        {
            // Only the identity fields are hashed. Items that differ only by hash land in the same
            // bucket, and Equals then tells them apart.
            return cacheItem.GetHashCode();
        }
    }
}
