/*
 * Holds immutable value objects that identify cached files. CacheItemInfoWithoutId names a file by
 * its four identifying fields, CacheItemInfo adds the dictation id and CacheItemInfoWithHash adds
 * the hash, each passing its values up through the base constructor. CacheItemChangeInfo and
 * CacheItemInfoToUpload wrap a CacheItemInfoWithHash with a pending operation or with queue data,
 * and the two enums give the operation codes and the queue states.
 */
using System;

namespace SpExec.WebDrive.LocalCache.Model {
    /// <summary>
    /// Identifies a cached file by name, subfolder hierarchy, WebDrive folder and subscription.
    /// </summary>
    public class CacheItemInfoWithoutId {
        public CacheItemInfoWithoutId(string fileName, string hierarchy, Guid webDriveFolderId,
            int subscriptionId) {
            FileName = fileName;
            Hierarchy = hierarchy;
            WebDriveFolderId = webDriveFolderId;
            SubscriptionId = subscriptionId;
        }

        public string FileName { get; private set; }
        public string Hierarchy { get; private set; }
        public Guid WebDriveFolderId { get; private set; }
        public int SubscriptionId { get; private set; }

        /// <summary>
        /// Also forms the message of CacheItemNotFoundException: the four fields joined by a comma
        /// and a space, e.g. memo.dss, A\B, then the folder id, then 7.
        /// </summary>
        public override string ToString() {
            return String.Format("{0}, {1}, {2}, {3}", FileName, Hierarchy, WebDriveFolderId,
                SubscriptionId);
        }
    }

    public class CacheItemInfo : CacheItemInfoWithoutId {
        public CacheItemInfo(Guid dictationId, string fileName, string hierarchy,
            Guid webDriveFolderId, int subscriptionId)
            : base(fileName, hierarchy, webDriveFolderId, subscriptionId) {
            DictationId = dictationId;
        }

        public Guid DictationId { get; private set; }
    }

    public class CacheItemInfoWithHash : CacheItemInfo {
        /// <summary>
        /// Unlike CacheItemInfo, the dictation id comes last here, after the hash.
        /// </summary>
        public CacheItemInfoWithHash(string fileName, string hierarchy, Guid webDriveFolderId,
            int subscriptionId, byte[] hash, Guid dictationId)
            : base(dictationId, fileName, hierarchy, webDriveFolderId, subscriptionId) {
            Hash = hash;
        }

        public byte[] Hash { get; private set; }
    }

    /// <summary>
    /// A cached file with its pending operation (null when there is none).
    /// </summary>
    public class CacheItemChangeInfo {
        public CacheItemChangeInfo(CacheItemInfoWithHash cacheItemInfoWithHash,
            CacheItemOperation? operation) {
            CacheItemInfoWithHash = cacheItemInfoWithHash;
            Operation = operation;
        }

        public CacheItemInfoWithHash CacheItemInfoWithHash { get; private set; }
        /// <summary>
        /// It is read from the stored byte by a cast, so a value outside 0 to 2 would still come
        /// through as an unnamed enum value.
        /// </summary>
        public CacheItemOperation? Operation { get; private set; }
    }

    /// <summary>
    /// An upload queue entry with the file it queues.
    /// </summary>
    public class CacheItemInfoToUpload {
        public CacheItemInfoToUpload(CacheItemInfoWithHash cacheItemInfo, string accountName,
            DateTime queuedTime, byte priority, string extraInfo) {
            CacheItemInfo = cacheItemInfo;
            AccountName = accountName;
            QueuedTime = queuedTime;
            Priority = priority;
            ExtraInfo = extraInfo;
        }

        public CacheItemInfoWithHash CacheItemInfo { get; private set; }
        public string AccountName { get; private set; }
        public DateTime QueuedTime { get; private set; }
        public byte Priority { get; private set; }
        public string ExtraInfo { get; private set; }
    }

    /// <summary>
    /// Pending operation of a cache item, stored in CacheItem.Operation.
    /// </summary>
    public enum CacheItemOperation : byte {
        /// <summary>
        /// These numbers are what CacheItem.Operation stores, so renumbering them would change the
        /// meaning of existing rows.
        /// </summary>
        New = 0,
        Update = 1,
        Delete = 2
    }

    /// <summary>
    /// The Worklist's callers name "not queued" None and NotInQueue as well.
    /// </summary>
    public enum CacheItemStateInUploadQueue {
        NotInUploadQueue,
        /// <summary>
        /// Both aliases equal NotInUploadQueue (0), so a switch cannot list them as separate cases.
        /// </summary>
        None = NotInUploadQueue,
        NotInQueue = NotInUploadQueue,
        NewOrUpdateWaitingForUpload,
        DeleteWaitingForUpload,
        ExistsOnServer
    }
}
