using System;

namespace SpExec.WebDrive.LocalCache.Model {
    /// <summary>
    /// One cached file of a WebDrive folder (table CacheItem), keyed by DictationId.
    /// </summary>
    public class CacheItem {
        private CacheItemToUpload _CacheItemToUpload;

        public Guid DictationId { get; set; }
        public string FileName { get; set; }
        public string Hierarchy { get; set; }
        public Guid WebDriveFolderId { get; set; }
        public int SubscriptionId { get; set; }
        public byte[] Hash { get; set; }
        public byte? Operation { get; set; }
        public bool? IsDirty { get; set; }
        public bool? IsNewlyArrived { get; set; }
        public bool IsBackgroundProcessed { get; set; }
        public DateTime? BeginUploadStarted { get; set; }

        /// <summary>
        /// The upload queue entry of this item, if any (one to zero-or-one by DictationId).
        /// </summary>
        public CacheItemToUpload CacheItemToUpload {
            get { return _CacheItemToUpload; }
            set {
                _CacheItemToUpload = value;
                if (value != null && value.CacheItem != this) {
                    value.CacheItem = this;
                }
            }
        }
    }

    /// <summary>
    /// An upload queue entry (table CacheItemToUpload) of a cache item.
    /// </summary>
    public class CacheItemToUpload {
        private CacheItem _CacheItem;

        public Guid DictationId { get; set; }
        public string AccountName { get; set; }
        public byte Priority { get; set; }
        public DateTime QueuedTime { get; set; }
        public string ExtraInfo01 { get; set; }

        public CacheItem CacheItem {
            get { return _CacheItem; }
            set {
                _CacheItem = value;
                if (value != null) {
                    DictationId = value.DictationId;
                    if (value.CacheItemToUpload != this) {
                        value.CacheItemToUpload = this;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The state of a cache item before a pending Update (table OldCacheItemBeforeUpdate).
    /// </summary>
    public class OldCacheItemBeforeUpdate {
        public Guid DictationId { get; set; }
        public string FileName { get; set; }
        public string Hierarchy { get; set; }
        public Guid WebDriveFolderId { get; set; }
        public int SubscriptionId { get; set; }
        public byte[] Hash { get; set; }
    }
}
