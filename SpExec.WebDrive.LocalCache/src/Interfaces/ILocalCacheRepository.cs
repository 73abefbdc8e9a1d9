/*
 * Declares the contract of the cache repository: Initialize first, then operations on single
 * cached files identified by a CacheItemInfoWithoutId or a CacheItemInfo, lookups by dictation id,
 * and management of the upload queue with two events. Pending New, Update and Delete operations
 * are set, executed or undone, and before-update snapshots are read back as CacheItemInfoWithHash.
 */
using System;
using System.Collections.Generic;
using SpExec.WebDrive.LocalCache.Model;

namespace SpExec.WebDrive.LocalCache.Interfaces {
    /// <summary>
    /// The cloud client's local cache bookkeeping: cached files, their pending operations and the
    /// upload queue. Every member except Dispose needs Initialize to have run first.
    /// </summary>
    public interface ILocalCacheRepository : IDisposable {
        /// <summary>
        /// Subscribers receive the queued entry with its file identity, account, queue time,
        /// priority and extra text.
        /// </summary>
        event Action<CacheItemInfoToUpload> UploadQueueItemAdded;
        event Action<CacheItemInfo[], string> UploadQueueItemsDeleted;

        void Initialize();
        bool StartAddOrUpdateCacheItemIfItHasNoOperation(CacheItemInfo cacheItemInfo);
        void FinishAddOrUpdateCacheItem(CacheItemInfo cacheItemInfo, byte[] hash);
        void DeleteCacheItem(Guid? dictationId, CacheItemInfoWithoutId cacheItemId);
        void AddCacheItemWithNewOperation(CacheItemInfo cacheItemInfo, byte[] hash,
            bool setNewlyArrivedFlag, bool isBackgroundProcessed);
        void SetUpdateOperation(CacheItemInfo sourceCacheItemInfo,
            CacheItemInfoWithHash targetCacheItemInfo, bool isBackgroundProcessed);
        void SetDeleteOperation(CacheItemInfo cacheItemId);
        void ExecuteCacheItemOperation(Guid? dictationId, CacheItemInfo[] cacheItemIdArray);
        void UndoCacheItemOperations(Guid dictationId, CacheItemInfo[] cacheItemIdArray);
        IEnumerable<CacheItem> GetCacheItemsForFolder(int subsId, Guid folderId, string postfix = null);
        CacheItemChangeInfo GetCacheItem(CacheItemInfoWithoutId cacheItemId);
        /// <summary>
        /// The two overloads look up the before-update snapshot either by dictation id or by a
        /// CacheItemInfo.
        /// </summary>
        CacheItemInfoWithHash GetOldCacheItemBeforeUpdate(Guid dictationId);
        CacheItemInfoWithHash GetOldCacheItemBeforeUpdate(CacheItemInfo cacheItemId);
        CacheItemInfoWithHash GetOldCacheItemForCurrentlyUpdatedCacheItem(Guid? dictationId,
            CacheItemInfoWithoutId searchedCacheItemInfo);
        bool DoesCacheItemExist(CacheItemInfoWithoutId cacheItemId);
        /// <summary>
        /// Each list entry is an array of CacheItemChangeInfo, the same shape that
        /// GetCacheItemsOfDictation returns.
        /// </summary>
        List<CacheItemChangeInfo[]> GetPendingDictationCacheItemsNotInUploadQueue(
            int currentSubscriptionId, bool excludeBackgroundProcessedItems,
            bool isBackgroundProcessRunning);
        CacheItemInfoWithHash GetDirtyCacheItem();
        CacheItemChangeInfo[] GetCacheItemsOfDictation(Guid dictationId);
        CacheItemChangeInfo[] GetCacheItemsOfDictation(CacheItemInfoWithoutId cacheItemId);
        bool GetCacheItemNewlyArrivedValue(CacheItemInfoWithoutId cacheItemId);
        Guid GetDictationIdOfCacheItem(CacheItemInfoWithoutId cacheItemId);
        void UpdateHashOfPendingCacheItem(CacheItemInfo cacheItem, byte[] newHash);
        void DeleteOrphanedOldCacheItems();
        void SetBeginUploadStartedOfCacheItem(CacheItemInfo cacheItem, DateTime value);
        void DeleteDuplicatedCacheItems(CacheItemInfoWithoutId cacheItemId);
        /// <summary>
        /// The queue time, byte priority and extra text are supplied by the caller and match the
        /// fields of CacheItemInfoToUpload.
        /// </summary>
        void AddCacheItemOfDictationToUploadQueue(Guid dictationId, string accountName,
            DateTime queuedTime, byte priority, string extraInfo);
        void RemoveCacheItemOfDictationFromUploadQueue(Guid dictationId);
        void RemoveDictationFromUploadQueueIfExistsOnlyLocally(CacheItemInfoWithoutId cacheItemId);
        CacheItemInfoToUpload[] GetUploadQueueContent(int subscriptionId, string accountName,
            IEnumerable<Guid> commonFolderIds);
        /// <summary>
        /// The result may be compared against any alias of NotInUploadQueue, since None and
        /// NotInQueue share its value.
        /// </summary>
        CacheItemStateInUploadQueue GetCacheItemStateInUploadQueue(CacheItemInfo cacheItemId);
    }
}
