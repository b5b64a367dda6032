using System;
using System.Linq;

namespace SpExec.WebDrive.LocalCache.Model
{
    /// <summary>
    /// Cache item properties to be used for external work with cache item (e.g. file name, hierarchy, web folder etc.)
    /// </summary>
    public class CacheItemInfoWithoutId
    {
        /// <summary>
        /// Cache item filename
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Cache item hierarchy
        /// </summary>
        public string Hierarchy { get; set; }

        /// <summary>
        /// Cache item web folder identifier
        /// </summary>
        public Guid WebDriveFolderId { get; set; }

        /// <summary>
        /// Cache item's subscription identifier
        /// </summary>
        public int SubscriptionId { get; set; }

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="hierarchy"></param>
        /// <param name="webDriveFolderId"></param>
        /// <param name="subscriptionId"></param>
        public CacheItemInfoWithoutId(string fileName, string hierarchy, Guid webDriveFolderId, int subscriptionId)
        {
            FileName = fileName;
            Hierarchy = hierarchy;
            WebDriveFolderId = webDriveFolderId;
            SubscriptionId = subscriptionId;
        }

        /// <summary>
        /// A copy constructor that takes the four identity fields, and a null instance throws.
        /// </summary>
        public CacheItemInfoWithoutId(CacheItemInfoWithoutId instance)
        {
            FileName = instance.FileName;
            Hierarchy = instance.Hierarchy;
            WebDriveFolderId = instance.WebDriveFolderId;
            SubscriptionId = instance.SubscriptionId;
        }

        /// <summary>
        /// Returns whether two objects are equal.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns>True if objects are equal, false otherwise</returns>
        public override bool Equals(object obj)
        {
            var other = obj as CacheItemInfoWithoutId;
            if (other == null)
            {
                return false;
            }

            // Names are compared ignoring case with the current culture, which matches the
            // behaviour of Windows file names. The hash code below uses the same rule.
            return String.Compare(FileName, other.FileName, StringComparison.CurrentCultureIgnoreCase) == 0 &&
                   String.Compare(Hierarchy, other.Hierarchy, StringComparison.CurrentCultureIgnoreCase) == 0 &&
                   WebDriveFolderId == other.WebDriveFolderId &&
                   SubscriptionId == other.SubscriptionId;
        }

        /// <summary>
        /// Gets the hash code of the object.
        /// </summary>
        /// <returns>hash code</returns>
        public override int GetHashCode()
        {
            // The key is built from the same four fields with the same culture-insensitive
            // comparer as Equals, so equal items hash alike. A null name or hierarchy joins as
            // empty.
            var key = String.Join(";", FileName, Hierarchy, WebDriveFolderId, SubscriptionId);
            return StringComparer.CurrentCultureIgnoreCase.GetHashCode(key);
        }
    }

    /// <summary>
    /// The item plus its DictationId. Equals is still inherited from the base, so DictationId plays
    /// no part in equality.
    /// </summary>
    public class CacheItemInfo : CacheItemInfoWithoutId
    {
        /// <summary>
        /// Cache item identifier
        /// </summary>
        public Guid DictationId { get; set; }

        /// <summary>
        /// CacheItemInfo constructor
        /// </summary>
        /// <param name="dictationId"></param>
        /// <param name="fileName"></param>
        /// <param name="hierarchy"></param>
        /// <param name="webDriveFolderId"></param>
        /// <param name="subscriptionId"></param>
        public CacheItemInfo(Guid dictationId, string fileName, string hierarchy, Guid webDriveFolderId, int subscriptionId) :
            base(fileName, hierarchy, webDriveFolderId, subscriptionId)
        {
            DictationId = dictationId;
        }

        public CacheItemInfo(CacheItemInfo instance) : base(instance)
        {
            DictationId = instance.DictationId;
        }
    }
}
