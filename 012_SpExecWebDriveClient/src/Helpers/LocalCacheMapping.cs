/*
 * Builds an in-memory index of cached XML dictation entries for one subscription and web drive
 * folder, then answers lookups by dictation path. FillMapping must run first, because GetItem only
 * reads the dictionary it fills. Keys join the file name and subfolder hierarchy in lower case, so
 * lookups ignore case.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Core;
using SpExec.WebDrive.LocalCache.Helpers;
using SpExec.WebDrive.LocalCache.Interfaces;
using SpExec.WebDrive.LocalCache.Model;
using SpExec.WebDrive.LocalCache.Repositories;

namespace SpExec.WebDrive.Client.Helpers
{
    public class LocalCacheMapping
    {
        private Dictionary<string, CacheItem> _localCacheDictationsList;
        private WebDriveUtility _webDriveUtility;

        public LocalCacheMapping()
        {
            _localCacheDictationsList = new Dictionary<string, CacheItem>();
            _webDriveUtility = ObjectFactory.GetInstance<WebDriveUtility>();
        }

        public virtual void FillMapping(int subscriptionId, Guid webDriveFolderId)
        {
            var localCacheDictationRepository = ObjectFactory.GetInstance<ILocalCacheRepository, LocalCacheRepository>();
            var localCacheDictationsList = localCacheDictationRepository.GetCacheItemsForFolder(subscriptionId, webDriveFolderId, ".xml");

            foreach (var localCacheItem in localCacheDictationsList)
            {
                try
                {
                    var key = CreateDictationFileKey(localCacheItem.FileName, localCacheItem.Hierarchy);
                    // When a key repeats, the stored entry is removed rather than kept, and the
                    // repository deletes the duplicates for that name and hierarchy. A third
                    // occurrence would then be added again as if it were new.
                    if (_localCacheDictationsList.ContainsKey(key))
                    {
                        _localCacheDictationsList.Remove(key);
                        localCacheDictationRepository.DeleteDuplicatedCacheItems(new CacheItemInfoWithoutId(localCacheItem.FileName, localCacheItem.Hierarchy, webDriveFolderId, subscriptionId));
                    }
                    else
                    {
                        _localCacheDictationsList.Add(key, localCacheItem);
                    }
                }
                catch (Exception e)
                {
                    // A failure on one item is logged, and the loop goes on with the next item.
                    Trace.LogError(e);
                }
            }
        }

        public virtual CacheItem GetItem(int subscriptionId, Guid webDriveFolderId, string dictationFileName)
        {
            if (string.IsNullOrEmpty(dictationFileName))
            {
                return null;
            }
            var fileName = Path.GetFileName(dictationFileName);
            // Only the file name part of the path is kept. The hierarchy must match the cached
            // item's Hierarchy for the lookup to hit.
            var hierarchy = _webDriveUtility.ConstructSubfolderHierarchy(subscriptionId, webDriveFolderId, dictationFileName);
            CacheItem localCacheDictation = null;
            // TryGetValue leaves null on a miss, so an unknown file returns null, just as an empty
            // name does.
            _localCacheDictationsList.TryGetValue(CreateDictationFileKey(fileName, hierarchy), out localCacheDictation);
            return localCacheDictation;
        }


        private string CreateDictationFileKey(string fileName, string subfolderHierarchy)
        {
            // For example, "A.xml" with hierarchy "Sub" gives the key "a.xml_sub".
            return (fileName + "_" + subfolderHierarchy).ToLower();
        }
    }
}
