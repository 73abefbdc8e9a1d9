using System;
using System.Collections.Generic;
using System.Data.EntityClient;
using System.Data.SqlServerCe;
using System.Linq;

namespace SpExec.WebDrive.LocalCache.Model {
    /// <summary>
    /// The local cache context in the object-context style the repository uses: it opens its own
    /// connection from the provider part of an entity connection string, loads the three tables,
    /// tracks added, deleted and changed rows, and writes them in one transaction on SaveChanges.
    /// </summary>
    public class Entities : IDisposable {
        private readonly SqlCeConnection _Connection;

        public Entities(string connectionString) {
            _Connection = new SqlCeConnection(
                new EntityConnectionStringBuilder(connectionString).ProviderConnectionString);
            _Connection.Open();
            CacheItems = new ObjectSet<CacheItem>(_Connection);
            CacheItemToUploads = new ObjectSet<CacheItemToUpload>(_Connection);
            OldCacheItemBeforeUpdates = new ObjectSet<OldCacheItemBeforeUpdate>(_Connection);
            foreach (var itemToUpload in CacheItemToUploads) {
                itemToUpload.CacheItem =
                    CacheItems.FirstOrDefault(i => i.DictationId == itemToUpload.DictationId);
            }
        }

        public ObjectSet<CacheItem> CacheItems { get; private set; }

        public ObjectSet<CacheItemToUpload> CacheItemToUploads { get; private set; }

        public ObjectSet<OldCacheItemBeforeUpdate> OldCacheItemBeforeUpdates { get; private set; }

        public int SaveChanges() {
            // A deleted cache item takes its upload queue entry with it.
            foreach (var item in CacheItems.Deleted) {
                if (item.CacheItemToUpload != null &&
                    CacheItemToUploads.Contains(item.CacheItemToUpload)) {
                    CacheItemToUploads.DeleteObject(item.CacheItemToUpload);
                }
            }
            int count = 0;
            using (var transaction = _Connection.BeginTransaction()) {
                count += CacheItemToUploads.SaveDeleted(transaction);
                count += OldCacheItemBeforeUpdates.SaveDeleted(transaction);
                count += CacheItems.SaveDeleted(transaction);
                count += CacheItems.SaveChanged(transaction);
                count += CacheItemToUploads.SaveChanged(transaction);
                count += OldCacheItemBeforeUpdates.SaveChanged(transaction);
                count += CacheItems.SaveAdded(transaction);
                count += CacheItemToUploads.SaveAdded(transaction);
                count += OldCacheItemBeforeUpdates.SaveAdded(transaction);
                transaction.Commit();
            }
            CacheItems.AcceptChanges();
            CacheItemToUploads.AcceptChanges();
            OldCacheItemBeforeUpdates.AcceptChanges();
            return count;
        }

        public void Dispose() {
            _Connection.Dispose();
        }
    }
}
