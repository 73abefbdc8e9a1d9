/*
 * Builds the entity rows stored in the cache from the info objects callers pass, and turns rows
 * back into info objects. Each factory copies the four identifying fields: file name, hierarchy,
 * folder id and subscription id. The dictation id comes from the info for a dirty row, and from a
 * parameter for the New and before-update rows. The reverse conversions rebuild a
 * CacheItemInfoWithHash, and the comparer groups the rows of one dictation.
 */
using System;
using System.Collections.Generic;
using SpExec.WebDrive.LocalCache.Model;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;

namespace SpExec.WebDrive.LocalCache.Helpers {
    /// <summary>
    /// Conversions between the cache rows and the info objects handed to callers.
    /// </summary>
    public static class CacheItemExtensions {
        /// <summary>
        /// The row keeps the info's own dictation id and leaves Hash and Operation null, so it
        /// carries no pending operation; IsNewlyArrived is set to false explicitly rather than left
        /// null.
        /// </summary>
        public static CacheItem CreateDirtyCacheItem(this CacheItemInfo cacheItemInfo) {
            return new CacheItem {
                DictationId = cacheItemInfo.DictationId,
                FileName = cacheItemInfo.FileName,
                Hierarchy = cacheItemInfo.Hierarchy,
                WebDriveFolderId = cacheItemInfo.WebDriveFolderId,
                SubscriptionId = cacheItemInfo.SubscriptionId,
                IsDirty = true,
                IsNewlyArrived = false
            };
        }

        /// <summary>
        /// Operation is stored as the byte value of New (0) with IsDirty false, and the dictationId
        /// parameter replaces the id inside the info.
        /// </summary>
        public static CacheItem CreateCacheItemWithNewOperation(this CacheItemInfo cacheItemInfo,
            Guid dictationId, byte[] hash, bool setNewlyArrivedFlag, bool isBackgroundProcessed) {
            return new CacheItem {
                DictationId = dictationId,
                FileName = cacheItemInfo.FileName,
                Hierarchy = cacheItemInfo.Hierarchy,
                WebDriveFolderId = cacheItemInfo.WebDriveFolderId,
                SubscriptionId = cacheItemInfo.SubscriptionId,
                Hash = hash,
                Operation = (byte)CacheItemOperation.New,
                IsDirty = false,
                IsNewlyArrived = setNewlyArrivedFlag,
                IsBackgroundProcessed = isBackgroundProcessed
            };
        }

        public static OldCacheItemBeforeUpdate CreateOldCacheItemBeforeUpdate(
            this CacheItemInfo cacheItemInfo, Guid dictationId, byte[] hash) {
            return new OldCacheItemBeforeUpdate {
                DictationId = dictationId,
                FileName = cacheItemInfo.FileName,
                Hierarchy = cacheItemInfo.Hierarchy,
                WebDriveFolderId = cacheItemInfo.WebDriveFolderId,
                SubscriptionId = cacheItemInfo.SubscriptionId,
                Hash = hash
            };
        }

        /// <summary>
        /// The byte? Operation is cast to CacheItemOperation?, so null stays null and a stored 1
        /// reads back as Update. The dictation id goes last in the CacheItemInfoWithHash
        /// constructor.
        /// </summary>
        public static CacheItemChangeInfo GetItemChangeInfoFromCacheItem(this CacheItem item) {
            return new CacheItemChangeInfo(
                new CacheItemInfoWithHash(item.FileName, item.Hierarchy, item.WebDriveFolderId,
                    item.SubscriptionId, item.Hash, item.DictationId),
                (CacheItemOperation?)item.Operation);
        }

        public static CacheItemInfoWithHash GetCacheItemInfoFromCacheItem(
            this OldCacheItemBeforeUpdate item) {
            return new CacheItemInfoWithHash(item.FileName, item.Hierarchy, item.WebDriveFolderId,
                item.SubscriptionId, item.Hash, item.DictationId);
        }

        /// <summary>
        /// Reuses the row conversion and drops its operation. item.CacheItem must be set, and
        /// ExtraInfo01 becomes ExtraInfo.
        /// </summary>
        public static CacheItemInfoToUpload GetItemInfoFromCacheItemToUpload(
            this CacheItemToUpload item) {
            return new CacheItemInfoToUpload(
                item.CacheItem.GetItemChangeInfoFromCacheItem().CacheItemInfoWithHash,
                item.AccountName, item.QueuedTime, item.Priority, item.ExtraInfo01);
        }

        public static string GetSoundFileName(this CacheItem item) {
            return item.FileName.GetSoundFileNameOfDictationFile();
        }
    }

    /// <summary>
    /// Cache items are equal when they belong to the same dictation: same sound file name
    /// (ignoring case), hierarchy, folder and subscription.
    /// </summary>
    public class CacheItemByDictationComparer : IEqualityComparer<CacheItem> {
        /// <summary>
        /// Neither argument may be null. Because sound file names are compared, rows whose FileName
        /// values differ are still equal when GetSoundFileNameOfDictationFile maps them to the same
        /// name.
        /// </summary>
        public bool Equals(CacheItem x, CacheItem y) {
            return String.Equals(x.GetSoundFileName(), y.GetSoundFileName(),
                       StringComparison.OrdinalIgnoreCase) &&
                   String.Equals(x.Hierarchy, y.Hierarchy, StringComparison.OrdinalIgnoreCase) &&
                   x.WebDriveFolderId == y.WebDriveFolderId &&
                   x.SubscriptionId == y.SubscriptionId;
        }

        /// <summary>
        /// Hierarchy is left out of the hash, which stays consistent with Equals: rows that differ
        /// only in hierarchy share a hash code, and Equals still tells them apart.
        /// </summary>
        public int GetHashCode(CacheItem obj) {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(obj.GetSoundFileName()) ^
                   obj.WebDriveFolderId.GetHashCode() ^ obj.SubscriptionId;
        }
    }
}
