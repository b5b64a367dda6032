/*
 * Converts stored cache entities (CacheItem, OldCacheItemBeforeUpdate, CacheItemToUpload) into the
 * info objects used outside the database layer, and builds new entities from info objects. Each
 * builder copies the identity fields (file name, hierarchy, web folder, subscription) and sets the
 * state fields it is responsible for: a new item gets the New operation, and a dirty item gets no
 * hash and no operation. GetDictationId finds a dictation's id through its single XML file.
 */
using System;
using System.IO;
using System.Linq;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;

namespace SpExec.WebDrive.LocalCache.Model
{
    public static class CacheItemExtensionMethods
    {
        /// <summary>
        /// The hash array is passed by reference, so the info object and the entity share the same
        /// array.
        /// </summary>
        private static CacheItemInfoWithHash GetCacheItemInfoFromCacheItem(CacheItem item)
        {
            var ciInfo = new CacheItemInfoWithHash(item.FileName, item.Hierarchy, item.WebDriveFolderId, item.SubscriptionId, item.Hash, item.DictationId);
            return ciInfo;
        }

        public static CacheItemInfoWithHash GetCacheItemInfoFromCacheItem(this OldCacheItemBeforeUpdate item)
        {
            var ciInfo = new CacheItemInfoWithHash(item.FileName, item.Hierarchy, item.WebDriveFolderId, item.SubscriptionId, item.Hash, item.DictationId);
            return ciInfo;
        }

		/// <summary>
		/// Reduces a dictation file name to a sound file name. A name without a media extension
		/// loses its last extension: if the check rejects "rec.wav.xml", the result is "rec.wav". A
		/// media name is returned unchanged, so a sound file and a file named after it plus one
		/// extra extension give the same value.
		/// </summary>
		public static string GetSoundFileNameOfDictationFile(this string dictationFileName)
		{
			if (!ExtensionConstants.fileHasMediaExtension(dictationFileName))
			{
				return Path.GetFileNameWithoutExtension(dictationFileName);
			}
			else
			{
				return dictationFileName;
			}
		}

        public static string GetSoundFileName(this CacheItem cacheItem)
        {
            return cacheItem.FileName.GetSoundFileNameOfDictationFile();
        }

        public static CacheItemChangeInfo GetItemChangeInfoFromCacheItem(this CacheItem item)
        {
            var itemInfo = new CacheItemChangeInfo();
            itemInfo.CacheItemInfoWithHash = GetCacheItemInfoFromCacheItem(item);
            // The entity stores the operation as a nullable byte; the cast maps it back to the
            // enum, and null stays null.
            itemInfo.Operation = (LocalCacheOperation?)item.Operation;
            itemInfo.IsDirty = item.IsDirty;
            itemInfo.IsNewlyArrived = item.IsNewlyArrived;
            itemInfo.IsBackgroundProcessed = item.IsBackgroundProcessed;
            itemInfo.BeginUploadStarted = item.BeginUploadStarted;
            return itemInfo;
        }

        /// <summary>
        /// Builds the entity for a newly added file. The dictation id and hash come from the
        /// arguments rather than from cacheItemInfo, the operation is New and IsDirty is false.
        /// </summary>
        public static CacheItem CreateCacheItemWithNewOperation(this CacheItemInfo cacheItemInfo, Guid dictationId, byte[] hash, bool setNewlyArrivedFlag, bool isBackgroundProcessed)
        {
            var cacheItem = new CacheItem()
            {
                DictationId = dictationId,
                FileName = cacheItemInfo.FileName,
                Hierarchy = cacheItemInfo.Hierarchy,
                WebDriveFolderId = cacheItemInfo.WebDriveFolderId,
                SubscriptionId = cacheItemInfo.SubscriptionId,
                Hash = hash,
                Operation = (byte)LocalCacheOperation.New,
                IsDirty = false,
                IsNewlyArrived = setNewlyArrivedFlag,
                IsBackgroundProcessed = isBackgroundProcessed
            };
            
            return cacheItem;
        }

        /// <summary>
        /// Builds a placeholder entity marked dirty and newly arrived, with no hash or operation
        /// yet; IsBackgroundProcessed is left unset.
        /// </summary>
        public static CacheItem CreateDirtyCacheItem(this CacheItemInfo cacheItemInfo)
        {
            var cacheItem = new CacheItem
            {
                DictationId = cacheItemInfo.DictationId,
                FileName = cacheItemInfo.FileName,
                Hierarchy = cacheItemInfo.Hierarchy,
                WebDriveFolderId = cacheItemInfo.WebDriveFolderId,
                SubscriptionId = cacheItemInfo.SubscriptionId,
                Hash = null,
                Operation = null,
                IsDirty = true,
                IsNewlyArrived = true
            };

            return cacheItem;
        }

        /// <summary>
        /// Snapshots an item before an update, using the given dictation id and hash instead of
        /// those in cacheItemInfo; GetCacheItemInfoFromCacheItem turns the snapshot back into an
        /// info object.
        /// </summary>
        public static OldCacheItemBeforeUpdate CreateOldCacheItemBeforeUpdate(this CacheItemInfo cacheItemInfo, Guid dictationId, byte[] hash)
        {
            var oldCacheItem = new OldCacheItemBeforeUpdate
            {
                DictationId = dictationId,
                FileName = cacheItemInfo.FileName,
                Hierarchy = cacheItemInfo.Hierarchy,
                WebDriveFolderId = cacheItemInfo.WebDriveFolderId,
                SubscriptionId = cacheItemInfo.SubscriptionId,
                Hash = hash
            };
            
            return oldCacheItem;
        }

        public static Guid GetDictationId(this CacheItemInfo[] cacheItemInfos)
        {
            // The match is case-sensitive, so ".XML" is not found. SingleOrDefault throws
            // InvalidOperationException when two names end in ".xml", no XML file gives
            // ArgumentException, and an empty id gives InvalidOperationException.
            var xmlItem = cacheItemInfos.SingleOrDefault(x => x.FileName.EndsWith(".xml"));

            if (xmlItem == null)
            {
                throw new ArgumentException("There is no XML cache item for the dictation.");
            }
            if (xmlItem.DictationId == Guid.Empty)
            {
                throw new InvalidOperationException("The Dictation Id cannot be an empty Guid.");
            }

            return xmlItem.DictationId;
        }

        public static CacheItemInfoToUpload GetItemInfoFromCacheItemToUpload(this CacheItemToUpload item)
        {
            // The stored priority is cast to UploadPriority, and the attached CacheItem is
            // flattened through GetItemChangeInfoFromCacheItem.
            return new CacheItemInfoToUpload(item.DictationId, item.CacheItem.GetItemChangeInfoFromCacheItem(), item.AccountName, item.QueuedTime, (UploadPriority)item.Priority);
        }
    }
}
