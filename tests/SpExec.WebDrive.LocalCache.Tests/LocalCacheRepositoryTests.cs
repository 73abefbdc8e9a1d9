/*
 * Exercises LocalCacheRepository against a SQL Server Compact database created under a new
 * temporary folder for each test instance. The constructor registers a path provider for that
 * folder with ObjectFactory, and the initialization test checks that the database file appears at
 * that provider's path. Dispose releases the repository and deletes the folder. Tests call
 * Initialize, or build and initialize the repository themselves, before using it. They then move
 * items through pending New, Update and Delete operations, commit or undo, the upload queue and
 * clean-up, and read results back through GetCacheItem.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using SpExec.WebDrive.LocalCache.Exceptions;
using SpExec.WebDrive.LocalCache.Helpers;
using SpExec.WebDrive.LocalCache.Model;
using SpExec.WebDrive.LocalCache.Repositories;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Core;

namespace SpExec.WebDrive.LocalCache.Tests
{
    /// <summary>
    /// LocalCacheRepository on a database in a temporary folder.
    /// </summary>
    public class LocalCacheRepositoryTests : IDisposable
    {
        /// <summary>
        /// Static, so every item built by Info carries this folder id, and the upload-queue and
        /// folder queries can be handed it back.
        /// </summary>
        private static readonly Guid Folder = Guid.NewGuid();
        /// <summary>
        /// A unique folder per test instance, so tests never share a database file; Dispose deletes
        /// it recursively.
        /// </summary>
        private readonly string _Dir = Path.Combine(Path.GetTempPath(), "lc" + Guid.NewGuid().ToString("N"));
        private readonly LocalCacheFolderPathProvider _Paths;
        /// <summary>
        /// Not readonly: it is set by Initialize or by a test itself, and stays null in tests that
        /// never create it, which the null-conditional call in Dispose allows for.
        /// </summary>
        private LocalCacheRepository _Repo;
        /// <summary>
        /// The .xml's id also serves as the dictation id passed to ExecuteCacheItemOperation,
        /// UndoCacheItemOperations and the upload-queue calls.
        /// </summary>
        private readonly Guid _SoundId = Guid.NewGuid(), _XmlId = Guid.NewGuid();
        /// <summary>
        /// Filled from UploadQueueItemsDeleted; tests call Single() on it, so exactly one deleted
        /// item must have been reported by then.
        /// </summary>
        private readonly List<CacheItemInfo> _Deleted = new List<CacheItemInfo>();

        public LocalCacheRepositoryTests()
        {
            // Registered before any repository is built, since LocalCacheRepository is constructed
            // without arguments.
            _Paths = new LocalCacheFolderPathProvider(_Dir);
            ObjectFactory.RegisterInstance(_Paths);
        }

        public void Dispose()
        {
            // The repository is disposed before its folder is removed.
            _Repo?.Dispose();
            Directory.Delete(_Dir, true);
        }

        private void Initialize()
        {
            _Repo = new LocalCacheRepository();
            // Subscribed before Initialize; only the items are recorded and the second event
            // argument is ignored.
            _Repo.UploadQueueItemsDeleted += (items, extra) => _Deleted.AddRange(items);
            _Repo.Initialize();
        }

        /// <summary>
        /// Every item gets hierarchy "A", the shared Folder and 7, the value the migration test's
        /// insert writes to SubscriptionId and that the subscription queries are called with.
        /// </summary>
        private static CacheItemInfo Info(Guid id, string name) => new CacheItemInfo(id, name, "A", Folder, 7);

        /// <summary>
        /// A fresh CacheItemInfo is built on each read; Sound and Xml are the two files of one
        /// dictation.
        /// </summary>
        private CacheItemInfo Sound => Info(_SoundId, "Memo.dss");
        private CacheItemInfo Xml => Info(_XmlId, "Memo.dss.xml");

        private byte[] HashOf(CacheItemInfo info) => _Repo.GetCacheItem(info).CacheItemInfoWithHash.Hash;
        /// <summary>
        /// A null Operation means the item has no pending operation.
        /// </summary>
        private CacheItemOperation? OperationOf(CacheItemInfo info) => _Repo.GetCacheItem(info).Operation;

        /// <summary>A dictation (sound file and its .xml) known to the server, with no pending operation.</summary>
        private void AddSyncedDictation()
        {
            // Both files start with a New operation and hashes 1 and 2; the undo test expects hash
            // 2 of the .xml back after rolling back an update.
            _Repo.AddCacheItemWithNewOperation(Sound, new byte[] { 1 }, false, false);
            _Repo.AddCacheItemWithNewOperation(Xml, new byte[] { 2 }, false, false);
            // A commit under the .xml's id clears the New operations of both files, leaving them
            // with no pending operation.
            _Repo.ExecuteCacheItemOperation(_XmlId, new[] { Sound, Xml });
        }

        /// <summary>Runs SQL on a database file through the SQL Server Compact stand-in.</summary>
        private static void Sql(string file, params string[] commands)
        {
            // Each call opens a connection of its own, and the using block closes it before the
            // method returns.
            using (var connection = new SqlCeConnection("Data Source=" + file))
            {
                connection.Open();
                foreach (var command in commands)
                {
                    // Each command runs on its own, in the given order and without a transaction,
                    // so if one fails, the earlier ones stay applied.
                    new SqlCeCommand(command, connection).ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Members called before Initialize throw LocalCacheRepositoryNotInitializedException;
        /// afterwards an empty database exists, with no items and no dirty item.
        /// </summary>
        [Fact]
        public void Initialize_CreatesEmptyDatabase_AndMembersNeedIt()
        {
            _Repo = new LocalCacheRepository();
            Assert.Throws<LocalCacheRepositoryNotInitializedException>(() => _Repo.DoesCacheItemExist(Sound));
            _Repo.Initialize();
            Assert.True(File.Exists(_Paths.GetLocalCacheDbFilePath()));
            Assert.False(_Repo.DoesCacheItemExist(Sound));
            Assert.Null(_Repo.GetDirtyCacheItem());
        }

        [Fact]
        public void Initialize_MigratesVersion80File()
        {
            // A version 80 file: the current tables without the columns that 86 and 100 added.
            var v80 = _Paths.GetLocalCacheDbFilePathVersion80();
            // Created here because the file is written before any Initialize call.
            Directory.CreateDirectory(_Dir);
            // Copied from the database embedded in the repository's assembly, which has the
            // current tables.
            using (var template = typeof(LocalCacheRepository).Assembly.GetManifestResourceStream(
                       "SpExec.WebDrive.LocalCache.Resources.LocalCache.sdf"))
            using (var file = File.Create(v80))
            {
                template.CopyTo(file);
            }
            // These two dropped columns are what the migration has to restore; the end of the test
            // uses both of them.
            Sql(v80, "ALTER TABLE CacheItem DROP COLUMN BeginUploadStarted",
                     "ALTER TABLE CacheItemToUpload DROP COLUMN ExtraInfo01");
            using (var connection = new SqlCeConnection("Data Source=" + v80))
            {
                connection.Open();
                // One .xml row with hash 9; reading hash 9 after Initialize shows that the old
                // data was carried over instead of a new empty database being created.
                var insert = new SqlCeCommand("insert into CacheItem (DictationId, FileName, Hierarchy, " +
                    "WebDriveFolderId, SubscriptionId, Hash, IsDirty, IsNewlyArrived, IsBackgroundProcessed) " +
                    "values (@id, 'Memo.dss.xml', 'A', @folder, 7, @hash, 0, 0, 0)", connection);
                insert.Parameters.Add(new SqlCeParameter("@id", _XmlId));
                insert.Parameters.Add(new SqlCeParameter("@folder", Folder));
                insert.Parameters.Add(new SqlCeParameter("@hash", new byte[] { 9 }));
                insert.ExecuteNonQuery();
            }

            Initialize();

            Assert.Equal(new byte[] { 9 }, HashOf(Xml));
            // Initialize must leave all three files in the folder; the assertion message names the
            // missing one.
            foreach (var name in new[] { "WebDriveLocalCache_Pre_86.sdf", "WebDriveLocalCache_Pre_100.sdf", "WebDriveLocalCache_Pre_101.sdf" })
            {
                Assert.True(File.Exists(Path.Combine(_Dir, name)), name);
            }
            // The columns added by the migration are in use.
            _Repo.SetBeginUploadStartedOfCacheItem(Xml, DateTime.Now);
            // Writes and reads ExtraInfo through the upload queue, whose table lost ExtraInfo01
            // above.
            _Repo.AddCacheItemOfDictationToUploadQueue(_XmlId, "anna", DateTime.Now, 1, "extra");
            Assert.Equal("extra", _Repo.GetUploadQueueContent(7, "anna", null).Single().ExtraInfo);
        }

        /// <summary>
        /// A version 80 file that is not a database does not stop Initialize: the repository starts
        /// empty and the broken file is left in place.
        /// </summary>
        [Fact]
        public void Initialize_FallsBackToEmptyDatabase_WhenOldFileIsBroken()
        {
            Directory.CreateDirectory(_Dir);
            File.WriteAllText(_Paths.GetLocalCacheDbFilePathVersion80(), "not a database");
            Initialize();
            Assert.False(_Repo.DoesCacheItemExist(Xml));
            Assert.True(File.Exists(_Paths.GetLocalCacheDbFilePathVersion80()));
        }

        [Fact]
        public void TwoPhaseAddAndUpdate_RecordsOperations()
        {
            Initialize();
            // Start marks the item dirty, and GetDirtyCacheItem reports it until Finish is called.
            Assert.True(_Repo.StartAddOrUpdateCacheItemIfItHasNoOperation(Xml));
            Assert.Equal("Memo.dss.xml", _Repo.GetDirtyCacheItem().FileName);
            // Only one registration may be in progress.
            Assert.Throws<InvalidOperationException>(() => _Repo.StartAddOrUpdateCacheItemIfItHasNoOperation(Sound));
            _Repo.FinishAddOrUpdateCacheItem(Xml, new byte[] { 2 });
            Assert.Null(_Repo.GetDirtyCacheItem());
            // A second Finish throws, because no registration is in progress any more.
            Assert.Throws<InvalidOperationException>(() => _Repo.FinishAddOrUpdateCacheItem(Xml, new byte[] { 2 }));

            _Repo.AddCacheItemWithNewOperation(Sound, new byte[] { 1 }, false, false);
            Assert.Equal(CacheItemOperation.New, OperationOf(Sound));
            // An item that has a pending New operation makes Start return false.
            Assert.False(_Repo.StartAddOrUpdateCacheItemIfItHasNoOperation(Sound));

            // Update of a file with no pending operation keeps a backup of its old state.
            _Repo.StartAddOrUpdateCacheItemIfItHasNoOperation(Xml);
            // The sound file reads as newly arrived while the .xml registration runs and no longer
            // does after SetUpdateOperation; the test pins this order of calls.
            Assert.True(_Repo.GetCacheItemNewlyArrivedValue(Sound));
            _Repo.FinishAddOrUpdateCacheItem(Xml, new byte[] { 3 });
            // The update carries hash 4, while the backup that GetOldCacheItemBeforeUpdate returns
            // keeps the hash 3 stored by Finish.
            _Repo.SetUpdateOperation(Xml, new CacheItemInfoWithHash("Memo.dss.xml", "A", Folder, 7, new byte[] { 4 }, _XmlId), false);
            Assert.Equal(CacheItemOperation.Update, OperationOf(Xml));
            Assert.Equal(new byte[] { 3 }, _Repo.GetOldCacheItemBeforeUpdate(_XmlId).Hash);
            Assert.False(_Repo.GetCacheItemNewlyArrivedValue(Sound));
            // A delete is refused while an update is pending on the same item.
            Assert.Throws<InvalidOperationException>(() => _Repo.SetDeleteOperation(Xml));

            // Deleting a file the server never had removes it at once.
            _Repo.SetDeleteOperation(Sound);
            Assert.False(_Repo.DoesCacheItemExist(Sound));
            // The immediate removal is reported through UploadQueueItemsDeleted.
            Assert.Equal("Memo.dss", _Deleted.Single().FileName);
        }

        [Fact]
        public void ExecuteCacheItemOperation_CommitsPendingOperations()
        {
            Initialize();
            AddSyncedDictation();
            Assert.Null(OperationOf(Sound));

            // One dictation with an update on the .xml and a delete on the sound file; a single
            // commit under the .xml's id applies both.
            _Repo.SetUpdateOperation(Xml, new CacheItemInfoWithHash("Memo.dss.xml", "A", Folder, 7, new byte[] { 5 }, _XmlId), false);
            _Repo.SetDeleteOperation(Sound);
            Assert.Equal(CacheItemOperation.Delete, OperationOf(Sound));
            _Repo.ExecuteCacheItemOperation(_XmlId, new[] { Sound, Xml });

            Assert.False(_Repo.DoesCacheItemExist(Sound));
            Assert.Equal("Memo.dss", _Deleted.Single().FileName);
            Assert.Null(OperationOf(Xml));
            // The update's hash 5 becomes the item's hash, and the backup is gone.
            Assert.Equal(new byte[] { 5 }, HashOf(Xml));
            Assert.Throws<CacheItemNotFoundException>(() => _Repo.GetOldCacheItemBeforeUpdate(_XmlId));
            // Committing again with the already deleted sound file throws
            // CacheItemNotFoundException.
            Assert.Throws<CacheItemNotFoundException>(() => _Repo.ExecuteCacheItemOperation(_XmlId, new[] { Sound }));
        }

        [Fact]
        public void UndoCacheItemOperations_RollsBack()
        {
            Initialize();
            AddSyncedDictation();
            // The update also renames the .xml, so after it the item is found under the new name
            // with the same id.
            _Repo.SetUpdateOperation(Xml, new CacheItemInfoWithHash("Renamed.dss.xml", "A", Folder, 7, new byte[] { 5 }, _XmlId), false);
            _Repo.SetDeleteOperation(Sound);
            var newSound = Info(Guid.NewGuid(), "Other.dss");
            var newXml = Info(Guid.NewGuid(), "Other.dss.xml");
            _Repo.AddCacheItemWithNewOperation(newSound, new byte[] { 6 }, false, false);
            _Repo.AddCacheItemWithNewOperation(newXml, new byte[] { 7 }, false, false);
            // Only the new .xml is marked as upload started, which the undo below treats
            // differently from the new sound file.
            _Repo.SetBeginUploadStartedOfCacheItem(newXml, DateTime.Now);

            // The undo is given the items as they are now, so the renamed item stands in for the
            // .xml.
            var renamed = Info(_XmlId, "Renamed.dss.xml");
            _Repo.UndoCacheItemOperations(_XmlId, new[] { renamed, Sound });
            _Repo.UndoCacheItemOperations(newXml.DictationId, new[] { newSound, newXml });

            // The update is restored from its backup, the delete is dropped.
            Assert.Equal(new byte[] { 2 }, HashOf(Xml));
            // Restoring the backup under the old name leaves no row under the new name.
            Assert.False(_Repo.DoesCacheItemExist(renamed));
            Assert.Null(OperationOf(Xml));
            Assert.Null(OperationOf(Sound));
            // An unfinished new sound file is removed and reported; the new .xml stays.
            Assert.False(_Repo.DoesCacheItemExist(newSound));
            Assert.Equal("Other.dss", _Deleted.Single().FileName);
            Assert.Null(OperationOf(newXml));
        }

        [Fact]
        public void UploadQueue_AddStateContentRemove()
        {
            Initialize();
            var added = new List<CacheItemInfoToUpload>();
            _Repo.UploadQueueItemAdded += added.Add;
            _Repo.AddCacheItemWithNewOperation(Sound, new byte[] { 1 }, false, false);
            _Repo.AddCacheItemWithNewOperation(Xml, new byte[] { 2 }, false, false);
            // Before any queueing, both files form one pending dictation for subscription 7.
            Assert.Equal(CacheItemStateInUploadQueue.NotInUploadQueue, _Repo.GetCacheItemStateInUploadQueue(Xml));
            Assert.Equal(new[] { "Memo.dss", "Memo.dss.xml" },
                _Repo.GetPendingDictationCacheItemsNotInUploadQueue(7, false, false).Single()
                     .Select(i => i.CacheItemInfoWithHash.FileName).OrderBy(n => n));

            _Repo.AddCacheItemOfDictationToUploadQueue(_XmlId, "anna", DateTime.Now, 2, null);
            // Queueing the same dictation twice raises UploadQueueItemAdded only once, for the
            // .xml.
            _Repo.AddCacheItemOfDictationToUploadQueue(_XmlId, "anna", DateTime.Now, 2, null);
            Assert.Equal("Memo.dss.xml", added.Single().CacheItemInfo.FileName);
            // Once the dictation is queued, the query returns null rather than an empty list.
            Assert.Null(_Repo.GetPendingDictationCacheItemsNotInUploadQueue(7, false, false));
            Assert.Equal(CacheItemStateInUploadQueue.NewOrUpdateWaitingForUpload, _Repo.GetCacheItemStateInUploadQueue(Xml));
            // A different id and an upper-case name still give the queued state.
            Assert.Equal(CacheItemStateInUploadQueue.NewOrUpdateWaitingForUpload,
                _Repo.GetCacheItemStateInUploadQueue(Info(Guid.Empty, "MEMO.DSS.XML")));
            // Another user sees nothing for subscription 7, but when folder ids are given, the
            // entry is found even for another user and subscription.
            Assert.Empty(_Repo.GetUploadQueueContent(7, "bob", null));
            Assert.Single(_Repo.GetUploadQueueContent(8, "bob", new[] { Folder }));
            Assert.Equal(_XmlId, _Repo.GetDictationIdOfCacheItem(Xml));

            // A queued New leaves the queue when the file exists only locally.
            _Repo.RemoveDictationFromUploadQueueIfExistsOnlyLocally(Xml);
            Assert.Empty(_Repo.GetUploadQueueContent(7, "anna", null));
            // The removal is reported through UploadQueueItemsDeleted with the .xml item.
            Assert.Equal("Memo.dss.xml", _Deleted.Single().FileName);

            // Once uploaded, the entry shows the file is on the server.
            _Repo.ExecuteCacheItemOperation(_XmlId, new[] { Sound, Xml });
            // After the commit, queueing again gives ExistsOnServer instead of
            // NewOrUpdateWaitingForUpload.
            _Repo.AddCacheItemOfDictationToUploadQueue(_XmlId, "anna", DateTime.Now, 2, null);
            Assert.Equal(CacheItemStateInUploadQueue.ExistsOnServer, _Repo.GetCacheItemStateInUploadQueue(Xml));
            // A queued update waits for upload as a new file does.
            _Repo.SetUpdateOperation(Xml, new CacheItemInfoWithHash("Memo.dss.xml", "A", Folder, 7, new byte[] { 3 }, _XmlId), false);
            Assert.Equal(CacheItemStateInUploadQueue.NewOrUpdateWaitingForUpload, _Repo.GetCacheItemStateInUploadQueue(Xml));
            // Removing by dictation id takes the item out of the queue even though its update is
            // still pending.
            _Repo.RemoveCacheItemOfDictationFromUploadQueue(_XmlId);
            Assert.Equal(CacheItemStateInUploadQueue.NotInUploadQueue, _Repo.GetCacheItemStateInUploadQueue(Xml));
        }

        [Fact]
        public void CleanUp_DuplicatesAndOrphanedBackups()
        {
            Initialize();
            AddSyncedDictation();
            _Repo.SetUpdateOperation(Xml, new CacheItemInfoWithHash("Memo.dss.xml", "A", Folder, 7, new byte[] { 5 }, _XmlId), false);
            // A backup whose item still has its pending update is kept.
            _Repo.DeleteOrphanedOldCacheItems();
            Assert.NotNull(_Repo.GetOldCacheItemBeforeUpdate(_XmlId));

            // A row replaced while its update was pending leaves its backup orphaned.
            _Repo.AddCacheItemWithNewOperation(Xml, new byte[] { 2 }, false, false);
            Assert.NotNull(_Repo.GetOldCacheItemBeforeUpdate(_XmlId));
            // Only now, with the row replaced, does the clean-up remove the backup.
            _Repo.DeleteOrphanedOldCacheItems();
            Assert.Throws<CacheItemNotFoundException>(() => _Repo.GetOldCacheItemBeforeUpdate(_XmlId));

            // The sound item given here is removed, and only the .xml remains among the items of
            // subscription 7 in Folder.
            _Repo.DeleteDuplicatedCacheItems(Sound);
            Assert.False(_Repo.DoesCacheItemExist(Sound));
            Assert.Equal(new[] { "Memo.dss.xml" }, _Repo.GetCacheItemsForFolder(7, Folder).Select(i => i.FileName));
        }
    }
}
