/*
 * Loads the local cache entries for one subscription and web drive folder into an in-memory lookup
 * and answers queries by dictation file path. FillMapping must run before GetItem, otherwise every
 * lookup returns null. Both methods build the same case-insensitive key from a file name and its
 * subfolder hierarchy, so lookups match entries regardless of letter case.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SpExec.WebDrive.LocalCache.Interfaces;
using SpExec.WebDrive.LocalCache.Model;
using SpExec.WebDrive.LocalCache.Repositories;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Core;

namespace SpExec.WebDrive.Client.Helpers
{
  public class LocalCacheMapping
  {
    /// <summary>
    /// Filled only by FillMapping and never cleared, so repeated calls add to entries from earlier
    /// calls, and a key already present counts as a duplicate.
    /// </summary>
    private Dictionary<string, CacheItem> _localCacheDictationsList;
    private WebDriveUtility _webDriveUtility;
    
    public LocalCacheMapping()
    {
      _localCacheDictationsList = new Dictionary<string, CacheItem>();
      _webDriveUtility = ObjectFactory.GetInstance<WebDriveUtility>();
    }

    public virtual void FillMapping(int subscriptionId,Guid webDriveFolderId)
    {
      ILocalCacheRepository localCacheRepository =
        ObjectFactory.GetInstance<ILocalCacheRepository, LocalCacheRepository>();

      // Only cache items with the ".xml" extension are requested.
      IEnumerable<CacheItem> localCacheList = localCacheRepository.GetCacheItemsForFolder(subscriptionId, webDriveFolderId,
                                                                                     ".xml");

      foreach (CacheItem localCacheItem in localCacheList)
      {
        try
        {
          var mapKey = CreateDictationFileKey(localCacheItem.FileName, localCacheItem.Hierarchy);

          // On a duplicate key both entries leave the map (the stored one is removed, the current
          // one is not added); a third item with that key would be added again.
          if (_localCacheDictationsList.ContainsKey(mapKey))
          {
            _localCacheDictationsList.Remove(mapKey);
            // Delete it also from the local Cache
            localCacheRepository.DeleteDuplicatedCacheItems(new CacheItemInfoWithoutId(localCacheItem.FileName, localCacheItem.Hierarchy, webDriveFolderId,
                                                                                       subscriptionId));
          }
          else
          {
            _localCacheDictationsList.Add(mapKey, localCacheItem);
          }
        }
        catch (Exception ex)
        {
           Trace.LogError(ex);
        }
      }
    }

    public virtual CacheItem GetItem(int subscriptionId, Guid webDriveFolderId, string dictationFilePath)
    {
      if (string.IsNullOrEmpty(dictationFilePath))
      {
        return null;
      }

      string fileName = Path.GetFileName(dictationFilePath);
      // The hierarchy is derived from the same subscription and folder, so the key has the same
      // form FillMapping stored.
      string fileHierarchy = _webDriveUtility.ConstructSubfolderHierarchy(subscriptionId, webDriveFolderId,
                                                                          dictationFilePath);

      CacheItem cachedItem = null;
      // On a miss TryGetValue leaves cachedItem null, which is returned.
      _localCacheDictationsList.TryGetValue(CreateDictationFileKey(fileName, fileHierarchy), out cachedItem);
      return cachedItem;
    }

    private string CreateDictationFileKey(string fileName, string subfolderHierarchy)
    {
      // Example: "Memo.XML" in hierarchy "Sub" gives "memo.xml_sub".
      return (fileName + "_" + subfolderHierarchy).ToLower();
    }
  }
}
