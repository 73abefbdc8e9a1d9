/*
 * Keeps a local SQL Server Compact cache of dictation files, where each row records a pending
 * operation (New, Update or Delete), a dirty flag for half-finished registrations, an optional
 * backup row holding the state before an update, and an optional upload queue entry. Initialize
 * must run first: it finds, migrates or creates the database file and then opens a shared
 * connection. Most public methods open a fresh Entity Framework context per call, find rows by
 * dictation ID or by the subscription, folder, hierarchy and file name key, change them and save
 * through EFUpdateHelper. A few methods read through the shared connection with plain SQL.
 * Removals of queued items are reported through UploadQueueItemsDeleted and additions through
 * UploadQueueItemAdded.
 */
using Zentevik.GALNENIA.SpeechExec.Core;
using SpExec.WebDrive.LocalCache.Exceptions;
using SpExec.WebDrive.LocalCache.Helpers;
using SpExec.WebDrive.LocalCache.Interfaces;
using SpExec.WebDrive.LocalCache.Model;
using System;
using System.Collections.Generic;
using System.Data.EntityClient;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;

namespace SpExec.WebDrive.LocalCache.Repositories {
    using Zentevik.GALNENIA.SpeechExec;


    /// <summary>
    /// Holds no Entity Framework context between calls; the only long-lived resource is the shared
    /// SqlCeConnection that Initialize opens and Dispose closes.
    /// </summary>
    public class LocalCacheRepository : ILocalCacheRepository, IDisposable {
        /// <summary>
        /// File system access needed to set up the database file (existence checks, copy, move,
        /// create) goes through this instance.
        /// </summary>
        IOOperation _IOOperation =
            ObjectFactory.GetInstance<IOOperation>(true);

        /// <summary>
        /// Every Entity Framework context in this class is saved through SaveChangesOfContext,
        /// never through the context directly.
        /// </summary>
        EFUpdateHelper _EFUpdateHelper = ObjectFactory.GetInstance<EFUpdateHelper>(true);

        private const String RepositoryClassName = "LocalCacheRepository";

        private const String LocalCacheModelUri = "Model.LocalCache";

        /// <summary>
        /// Namespace-qualified manifest resource name of the empty database that is copied out when
        /// no usable file is found; it must match the embedded resource exactly, or
        /// GetManifestResourceStream finds nothing.
        /// </summary>
        private const String EmbeddedDbFileResourceName =
            "SpExec.WebDrive.LocalCache.Resources.LocalCache.sdf";

        /// <summary>
        /// Path of the current database file, fixed in the constructor; each setup and migration
        /// step writes to or checks this path.
        /// </summary>
        private string _DbFilePath;

        private string _ConnectionString;

        /// <summary>
        /// Opened by OpenDbConnections during Initialize and used only by the raw SQL query
        /// methods; Dispose closes it.
        /// </summary>
        private SqlCeConnection _SqlCeConnection;

        /// <summary>
        /// Set only as the last step of Initialize; public methods that touch the database throw
        /// LocalCacheRepositoryNotInitializedException while it is false.
        /// </summary>
        private bool _Initialized;

        /// <summary>
        /// Raised after a new upload queue entry has been saved; the handler runs on the caller's
        /// thread and its exceptions are not caught.
        /// </summary>
        public event Action<CacheItemInfoToUpload> UploadQueueItemAdded;

        /// <summary>
        /// Raised after rows or upload queue entries have been removed and saved; the second
        /// argument is the removed queue entry's ExtraInfo01, or null.
        /// </summary>
        public event Action<CacheItemInfo[], string> UploadQueueItemsDeleted;



        /// <summary>
        /// Constructor without a parameter, uses default folder provider.
        /// </summary>
        public LocalCacheRepository() {
            Trace.LogEnter(RepositoryClassName, "LocalCacheRepository");
            // The constructor only computes paths and the connection string; it never touches the
            // file, so a missing database is not noticed until Initialize.
            _DbFilePath =
                ObjectFactory.GetInstance<LocalCacheFolderPathProvider>(false).
                    GetLocalCacheDbFilePath();
            _ConnectionString = new EntityConnectionStringBuilder {
                Provider = "System.Data.SqlServerCe.4.0",
                Metadata =
                     String.Format("res://*/{0}.csdl|res://*/{0}.ssdl|res://*/{0}.msl",
                        LocalCacheModelUri),
                ProviderConnectionString = String.Format("Data Source={0};", _DbFilePath)
            }.ToString();

            Trace.Log(
                String.Format("Local cache db file path : {0}",
                               _DbFilePath));
        }


        /// <summary>
        /// Writes the embedded empty database to _DbFilePath and creates its folder first if
        /// needed. Every caller runs it through RetryableOperation.DoOperation and turns a final
        /// failure into LocalCacheRepositoryInitializationException.
        /// </summary>
        private void CopyEmptyDatabaseToAppDataFolder() {
            Trace.LogEnter(RepositoryClassName, "CopyEmptyDatabaseToAppDataFolder");
            using (var stream =
                    Assembly.GetExecutingAssembly().
                    GetManifestResourceStream(EmbeddedDbFileResourceName)) {
                var localCacheFolderPath = Path.GetDirectoryName(_DbFilePath);
                if (!_IOOperation.DirectoryExists(localCacheFolderPath)) {
                    _IOOperation.CreateDirectory(localCacheFolderPath);
                }
                _IOOperation.CreateFile(stream, _DbFilePath);
            }
        }


        private CacheItem GetCacheItem(Entities ctx, Guid dictationId) {
            Trace.LogEnter(RepositoryClassName, "GetCacheItem");
            // Returns the first row with this dictation ID, or null when there is none.
            return ctx.CacheItems.Where(i => i.DictationId == dictationId).FirstOrDefault();
        }

        /// <summary>
        /// Matches the full item key: subscription and folder IDs exactly, hierarchy and file name
        /// through case-insensitive string.Compare. The result is a query that runs only when
        /// enumerated, and it returns every matching row, which DeleteDuplicatedCacheItems relies
        /// on.
        /// </summary>
        private IQueryable<CacheItem> GetCacheItems(
            Entities ctx, CacheItemInfoWithoutId cacheItemIdentifier) {
            Trace.LogEnter(RepositoryClassName, "GetCacheItems");
            return ctx.CacheItems.Where(
                i => i.SubscriptionId == cacheItemIdentifier.SubscriptionId &&
                   i.WebDriveFolderId == cacheItemIdentifier.WebDriveFolderId &&
                   string.Compare(i.Hierarchy, cacheItemIdentifier.Hierarchy, true) == 0 &&
                   string.Compare(i.FileName, cacheItemIdentifier.FileName, true) == 0);
        }


        /// <summary>
        /// Only the first of possibly several rows with the same key is returned; duplicates are
        /// ignored here.
        /// </summary>
        private CacheItem GetCacheItem(Entities ctx, CacheItemInfoWithoutId cacheItemIdentifier) {
            Trace.LogEnter(RepositoryClassName, "GetCacheItem");
            return GetCacheItems(ctx, cacheItemIdentifier).FirstOrDefault();
        }

        private CacheItemToUpload GetCacheItemToUpload(Entities ctx, Guid dictationId) {
            Trace.LogEnter(RepositoryClassName, "GetCacheItemToUpload");
            return
                ctx.CacheItemToUploads.Where(i => i.DictationId == dictationId).FirstOrDefault();
        }

        private OldCacheItemBeforeUpdate GetOldCacheItemBeforeUpdate(
            Entities ctx, Guid dictationId) {
            Trace.LogEnter(RepositoryClassName, "GetOldCacheItemBeforeUpdate");
            return
                ctx.OldCacheItemBeforeUpdates.Where(
                    i => i.DictationId == dictationId).FirstOrDefault();
        }

        /// <summary>
        /// Applies to the backup table the same key test as GetCacheItems and returns the first
        /// match or null.
        /// </summary>
        private OldCacheItemBeforeUpdate GetOldCacheItemBeforeUpdate(
            Entities ctx, CacheItemInfoWithoutId cacheItemIdentifier) {
            Trace.LogEnter(RepositoryClassName, "GetOldCacheItemBeforeUpdate");
            return
                ctx.OldCacheItemBeforeUpdates.Where(
                    i => string.Compare(i.FileName, cacheItemIdentifier.FileName, true) == 0 &&
                    string.Compare(i.Hierarchy, cacheItemIdentifier.Hierarchy, true) == 0 &&
                    i.WebDriveFolderId == cacheItemIdentifier.WebDriveFolderId &&
                    i.SubscriptionId == cacheItemIdentifier.SubscriptionId).FirstOrDefault();
        }

        /// <summary>
        /// Builds the row with CreateCacheItemWithNewOperation, keeping the info's own DictationId,
        /// and saves at once. Because the save covers the whole context, any deletions the caller
        /// has already queued in ctx, such as the replaced row in AddCacheItemWithNewOperation, are
        /// committed in the same SaveChanges.
        /// </summary>
        private void AddCacheItemWithNewOperationToContext(
            Entities ctx, CacheItemInfo cacheItemInfo,
            byte[] newHash, bool setNewlyArrivedFlag, bool isBackgroundProcessed) {
            Trace.LogEnter(RepositoryClassName, "AddCacheItemWithNewOperationToContext");
            var newCacheItem = cacheItemInfo.CreateCacheItemWithNewOperation
                (cacheItemInfo.DictationId, newHash, setNewlyArrivedFlag, isBackgroundProcessed);

            ctx.CacheItems.AddObject(newCacheItem);
            _EFUpdateHelper.SaveChangesOfContext(ctx);
        }

        /// <summary>
        /// Completes a New operation by clearing the pending marker, the background flag and the
        /// upload start time; the row and its hash stay. Nothing is saved here, because
        /// ExecuteCacheItemOperation saves once for the whole batch.
        /// </summary>
        private void ExecuteNewOperation(Entities ctx, CacheItem item) {
            Trace.LogEnter(RepositoryClassName, "ExecuteNewOperation");
            item.Operation = null;
            item.IsBackgroundProcessed = false;
            item.BeginUploadStarted = null;
        }


        /// <summary>
        /// Completes an Update by deleting the backup row found through
        /// FindRelevantOldCacheItemBeforeUpdate, then clears the pending state. If no backup row is
        /// found, CacheItemNotFoundException escapes before the batch's SaveChanges, so no item in
        /// the batch is changed.
        /// </summary>
        private void ExecuteUpdateOperation(Entities ctx, CacheItem item, Guid? dictationId) {
            Trace.LogEnter(RepositoryClassName, "ExecuteUpdateOperation");
            var oldItem = FindRelevantOldCacheItemBeforeUpdate(ctx, dictationId,
                 new CacheItemInfo
                 (
                     item.DictationId,
                     item.FileName,
                     item.Hierarchy,
                     item.WebDriveFolderId,
                     item.SubscriptionId
                 ));
            ctx.OldCacheItemBeforeUpdates.DeleteObject(oldItem);

            item.Operation = null;
            item.IsBackgroundProcessed = false;
            item.BeginUploadStarted = null;
        }

        /// <summary>
        /// With a dictation ID, takes all items of that dictation, picks the one whose extension
        /// class (.xml, media or other) matches the searched file name, and then loads it by key in
        /// ctx. Without an ID, it loads directly by the searched key. GetCacheItemsOfDictation uses
        /// its own context. A miss at any step throws CacheItemNotFoundException.
        /// </summary>
        private CacheItem FindRelevantCacheItem(
            Entities ctx, Guid? dictationId, CacheItemInfo searchedCacheItem) {

            var searchedCacheItemInfo = (CacheItemInfoWithoutId)searchedCacheItem;
            if (dictationId != null) {
                CacheItemChangeInfo[] cacheItemChangeInfoArray =
                    GetCacheItemsOfDictation(dictationId.Value);
                if (cacheItemChangeInfoArray == null) {
                    throw new CacheItemNotFoundException(searchedCacheItemInfo);
                }
                var dictationCacheItemInfos =
                    cacheItemChangeInfoArray.Select(cacheItem => cacheItem.CacheItemInfoWithHash);
                searchedCacheItemInfo =
                   GetMatchingCacheItemByExtension(dictationCacheItemInfos.ToArray(),
                   searchedCacheItem.FileName);
                if (searchedCacheItemInfo == null) {
                    throw new CacheItemNotFoundException(searchedCacheItemInfo);
                }
            }
            CacheItem item = GetCacheItem(ctx, searchedCacheItemInfo);

            if (item == null) {
                throw new CacheItemNotFoundException(searchedCacheItemInfo);
            }
            return item;
        }

        /// <summary>
        /// If sound file exists, returns which one is not in database
        /// If xml file exists, returns the old one backed up
        /// </summary>
        private OldCacheItemBeforeUpdate FindRelevantOldCacheItemBeforeUpdate(
            Entities ctx, Guid? dictationId, CacheItemInfoWithoutId cacheItemInfo) {

            // Works in two steps: the backup info is resolved in a separate context by
            // GetOldCacheItemForCurrentlyUpdatedCacheItem, and is then reloaded by key in ctx, so
            // that the caller can delete the entity from its own context.
            var searchedCacheItemInfo = GetOldCacheItemForCurrentlyUpdatedCacheItem(dictationId, cacheItemInfo);
            if (searchedCacheItemInfo == null) {
                throw new CacheItemNotFoundException(searchedCacheItemInfo);
            }
            var oldCacheItem = GetOldCacheItemBeforeUpdate(ctx, searchedCacheItemInfo);
            if (oldCacheItem == null) {
                throw new CacheItemNotFoundException(searchedCacheItemInfo);
            }
            return oldCacheItem;
        }

        private void ExecuteDeleteOperation(Entities ctx, CacheItem item) {
            Trace.LogEnter(RepositoryClassName, "ExecuteDeleteOperation");
            // Only marks the row as deleted in ctx; the caller saves it.
            ctx.CacheItems.DeleteObject(item);
        }

        /// <summary>
        /// Collects every row of one dictation. StartsWith narrows the rows in the database, and
        /// IsMatchingDictationFile then filters them in memory. Hierarchy is compared with ==,
        /// unlike the case-insensitive key lookup. Returns null, not an empty list, when nothing
        /// matches.
        /// </summary>
        public List<CacheItem> GetCacheItemListOfDictation(Entities ctx,
            string soundFileName, string hierarchy, Guid webDriveFolderId, int subscriptionId) {
            Trace.LogEnter(RepositoryClassName, "GetCacheItemListOfDictation",
                "{0}, {1}, {2}, {3}", soundFileName, hierarchy, webDriveFolderId, subscriptionId);
            var cacheItemsOfDictation = ctx.CacheItems.Where(	
                c => c.FileName.StartsWith(soundFileName) &&
                     c.Hierarchy == hierarchy &&
                     c.WebDriveFolderId == webDriveFolderId &&
                     c.SubscriptionId == subscriptionId);

            var relevantDictationItemsList = new List<CacheItem>();
            // For sound file EasyDictate_1.DVS this keeps EasyDictate_1.DVS.xml but drops
            // EasyDictate_1.DVS.mp3.dss, which the prefix query let through.
            cacheItemsOfDictation.ToList().ForEach(ci => {
                if (IsMatchingDictationFile(ci.FileName, soundFileName)) {
                    relevantDictationItemsList.Add(ci);
                }
            });

            return relevantDictationItemsList.Count == 0 ? null : relevantDictationItemsList;
        }

        /// <summary> Checks if searched file is matching with the dictation file.
        /// The part of the searched file name after the audio file name may contain
        /// at most one dot and must not be a media extension.
        /// For eg., EasyDictate_1.DVS should not match with EasyDictate_1.DVS.mp3.dss </summary>
        /// <param name="searchedFileName"> Searched File.</param> <param name="audioFileName"> audio DictationFile.</param> 
        /// <returns> Whether Searched file is matching the audio DictationFile. 
        /// [true for matching, false otherwise].</returns>
        public virtual bool IsMatchingDictationFile(string searchedFileName, string audioFileName) {
            // The remainder is the text after the first audioFileName.Length characters, so
            // searchedFileName must be at least that long or Substring throws
            // ArgumentOutOfRangeException; callers ensure this through their StartsWith filter.
            // EasyDictate_1.DVS.xml minus EasyDictate_1.DVS leaves .xml, which has one dot and
            // passes on to the media check.
            String extension = searchedFileName.Substring(audioFileName.Length);
            //Special case: dictation files which have extensive extensions
            //(DSS as well as media extensions)
            //EasyDictate_1.DVS => should not match with EasyDictate_1.DVS.mp3.dss 
            if (extension.Count(c => c == '.') > 1) {
                return false;
            }
            //Media extensions are not allowed
            if (ExtensionConstants.fileHasMediaExtension(extension)) {
                return false;
            }

            //All other conditions satisfied => Return True
            return true;
        }

        /// <summary>
        /// Converts each matched row with GetItemChangeInfoFromCacheItem and passes a null list
        /// through as null.
        /// </summary>
        private CacheItemChangeInfo[] GetCacheItemChangeInfoArrayOfDictation(
            Entities ctx, string soundFileName, string hierarchy, Guid webDriveFolderId,
            int subscriptionId) {
            Trace.LogEnter(RepositoryClassName, "GetCacheItemChangeInfoArrayOfDictation",
                "{0}, {1}, {2}, {3}", soundFileName, hierarchy, webDriveFolderId, subscriptionId);
            var cacheItemsOfDictation =
                GetCacheItemListOfDictation(ctx, soundFileName, hierarchy, webDriveFolderId,
                subscriptionId);
            return cacheItemsOfDictation != null ?
                   cacheItemsOfDictation.ConvertAll(c => c.GetItemChangeInfoFromCacheItem())
                                        .ToArray() : null;
        }

        /// <summary>
        /// Mirrors GetCacheItemListOfDictation on the backup table, with the same prefix query and
        /// in-memory filter, and returns CacheItemInfoWithHash values or null when nothing matches.
        /// </summary>
        private CacheItemInfoWithHash[] GetOldCacheItemBeforeUpdateArrayOfDictation(
            Entities ctx, string soundFileName, string hierarchy, Guid webDriveFolderId,
            int subscriptionId) {
            Trace.LogEnter(RepositoryClassName, "GetOldCacheItemBeforeUpdateArrayOfDictation",
                "{0}, {1}, {2}, {3}", soundFileName, hierarchy, webDriveFolderId, subscriptionId);
            var oldCacheItemsOfDictation = ctx.OldCacheItemBeforeUpdates.
             Where(c => c.FileName.StartsWith(soundFileName) &&
                 c.Hierarchy == hierarchy &&
                 c.WebDriveFolderId == webDriveFolderId &&
                 c.SubscriptionId == subscriptionId);

            var relevantDictationItemsList = new List<OldCacheItemBeforeUpdate>();
            oldCacheItemsOfDictation.ToList().ForEach(oci => {
                if (IsMatchingDictationFile(oci.FileName, soundFileName)) {
                    relevantDictationItemsList.Add(oci);
                }
            });

            return relevantDictationItemsList.Count != 0 ?
                 relevantDictationItemsList.ConvertAll(c => c.GetCacheItemInfoFromCacheItem())
            .                        ToArray() : null;
        }

        /// <summary>
        /// Acts only when none of the current, 100 and 86 files exists. It then tries to carry the
        /// 80 file forward: copy it to the 86 path, upgrade its format, add the BeginUploadStarted
        /// column and rename the 80 file. A failure, or a missing 80 file, falls back to copying
        /// the empty database to the current path. Returns true only for that fallback, so a
        /// successful migration lets Initialize continue through the later steps.
        /// </summary>
        private bool CreateEmpty86DbFileIfNeeded() {
            Trace.LogEnter(RepositoryClassName, "CreateEmpty86DbFileIfNeeded");
            var dbFileWasJustCreated = false;
            var version86DbFilePath =
                      ObjectFactory.GetInstance<LocalCacheFolderPathProvider>(false).
                      GetLocalCacheDbFilePathVersion86();

            var version100DbFilePath = ObjectFactory.GetInstance<LocalCacheFolderPathProvider>(false).
                      GetLocalCacheDbFilePathVersion100();

            if (!_IOOperation.FileExists(_DbFilePath) &&
                !_IOOperation.FileExists(version100DbFilePath) &&
                !_IOOperation.FileExists(version86DbFilePath)) {
                var isCopyExistingFileNeeded = false;
                //We did not find eleven or 86 version sdf file.

                //Try to copy 80 version sdf file.
                var version80DbFilePath = ObjectFactory.GetInstance<LocalCacheFolderPathProvider>(false).
                        GetLocalCacheDbFilePathVersion80();
                if (_IOOperation.FileExists(version80DbFilePath)) {

                    try {
                        _IOOperation.CopyFile(version80DbFilePath, version86DbFilePath);
                        this.UpgradeToSqlCe40DB(version86DbFilePath);
                        this.MigrateDataFromOld80DB(version86DbFilePath);
                        // Renaming the source keeps later starts from finding it again. A failure
                        // here, as in any of the four steps, also sends control to the
                        // empty-database fallback, even though the 86 copy already exists.
                        _IOOperation.MoveFile(version80DbFilePath,
                        Path.Combine(Path.GetDirectoryName(version80DbFilePath),
                        "WebDriveLocalCache_Pre_86.sdf"));
                    } catch (Exception ex) {
                        Trace.LogError(ex);
                        isCopyExistingFileNeeded = true;
                    }
                } else {
                    isCopyExistingFileNeeded = true;
                }
                if (isCopyExistingFileNeeded) {
                    try {
                        RetryableOperation.DoOperation(CopyEmptyDatabaseToAppDataFolder);
                        dbFileWasJustCreated = true;
                    } catch (Exception ex) {
                        // The empty copy goes to _DbFilePath, not to the 86 path, so after this
                        // fallback the later migration steps find the current file and do nothing.
                        throw new LocalCacheRepositoryInitializationException(
                                    "Could not initialize local cache repository! " +
                                    "Tried to copy embedded db file to: " + _DbFilePath,
                                    ex);
                    }
                }
            }
            return dbFileWasJustCreated;
        }

        /// <summary>
        /// Adds the nullable BeginUploadStarted column to CacheItem. ALTER TABLE throws if the
        /// column already exists, and the calling step treats that like any other migration
        /// failure.
        /// </summary>
        public virtual void MigrateDataFromOld80DB(string dbFilePath) {
            string version86ConnectionString =
                    string.Format("Data Source={0}", dbFilePath);

            using (var sqlCeConnection = new SqlCeConnection(version86ConnectionString)) {
                sqlCeConnection.Open();

                var sqlCeCommand = sqlCeConnection.CreateCommand();
                sqlCeCommand.CommandText =
                    "ALTER TABLE CacheItem ADD COLUMN BeginUploadStarted DATETIME NULL DEFAULT NULL";
                sqlCeCommand.ExecuteNonQuery();

                sqlCeConnection.Close();
            }
        }

        /// <summary>
        /// Same pattern one step later: it is skipped when the current or the 100 file exists. It
        /// migrates the 86 file to the 100 path, adds ExtraInfo01 to CacheItemToUpload, renames the
        /// source to WebDriveLocalCache_Pre_100.sdf, and falls back to the empty database on
        /// failure.
        /// </summary>
        private bool CreateEmpty100DbFileIfNeeded() {
            Trace.LogEnter(RepositoryClassName, "CreateEmpty100DbFileIfNeeded");
            var dbFileWasJustCreated = false;
            var version100DbFilePath =
                      ObjectFactory.GetInstance<LocalCacheFolderPathProvider>(false).
                      GetLocalCacheDbFilePathVersion100();

            if (!_IOOperation.FileExists(_DbFilePath) &&
                !_IOOperation.FileExists(version100DbFilePath)) {
                var isCopyExistingFileNeeded = false;
                //We did not find eleven version sdf file.

                //Try to copy 86 version sdf file.
                var version86DbFilePath =
                 ObjectFactory.GetInstance<LocalCacheFolderPathProvider>(false).
                 GetLocalCacheDbFilePathVersion86();
                if (_IOOperation.FileExists(version86DbFilePath)) {

                    try {
                        _IOOperation.CopyFile(version86DbFilePath, version100DbFilePath);
                        this.UpgradeToSqlCe40DB(version100DbFilePath);
                        this.MigrateDataFromOld86DB(version100DbFilePath);
                        _IOOperation.MoveFile(version86DbFilePath,
                        Path.Combine(Path.GetDirectoryName(version86DbFilePath),
                        "WebDriveLocalCache_Pre_100.sdf"));
                    } catch (Exception ex) {
                        Trace.LogError(ex);
                        isCopyExistingFileNeeded = true;
                    }
                } else {
                    isCopyExistingFileNeeded = true;
                }
                if (isCopyExistingFileNeeded) {
                    try {
                        RetryableOperation.DoOperation(CopyEmptyDatabaseToAppDataFolder);
                        dbFileWasJustCreated = true;
                    } catch (Exception ex) {
                        throw new LocalCacheRepositoryInitializationException(
                                    "Could not initialize local cache repository! " +
                                    "Tried to copy embedded db file to: " + _DbFilePath,
                                    ex);
                    }
                }
            }
            return dbFileWasJustCreated;
        }

        /// <summary>
        /// Adds the nullable ExtraInfo01 column that CacheItemToUpload needs from this step on; it
        /// throws if the column exists.
        /// </summary>
        public virtual void MigrateDataFromOld86DB(string dbFilePath) {
            string version86ConnectionString =
                    string.Format("Data Source={0}", dbFilePath);

            using (var sqlCeConnection = new SqlCeConnection(version86ConnectionString)) {
                sqlCeConnection.Open();

                var sqlCeCommand = sqlCeConnection.CreateCommand();
                sqlCeCommand.CommandText =
                    "ALTER TABLE CacheItemToUpload ADD COLUMN ExtraInfo01 NTEXT NULL DEFAULT NULL";
                sqlCeCommand.ExecuteNonQuery();

                sqlCeConnection.Close();
            }
        }

        /// <summary>
        /// Checks only the current path. When the file is missing, it copies the 100 file straight
        /// to _DbFilePath and upgrades its format, with no schema change, or falls back to the
        /// empty database.
        /// </summary>
        private bool UpgradeTo101DbFileIfNeeded() {
            Trace.LogEnter(RepositoryClassName, "UpgradeTo101DbFileIfNeeded");
            var dbFileWasJustCreated = false;

            //LC database checks first current path, if there is no database file there,
            //copies from previous version from previous version path
            if (!_IOOperation.FileExists(_DbFilePath)) {
                var isCopyExistingFileNeeded = false;

                //We did not find current version sdf file. 
                //Try to copy previous version sdf file.
                var version100DbFilePath =
                    ObjectFactory.GetInstance<LocalCacheFolderPathProvider>(false).
                       GetLocalCacheDbFilePathVersion100();
                if (_IOOperation.FileExists(version100DbFilePath)) {
                    try {
                        _IOOperation.CopyFile(version100DbFilePath, _DbFilePath);
                        this.UpgradeToSqlCe40DB(_DbFilePath);
                        _IOOperation.MoveFile(version100DbFilePath,
                         Path.Combine(Path.GetDirectoryName(version100DbFilePath),
                         "WebDriveLocalCache_Pre_101.sdf"));
                    } catch (Exception ex) {
                        Trace.LogError(ex);
                        isCopyExistingFileNeeded = true;
                    }
                } else {
                    isCopyExistingFileNeeded = true;
                }
                if (isCopyExistingFileNeeded) {
                    try {
                        RetryableOperation.DoOperation(CopyEmptyDatabaseToAppDataFolder);
                        dbFileWasJustCreated = true;
                    } catch (Exception ex) {
                        throw new LocalCacheRepositoryInitializationException(
                                    "Could not initialize local cache repository! " +
                                    "Tried to copy embedded db file to: " + _DbFilePath,
                                    ex);
                    }
                }
            }
            return dbFileWasJustCreated;
        }

        public virtual void UpgradeToSqlCe40DB(string dbFilePath) {
            Trace.LogEnter(RepositoryClassName, "UpgradeToSqlCe40DB");

            // SqlCeEngine.Upgrade converts an older SQL CE file to the 4.0 format. Any exception
            // is read as already being in 4.0 format and swallowed, so the open and close below is
            // what shows whether the file is usable; a failure there propagates to the caller's
            // fallback.
            var engine = new SqlCeEngine(
                  new SqlCeConnectionStringBuilder { DataSource = dbFilePath }.ConnectionString);
            try {
                engine.Upgrade();
            } catch {
                //This db has already been in SSCE 4.0 format, so nothing needs to be done.
            }

            string versionConnectionString =
                    String.Format("Data Source={0}", dbFilePath);

            using (SqlCeConnection conn = new SqlCeConnection(versionConnectionString)) {
                conn.Open();
                conn.Close();
            }
        }


        private void OpenDbConnections() {
            Trace.LogEnter(RepositoryClassName, "OpenDbConnections");
            // Plain ADO.NET connection on the current file, kept open for the raw SQL methods
            // until Dispose.
            _SqlCeConnection = new SqlCeConnection(
                                      String.Format("Data Source={0}", _DbFilePath));

            _SqlCeConnection.Open();
        }

        /// <summary>
        /// Wraps a single item into the array form, so that both removal paths share the
        /// empty-array check and the exception guard.
        /// </summary>
        private void RaiseUploadQueueItemDeletedEvent(CacheItemInfo cacheItemInfo, string extraInfo = null) {
            RaiseUploadQueueItemsDeletedEvent(new[] { cacheItemInfo }, extraInfo);
        }

        private void RaiseUploadQueueItemsDeletedEvent(CacheItemInfo[] cacheItemInfos, string extraInfo = null) {
            // A null or empty batch raises no event, so batch callers can pass their collected
            // list without checking it first.
            if (cacheItemInfos == null || cacheItemInfos.Length == 0) {
                return;
            }

            // Copying the delegate keeps the null check and the call on the same instance. The
            // data is already saved, so a throwing subscriber is ignored and cannot turn the
            // caller's success into an error.
            var handler = UploadQueueItemsDeleted;
            if (handler != null) {
                try {
                    handler(cacheItemInfos, extraInfo);
                } catch {
                    // Ignored.
                };
            }
        }

        /// <summary>
        /// The &amp;&amp; short-circuits on the first step that returned true. For example, with
        /// only the 80 file present, step one migrates 80 to 86 and returns false, step two
        /// migrates 86 to 100 and returns false, and UpgradeTo101DbFileIfNeeded copies 100 to the
        /// current path. With no files at all, step one copies the empty database and the other
        /// steps are skipped.
        /// </summary>
        public virtual void Initialize() {
            Trace.LogEnter(RepositoryClassName, "Initialize");
            if (!CreateEmpty86DbFileIfNeeded() && !CreateEmpty100DbFileIfNeeded()) {
                // Only if neither of the older version copies happened.
                UpgradeTo101DbFileIfNeeded();
            }
            OpenDbConnections();
            _Initialized = true;
        }

        /// <summary>
        /// First half of a two-phase registration that FinishAddOrUpdateCacheItem completes with
        /// the hash. At most one dirty row may exist at a time, so any existing one makes this
        /// throw. Returns false, saving nothing, when the found row already has a pending
        /// operation.
        /// </summary>
        public bool StartAddOrUpdateCacheItemIfItHasNoOperation(CacheItemInfo cacheItemInfo) {
            Trace.LogEnter(RepositoryClassName, "StartAddOrUpdateCacheItem");
            if (!_Initialized) {
                throw new LocalCacheRepositoryNotInitializedException();
            }
            using (var ctx = new Entities(_ConnectionString)) {
                var dirtyItem = ctx.CacheItems.Where(c => c.IsDirty == true).FirstOrDefault();
                if (dirtyItem != null) {
                    throw new InvalidOperationException(String.Format(
                        "Dirty cache item already exists in database! " +
                        "FileName: {0}, FolderID: {1}, SubscriptionID: {2}",
                         dirtyItem.FileName, dirtyItem.WebDriveFolderId,
                         dirtyItem.SubscriptionId));
                }

                var item = GetCacheItem(ctx, cacheItemInfo.DictationId);
                // An .xml name is matched only by dictation ID. EndsWith is case-sensitive here,
                // so a name ending in .XML also tries the key lookup.
                if (item == null && !cacheItemInfo.FileName.EndsWith(".xml")) {
                    item = GetCacheItem(ctx, cacheItemInfo);
                }

                if (item == null) {
                    // A new row starts dirty with no hash; Finish later fills in the hash and
                    // clears the flag.
                    ctx.CacheItems.AddObject(cacheItemInfo.CreateDirtyCacheItem());
                } else {
                    if (item.Operation != null) {
                        return false;
                    }
                    // The hash is cleared together with setting the dirty flag, which is exactly
                    // the state Finish checks before it accepts the new hash.
                    item.Hash = null;
                    item.Operation = null;
                    item.IsDirty = true;

                    // Case while we are uploading the .dss file to server, but not yet uploaded the .xml file after overwiting..
                    var itemsOfDictation = GetCacheItemListOfDictation
                                (ctx, item.GetSoundFileName(), item.Hierarchy,
                                 item.WebDriveFolderId, item.SubscriptionId);

                    // The query returns the tracked instances, including the item itself when its
                    // name passes the match, so the flag changes here are saved with the dirty
                    // change in one SaveChanges.
                    itemsOfDictation.ForEach(c => {
                        c.IsNewlyArrived = true;
                    });
                }

                _EFUpdateHelper.SaveChangesOfContext(ctx);
            }
            return true;
        }

        /// <summary>
        /// Completes the registration begun by StartAddOrUpdateCacheItemIfItHasNoOperation. The row
        /// must be dirty, with no operation and no hash, or this throws. It then stores the hash,
        /// copies file name, hierarchy and folder from the info, so that changes made between the
        /// two phases are recorded, and clears the dirty flag.
        /// </summary>
        public void FinishAddOrUpdateCacheItem(CacheItemInfo cacheItemInfo, byte[] hash) {
            Trace.LogEnter(RepositoryClassName, "FinishAddOrUpdateCacheItem");
            if (!_Initialized) {
                throw new LocalCacheRepositoryNotInitializedException();
            }
            if (hash == null) {
                throw new ArgumentException("Hash cannot be null!");
            }
            using (var ctx = new Entities(_ConnectionString)) {
                var item = GetCacheItem(ctx, cacheItemInfo.DictationId);
                // The key fallback here applies only to media file names, which is narrower than
                // Start's rule that allows every non-.xml name.
                if (item == null &&
                     (cacheItemInfo.FileName.fileHasMediaExtension())) {
                    item = GetCacheItem(ctx, cacheItemInfo);
                }
                if (item == null) {
                    throw new CacheItemNotFoundException(cacheItemInfo);
                }
                if (item.Operation != null || item.IsDirty != true || item.Hash != null) {
                    throw new InvalidOperationException(
                        "This cache item is not waiting for finishing the registration! " +
                        "(operation and hash should be null, isDirty should be true)");
                }
                item.Hash = hash;
                item.FileName = cacheItemInfo.FileName;
                item.Hierarchy = cacheItemInfo.Hierarchy;
                item.WebDriveFolderId = cacheItemInfo.WebDriveFolderId;
                item.IsDirty = false;

                _EFUpdateHelper.SaveChangesOfContext(ctx);
            }
        }

        /// <summary>
        /// Removes the row at the key and saves. For a pending Update, a non-empty dictation ID is
        /// required so that the matching backup row can be found and deleted in the same
        /// SaveChanges.
        /// </summary>
        public void DeleteCacheItem(Guid? dictationId, CacheItemInfoWithoutId cacheItemId) {
            Trace.LogEnter(RepositoryClassName, "DeleteCacheItem");
            if (!_Initialized) {
                throw new LocalCacheRepositoryNotInitializedException();
            }
            using (var ctx = new Entities(_ConnectionString)) {
                var item = GetCacheItem(ctx, cacheItemId);

                if (item == null) {
                    throw new CacheItemNotFoundException(cacheItemId);
                }

                if (item.Operation == (int)CacheItemOperation.Update) {
                    if (dictationId == null || dictationId.Value == Guid.Empty) {
                        throw new InvalidOperationException(
                            "The Dictation ID cannot be null or empty GUID.");
                    }
                    //If this operation was an update,
                    //we have to delete the sibling OldCacheItemBeforeUpdate entity first
                    var relevantOldCacheItem =
                       FindRelevantOldCacheItemBeforeUpdate(ctx, dictationId, cacheItemId);
                    ctx.OldCacheItemBeforeUpdates.DeleteObject(relevantOldCacheItem);
                }

                ctx.CacheItems.DeleteObject(item);
                _EFUpdateHelper.SaveChangesOfContext(ctx);
                // The deleted entity keeps its values in memory after SaveChanges, so its info can
                // still be read for the event.
                RaiseUploadQueueItemDeletedEvent(item.GetItemChangeInfoFromCacheItem().CacheItemInfoWithHash);
            }
        }

        /// <summary>
        /// Replaces whatever row holds the same key with a fresh New row; the deletion and the
        /// insert are committed together by the save inside AddCacheItemWithNewOperationToContext.
        /// Only the first row with that key is removed.
        /// </summary>
        public void AddCacheItemWithNewOperation(
            CacheItemInfo cacheItemInfo, byte[] hash, bool setNewlyArrivedFlag,
            bool isBackgroundProcessed) {
            Trace.LogEnter(RepositoryClassName, "AddCacheItemWithNewOperation");
            if (!_Initialized) {
                throw new LocalCacheRepositoryNotInitializedException();
            }
            if (hash == null) {
                throw new ArgumentException("Hash cannot be null!");
            }
            using (var ctx = new Entities(_ConnectionString)) {
                var item = GetCacheItem(ctx, cacheItemInfo);
                if (item != null) {
                    ctx.CacheItems.DeleteObject(item);
                }
                AddCacheItemWithNewOperationToContext
                    (ctx, cacheItemInfo, hash, setNewlyArrivedFlag, isBackgroundProcessed);
            }
        }

        /// <summary>
        /// Moves the row at the source key to the target's name, location and hash. When no row
        /// exists at the source key, a New row is created for the target instead. A row without an
        /// operation is backed up and becomes an Update. A row that is still New stays New with no
        /// backup. Any other pending operation throws.
        /// </summary>
        public void SetUpdateOperation(CacheItemInfo sourceCacheItemInfo,
            CacheItemInfoWithHash targetCacheItemInfo, bool isBackgroundProcessed) {
            Trace.LogEnter(RepositoryClassName, "SetUpdateOperation");
            if (!_Initialized) {
                throw new LocalCacheRepositoryNotInitializedException();
            }
            if (targetCacheItemInfo.Hash == null) {
                throw new ArgumentException("Hash cannot be null!");
            }
            using (var ctx = new Entities(_ConnectionString)) {
                var item = GetCacheItem(ctx, sourceCacheItemInfo);

                if (item == null) {
                    AddCacheItemWithNewOperationToContext(
                        ctx, targetCacheItemInfo, targetCacheItemInfo.Hash,
                        setNewlyArrivedFlag: false, isBackgroundProcessed: isBackgroundProcessed);
                    return;
                }
                if (item.IsDirty == true) {
                    throw new InvalidOperationException(
                        "Dirty flag of the specifed cache item is set!");
                }
                // Clears the newly-arrived flag on every item of the dictation, not only on this
                // item, while all of them remain tracked for the save below.
                if (item.IsNewlyArrived == true) {

                    // Case while we are uploading the .dss file to server, but not yet uploaded the .xml file after overwiting..
                    var itemsOfDictation =
                      GetCacheItemListOfDictation(ctx, item.GetSoundFileName(), item.Hierarchy,
                      item.WebDriveFolderId, item.SubscriptionId);

                    itemsOfDictation.ForEach(c => {
                        c.IsNewlyArrived = false;
                    });
                }
                switch (item.Operation) {
                    case null:
                        // The backup keeps the source key and the hash before the change, which
                        // UndoCacheItemOperations later restores. It is keyed by the source info's
                        // DictationId.
                        var oldItem = sourceCacheItemInfo.CreateOldCacheItemBeforeUpdate
                            (sourceCacheItemInfo.DictationId, item.Hash);
                        ctx.OldCacheItemBeforeUpdates.AddObject(oldItem);
                        CacheItem existingTargetItem =
                         GetCacheItem(ctx, targetCacheItemInfo);
                        // The reference check keeps the item itself from being deleted when source
                        // and target resolve to the same row, for example when only the hash
                        // changes; any other row already at the target key is removed, so the key
                        // stays unique.
                        if (existingTargetItem != null && existingTargetItem != item) {
                            ctx.CacheItems.DeleteObject(existingTargetItem);
                        }
                        item.FileName = targetCacheItemInfo.FileName;
                        item.Hierarchy = targetCacheItemInfo.Hierarchy;
                        item.WebDriveFolderId = targetCacheItemInfo.WebDriveFolderId;
                        item.SubscriptionId = targetCacheItemInfo.SubscriptionId;
                        item.Hash = targetCacheItemInfo.Hash;
                        item.IsBackgroundProcessed = isBackgroundProcessed;
                        item.Operation = (int)CacheItemOperation.Update;
                        item.IsDirty = false;
                        _EFUpdateHelper.SaveChangesOfContext(ctx);
                        break;

                    case (byte)CacheItemOperation.New:
                        existingTargetItem =
                         GetCacheItem(ctx, targetCacheItemInfo);
                        if (existingTargetItem != null && existingTargetItem != item) {
                            ctx.CacheItems.DeleteObject(existingTargetItem);
                        }
                        item.FileName = targetCacheItemInfo.FileName;
                        item.Hierarchy = targetCacheItemInfo.Hierarchy;
                        item.WebDriveFolderId = targetCacheItemInfo.WebDriveFolderId;
                        item.SubscriptionId = targetCacheItemInfo.SubscriptionId;
                        item.Hash = targetCacheItemInfo.Hash;
                        item.IsBackgroundProcessed = isBackgroundProcessed;
                        item.Operation = (int)CacheItemOperation.New;
                        item.IsDirty = false;
                        _EFUpdateHelper.SaveChangesOfContext(ctx);
                        break;

                    default:
                        throw new InvalidOperationException(
                            "Cache item to update has got a pending operation already!");
                }
            }
        }

        /// <summary>
        /// A settled row is only marked Delete and stays until ExecuteCacheItemOperation removes
        /// it. A row still pending New is removed at once and reported. A dirty row or any other
        /// pending operation throws.
        /// </summary>
        public void SetDeleteOperation(CacheItemInfo cacheItemId) {
            Trace.LogEnter(RepositoryClassName, "SetDeleteOperation");
            if (!_Initialized) {
                throw new LocalCacheRepositoryNotInitializedException();
            }
            using (var ctx = new Entities(_ConnectionString)) {
                var item = GetCacheItem(ctx, cacheItemId);

                if (item == null) {
                    throw new CacheItemNotFoundException(cacheItemId);
                }

                if (item.IsDirty == true) {
                    throw new InvalidOperationException(
                        "Dirty flag of the specifed cache item is set!");
                }

                switch (item.Operation) {
                    case null:
                        item.Operation = (int)CacheItemOperation.Delete;
                        _EFUpdateHelper.SaveChangesOfContext(ctx);
                        break;
                    case (byte)CacheItemOperation.New:
                        ctx.CacheItems.DeleteObject(item);
                        _EFUpdateHelper.SaveChangesOfContext(ctx);
                        RaiseUploadQueueItemDeletedEvent(item.GetItemChangeInfoFromCacheItem().CacheItemInfoWithHash);
                        break;
                    default:
                        throw new InvalidOperationException(
                            "Cache item to update has got a pending operation already!");
                }
            }
        }

        /// <summary>
        /// Settles the pending operation of each listed item: New and Update are cleared (an Update
        /// also drops its backup row) and Delete removes the row. Items with no operation are
        /// skipped. Nothing is saved until the loop ends, so a missing item, a dirty pending item
        /// or an unknown operation throws before any change is written. The event lists only the
        /// removed rows.
        /// </summary>
        public void ExecuteCacheItemOperation(Guid? dictationId, CacheItemInfo[] cacheItemIdArray) {
            Trace.LogEnter(RepositoryClassName, "ExecuteCacheItemOperation");
            if (!_Initialized) {
                throw new LocalCacheRepositoryNotInitializedException();
            }
            using (var ctx = new Entities(_ConnectionString)) {
                var cacheInfos = new List<CacheItemInfo>();

                foreach (var cacheItemInfo in cacheItemIdArray) {
                    var item = GetCacheItem(ctx, cacheItemInfo);
                    if (item == null) {
                        throw new CacheItemNotFoundException(cacheItemInfo);
                    }
                    if (item.Operation != null) {
                        if (item.IsDirty == true) {
                            throw new InvalidOperationException(
                                "Dirty flag of the specifed cache item is set!");
                        } else {
                            switch (item.Operation) {
                                case (byte)CacheItemOperation.New:
                                    ExecuteNewOperation(ctx, item);
                                    break;

                                case (byte)CacheItemOperation.Update:
                                    ExecuteUpdateOperation(ctx, item, dictationId);
                                    break;

                                case (byte)CacheItemOperation.Delete:
                                    ExecuteDeleteOperation(ctx, item);
                                    cacheInfos.Add(item.GetItemChangeInfoFromCacheItem().CacheItemInfoWithHash);
                                    break;

                                default:
                                    throw new InvalidOperationException(
                                    "Unknown cache item operation!");
                            }
                        }
                    }
                }
                _EFUpdateHelper.SaveChangesOfContext(ctx);
                RaiseUploadQueueItemsDeletedEvent(cacheInfos.ToArray());
            }
        }


        /// <summary>
        /// The rows are materialized with ToArray inside the context, so enumerating the result,
        /// including the deferred postfix filter, needs no open context. A null or empty postfix
        /// returns every row of the folder, and EndsWith is case-sensitive.
        /// </summary>
        public IEnumerable<CacheItem> GetCacheItemsForFolder(int subsId, Guid folderId, string postfix = null) {
            Trace.LogEnter(RepositoryClassName, "GetCacheItemsForFolder");
            if (!_Initialized) {
                throw new LocalCacheRepositoryNotInitializedException();
            }
            using (var ctx = new Entities(_ConnectionString)) {
                var items = ctx.CacheItems.Where
                    (x => x.SubscriptionId == subsId &&
                          x.WebDriveFolderId == folderId).ToArray();
                if (!String.IsNullOrEmpty(postfix)) {
                    return items.Where(y => y.FileName.EndsWith(postfix));
                }
                return items;
            }
        }

        /// <summary>
        /// Returns the row's change info by key and throws CacheItemNotFoundException instead of
        /// returning null.
        /// </summary>
        public CacheItemChangeInfo GetCacheItem(CacheItemInfoWithoutId cacheItemId) {
            Trace.LogEnter(RepositoryClassName, "GetCacheItem");
            if (!_Initialized) {
                throw new LocalCacheRepositoryNotInitializedException();
            }
            using (var ctx = new Entities(_ConnectionString)) {
                var item = GetCacheItem(ctx, cacheItemId);
                if (item == null) {
                    throw new CacheItemNotFoundException(cacheItemId);
                }
                return item.GetItemChangeInfoFromCacheItem();
            }
        }

        /// <summary>
        /// Builds the result from the backup row with this dictation ID; a miss throws
        /// CacheItemNotFoundException without an identifier.
        /// </summary>
        public CacheItemInfoWithHash GetOldCacheItemBeforeUpdate(Guid dictationId) {
            Trace.LogEnter(RepositoryClassName, "GetOldCacheItemBeforeUpdate");
            if (!_Initialized) {
                throw new LocalCacheRepositoryNotInitializedException();
            }
            using (var ctx = new Entities(_ConnectionString)) {
                var item = GetOldCacheItemBeforeUpdate(ctx, dictationId);
                if (item == null) {
                    throw new CacheItemNotFoundException();
                }
                return new CacheItemInfoWithHash(item.FileName, item.Hierarchy,
                         item.WebDriveFolderId, item.SubscriptionId, item.Hash, item.DictationId);
            }
        }

        /// <summary>
        /// Looks up the backup row by key, with case-insensitive hierarchy and file name, and
        /// copies it into a CacheItemInfoWithHash.
        /// </summary>
        public CacheItemInfoWithHash GetOldCacheItemBeforeUpdate(CacheItemInfo cacheItemId) {
            Trace.LogEnter(RepositoryClassName, "GetOldCacheItemBeforeUpdate");
            if (!_Initialized) {
                throw new LocalCacheRepositoryNotInitializedException();
            }
            using (var ctx = new Entities(_ConnectionString)) {
                var item = GetOldCacheItemBeforeUpdate(ctx, cacheItemId);
                if (item == null) {
                    throw new CacheItemNotFoundException(cacheItemId);
                }
                return new CacheItemInfoWithHash
                    (item.FileName, item.Hierarchy, item.WebDriveFolderId,
                     item.SubscriptionId, item.Hash, item.DictationId);
            }
        }

        /// <summary>
        /// A pure existence test by key that never throws for a missing row.
        /// </summary>
        public bool DoesCacheItemExist(CacheItemInfoWithoutId cacheItemId) {
            Trace.LogEnter(RepositoryClassName, "DoesCacheItemExist");
            if (!_Initialized) {
                throw new LocalCacheRepositoryNotInitializedException();
            }
            using (var ctx = new Entities(_ConnectionString)) {
                return GetCacheItem(ctx, cacheItemId) != null;
            }
        }


        /// <summary>
        /// Picks .xml rows of the subscription that have a pending operation and no upload queue
        /// entry; when both flags are true it also skips background-processed rows. The file name
        /// check compares the last four characters case-insensitively, and the length test keeps
        /// Substring in range. Duplicates per dictation are removed in memory, and each remaining
        /// row is expanded into the change infos of all items of its dictation.
        /// </summary>
        public List<CacheItemChangeInfo[]> GetPendingDictationCacheItemsNotInUploadQueue(
            int currentSubscriptionId, bool excludeBackgroundProcessedItems,
            bool isBackgroundProcessRunning) {
            Trace.LogEnter(RepositoryClassName, "GetPendingDictationCacheItems");
            if (!_Initialized) {
                throw new LocalCacheRepositoryNotInitializedException();
            }
            using (var ctx = new Entities(_ConnectionString)) {
                var pendingDictationItems = ctx.CacheItems.Where(item =>
                    isBackgroundProcessRunning && excludeBackgroundProcessedItems
                    ? item.Operation != null &&
                    item.FileName.Length > 4 &&
                     string.Compare(item.FileName.Substring
                     (item.FileName.Length - 4), ".xml", true) == 0 &&
                     item.CacheItemToUpload == null &&
                     item.SubscriptionId == currentSubscriptionId &&
                     item.IsBackgroundProcessed == false
                    :
                    item.Operation != null &&
                    item.FileName.Length > 4 &&
                    string.Compare(item.FileName.Substring
                    (item.FileName.Length - 4), ".xml", true) == 0 &&
                    item.CacheItemToUpload == null &&
                     item.SubscriptionId == currentSubscriptionId).
                    ToArray().Distinct(new CacheItemByDictationComparer());

                // Returns null, not an empty list, when no dictation is pending.
                if (pendingDictationItems.Count() == 0) {
                    return null;
                }

                var pendingCacheItemChangeInfos = new List<CacheItemChangeInfo[]>();

                // For Dict_1.DVS.xml pending Update, the entry added holds both Dict_1.DVS and
                // Dict_1.DVS.xml. An entry is null when no row of that dictation passes
                // IsMatchingDictationFile.
                foreach (var item in pendingDictationItems) {
                    pendingCacheItemChangeInfos.Add(GetCacheItemChangeInfoArrayOfDictation(
                        ctx, item.GetSoundFileName(), item.Hierarchy, item.WebDriveFolderId,
                        item.SubscriptionId));
                }

                return pendingCacheItemChangeInfos.Count == 0 ? null : pendingCacheItemChangeInfos;
            }
        }

        /// <summary>
        /// Returns the dirty row, if there is one. StartAddOrUpdateCacheItemIfItHasNoOperation
        /// refuses to create a second one, so this describes the one registration still waiting for
        /// Finish.
        /// </summary>
        public CacheItemInfoWithHash GetDirtyCacheItem() {
            Trace.LogEnter(RepositoryClassName, "GetDirtyCacheItem");
            if (!_Initialized) {
                throw new LocalCacheRepositoryNotInitializedException();
            }
            using (var ctx = new Entities(_ConnectionString)) {
                var cacheItem = ctx.CacheItems.Where(c => c.IsDirty == true).FirstOrDefault();
                return cacheItem != null ? cacheItem.GetItemChangeInfoFromCacheItem().
                        CacheItemInfoWithHash : null;
            }
        }

        /// <summary>
        /// Finds the row by dictation ID, derives the sound file name from its stored name and
        /// gathers all items of the dictation; returns null when the ID is unknown.
        /// </summary>
        public CacheItemChangeInfo[] GetCacheItemsOfDictation(Guid dictationId) {
            Trace.LogEnter(RepositoryClassName, "GetCacheItemsOfDictation");
            if (!_Initialized) {
                throw new LocalCacheRepositoryNotInitializedException();
            }
            using (var ctx = new Entities(_ConnectionString)) {
                var cacheItem = GetCacheItem(ctx, dictationId);
                if (cacheItem == null) {
                    return null;
                }
                var soundFileName = cacheItem.FileName.
                                    GetSoundFileNameOfDictationFile();
                return GetCacheItemChangeInfoArrayOfDictation(ctx, soundFileName,
                                   cacheItem.Hierarchy, cacheItem.WebDriveFolderId,
                                   cacheItem.SubscriptionId);
            }
        }

        /// <summary>
        /// The row only has to exist at the key. The siblings are then searched with the caller's
        /// own name, hierarchy, folder and subscription, so the hierarchy must match the stored
        /// value exactly for == to find them.
        /// </summary>
        public CacheItemChangeInfo[] GetCacheItemsOfDictation(CacheItemInfoWithoutId cacheItemId) {
            Trace.LogEnter(RepositoryClassName, "GetCacheItemsOfDictation");
            if (!_Initialized) {
                throw new LocalCacheRepositoryNotInitializedException();
            }
            using (var ctx = new Entities(_ConnectionString)) {
                var cacheItem = GetCacheItem(ctx, cacheItemId);
                if (cacheItem == null) {
                    return null;
                }
                var soundFileName = cacheItemId.FileName.
                                    GetSoundFileNameOfDictationFile();
                return GetCacheItemChangeInfoArrayOfDictation(ctx, soundFileName,
                                   cacheItemId.Hierarchy, cacheItemId.WebDriveFolderId,
                                   cacheItemId.SubscriptionId);
            }
        }

        /// <summary>
        /// Reverses pending operations in one save: Delete is dropped and the row stays, Update
        /// restores name, location and hash from its backup row and deletes that backup, and New
        /// deletes the row unless it is .xml or media. A row without an operation only loses its
        /// upload start time. A missing or dirty item throws before anything is saved.
        /// </summary>
        public void UndoCacheItemOperations(Guid dictationId, CacheItemInfo[] cacheItemIdArray) {
            Trace.LogEnter(RepositoryClassName, "UndoCacheItemOperations");
            if (!_Initialized) {
                throw new LocalCacheRepositoryNotInitializedException();
            }
            using (var ctx = new Entities(_ConnectionString)) {
                var toBeDeletedCacheItemList = new List<CacheItemInfo>();

                foreach (var cacheItemInfo in cacheItemIdArray) {
                    var item = GetCacheItem(ctx, cacheItemInfo);
                    if (item == null) {
                        throw new CacheItemNotFoundException(cacheItemInfo);
                    }
                    if (item.IsDirty == true) {
                        throw new InvalidOperationException(
                            "Dirty flag of the specifed cache item is set!");
                    }
                    if (item.Operation == null) {
                        item.BeginUploadStarted = null;
                        continue;
                    }
                    switch (item.Operation) {
                        case (byte)CacheItemOperation.Delete:
                            item.BeginUploadStarted = null;
                            item.Operation = null;
                            break;

                        case (byte)CacheItemOperation.Update:
                            // Resolves the backup in a separate context and reloads it by key in
                            // ctx, so that it can be deleted from the context being saved.
                            var oldItem =
                             GetOldCacheItemForCurrentlyUpdatedCacheItem(dictationId, cacheItemInfo);
                            if (oldItem == null) {
                                throw new CacheItemNotFoundException(oldItem);
                            }
                            var relevantOldCacheItem =
                                GetOldCacheItemBeforeUpdate(ctx, oldItem);
                            if (relevantOldCacheItem == null) {
                                throw new CacheItemNotFoundException(oldItem);
                            }
                            ctx.OldCacheItemBeforeUpdates.DeleteObject(relevantOldCacheItem);
                            // The values are restored from the resolved info, not from the
                            // reloaded entity; both come from the same backup row.
                            item.FileName = oldItem.FileName;
                            item.Hierarchy = oldItem.Hierarchy;
                            item.WebDriveFolderId = oldItem.WebDriveFolderId;
                            item.SubscriptionId = oldItem.SubscriptionId;
                            item.Hash = oldItem.Hash;
                            item.IsDirty = false;
                            item.IsBackgroundProcessed = false;
                            item.BeginUploadStarted = null;
                            item.Operation = null;
                            break;

                        case (byte)CacheItemOperation.New:
                            //When new operation fails, we need to remove any unfinished item,
                            //which is not inserted yet (->has no hash, IsDirty is false)
                            // and is not an .XML file or a media file,
                            //because unfinished media files might happen even during the scanning process.
                            //In addition, if IsDirty is true, than it will be removed after reuploading the item.
                            if (!item.FileName.EndsWith(".xml") &&
                                !item.FileName.fileHasMediaExtension()) {
                                ctx.CacheItems.DeleteObject(item);
                                toBeDeletedCacheItemList.Add(item.GetItemChangeInfoFromCacheItem().CacheItemInfoWithHash);
                            } else {
                                item.BeginUploadStarted = null;
                                item.Operation = null;
                            }
                            break;
                        default:
                            item.BeginUploadStarted = null;
                            item.Operation = null;
                            break;
                    }
                }
                _EFUpdateHelper.SaveChangesOfContext(ctx);
                RaiseUploadQueueItemsDeletedEvent(toBeDeletedCacheItemList.ToArray());
            }
        }

        /// <summary>
        /// Reads through the shared connection, so Initialize must have opened it. Only the first
        /// returned row is read, and a missing row gives false instead of an exception.
        /// </summary>
        public bool GetCacheItemNewlyArrivedValue(CacheItemInfoWithoutId cacheItemId) {
            Trace.LogEnter(RepositoryClassName, "GetCacheItemNewlyArrivedValue");
            if (!_Initialized) {
                throw new LocalCacheRepositoryNotInitializedException();
            }
            const string cmd = "select IsNewlyArrived from CacheItem where " +
                        "FileName = @FileName AND WebDriveFolderId = @WebDriveFolderId " +
                        "AND subscriptionid = @subscriptionid and hierarchy = @hierarchy";

            SqlCeCommand command = new SqlCeCommand(cmd, _SqlCeConnection);

            command.Parameters.Add(new SqlCeParameter("@FileName", cacheItemId.FileName));
            command.Parameters.Add(new SqlCeParameter("@WebDriveFolderId", cacheItemId.WebDriveFolderId));
            command.Parameters.Add(new SqlCeParameter("@subscriptionid", cacheItemId.SubscriptionId));
            command.Parameters.Add(new SqlCeParameter("@hierarchy", cacheItemId.Hierarchy));

            using (var reader = command.ExecuteReader(System.Data.CommandBehavior.SingleResult)) {
                if (!reader.Read()) {
                    return false;
                }
                return (bool)reader.GetValue(0);
            }
        }

        /// <summary>
        /// Same key query as GetCacheItemNewlyArrivedValue; a missing row throws
        /// CacheItemNotFoundException here.
        /// </summary>
        public Guid GetDictationIdOfCacheItem(CacheItemInfoWithoutId cacheItemId) {
            Trace.LogEnter(RepositoryClassName, "GetDictationIdOfCacheItem");
            if (!_Initialized) {
                throw new LocalCacheRepositoryNotInitializedException();
            }
            const string cmd = "select DictationId from CacheItem where " +
                        "FileName = @FileName AND WebDriveFolderId = @WebDriveFolderId " +
                        "AND subscriptionid = @subscriptionid and hierarchy = @hierarchy";

            SqlCeCommand command = new SqlCeCommand(cmd, _SqlCeConnection);

            command.Parameters.Add(new SqlCeParameter("@FileName", cacheItemId.FileName));
            command.Parameters.Add(new SqlCeParameter("@WebDriveFolderId", cacheItemId.WebDriveFolderId));
            command.Parameters.Add(new SqlCeParameter("@subscriptionid", cacheItemId.SubscriptionId));
            command.Parameters.Add(new SqlCeParameter("@hierarchy", cacheItemId.Hierarchy));

            using (var reader = command.ExecuteReader(System.Data.CommandBehavior.SingleResult)) {
                if (!reader.Read()) {
                    throw new CacheItemNotFoundException(cacheItemId);
                }
                return (Guid)reader.GetValue(0);
            }
        }


        /// <summary>
        /// Finds the backup row of the item being updated. It first looks for any backup row of the
        /// dictation, by ID or by key. If there is none, it uses the current row to get the sound
        /// file name and location. It then gathers all backup rows of the dictation and returns the
        /// one whose extension class matches the searched name, or null.
        /// </summary>
        public CacheItemInfoWithHash GetOldCacheItemForCurrentlyUpdatedCacheItem(
            Guid? dictationId, CacheItemInfoWithoutId searchedCacheItemInfo) {
            Trace.LogEnter(RepositoryClassName, "GetOldCacheItemForCurrentlyUpdatedDictation");
            if (!_Initialized) {
                throw new LocalCacheRepositoryNotInitializedException();
            }
            using (var ctx = new Entities(_ConnectionString)) {
                CacheItemInfoWithHash[] relevantOldCacheItemsOfDictation = null;
                string dictationFileName = null;
                var relevantOldCacheItem = dictationId != null ? GetOldCacheItemBeforeUpdate(ctx, dictationId.Value)
                        : GetOldCacheItemBeforeUpdate(ctx, searchedCacheItemInfo);

                if (relevantOldCacheItem == null) {
                    // On this path the current row must exist, because its file name, hierarchy,
                    // folder and subscription select the backup rows.
                    var relevantNewCacheItem = dictationId != null ? GetCacheItem(ctx, dictationId.Value)
                        : GetCacheItem(ctx, searchedCacheItemInfo);
                    dictationFileName = relevantNewCacheItem.FileName.GetSoundFileNameOfDictationFile();
                    relevantOldCacheItemsOfDictation = GetOldCacheItemBeforeUpdateArrayOfDictation
                      (ctx, dictationFileName, relevantNewCacheItem.Hierarchy,
                       relevantNewCacheItem.WebDriveFolderId, relevantNewCacheItem.SubscriptionId);
                } else {
                    dictationFileName = relevantOldCacheItem.FileName.GetSoundFileNameOfDictationFile();
                    relevantOldCacheItemsOfDictation = GetOldCacheItemBeforeUpdateArrayOfDictation
                      (ctx, dictationFileName, relevantOldCacheItem.Hierarchy,
                       relevantOldCacheItem.WebDriveFolderId, relevantOldCacheItem.SubscriptionId);
                }

                // For a searched Dict_1.DVS.xml with backups for Dict_1.DVS and Dict_1.DVS.xml,
                // the .xml backup is returned.
                return GetMatchingCacheItemByExtension(relevantOldCacheItemsOfDictation, searchedCacheItemInfo.FileName);
            }
        }

        /// <summary>
        /// Sorts names into three classes: ending in .xml (case-sensitive), media extension, and
        /// all others (the sound file). It returns the single entry in the searched name's class,
        /// or null. Two entries in the same class make SingleOrDefault throw
        /// InvalidOperationException.
        /// </summary>
        public CacheItemInfoWithHash GetMatchingCacheItemByExtension(
            CacheItemInfoWithHash[] dictationCacheItemInfos, string searchedCacheItemName) {
            Trace.LogEnter(RepositoryClassName, "GetMatchingCacheItemByExtension");
            CacheItemInfoWithHash relevantCacheItem = null;
            if (searchedCacheItemName.EndsWith(".xml")) {
                relevantCacheItem =
                    dictationCacheItemInfos.SingleOrDefault(x =>
                    x.FileName.EndsWith(".xml"));
            } else if (searchedCacheItemName.fileHasMediaExtension()) {
                relevantCacheItem = dictationCacheItemInfos.SingleOrDefault(x =>
                x.FileName.fileHasMediaExtension());
            } else {
                relevantCacheItem = dictationCacheItemInfos.SingleOrDefault(x =>
                !x.FileName.EndsWith(".xml") &&
                !x.FileName.fileHasMediaExtension());
            }
            return relevantCacheItem;
        }

        /// <summary>
        /// Changes the hash only while the row's pending operation is Update; for any other state
        /// the call saves nothing.
        /// </summary>
        public void UpdateHashOfPendingCacheItem(CacheItemInfo cacheItem, byte[] newHash) {
            Trace.LogEnter(RepositoryClassName, "UpdateHashOfPendingCacheItem");
            if (!_Initialized) {
                throw new LocalCacheRepositoryNotInitializedException();
            }
            using (var ctx = new Entities(_ConnectionString)) {
                var item = GetCacheItem(ctx, cacheItem);

                if (item.Operation == (int)CacheItemOperation.Update) {
                    item.Hash = newHash;
                    _EFUpdateHelper.SaveChangesOfContext(ctx);
                }
            }
        }


        /// <summary>
        /// Deletes every backup row, but only when no row has a pending Update. If even one Update
        /// is pending, all backup rows are kept, including ones unrelated to it.
        /// </summary>
        public void DeleteOrphanedOldCacheItems() {
            Trace.LogEnter(RepositoryClassName, "DeleteOrphanedOldCacheItems");
            if (!_Initialized) {
                throw new LocalCacheRepositoryNotInitializedException();
            }
            using (var ctx = new Entities(_ConnectionString)) {
                var oldItems = ctx.OldCacheItemBeforeUpdates.ToArray();
                if (oldItems.Length == 0) {
                    return;
                }
                if (!ctx.CacheItems.Any(i => i.Operation == (int)CacheItemOperation.Update)) {
                    foreach (var item in oldItems) {
                        ctx.OldCacheItemBeforeUpdates.DeleteObject(item);
                    }
                    _EFUpdateHelper.SaveChangesOfContext(ctx);
                }
            }
        }

        /// <summary>
        /// Records when the upload of this row began; ExecuteCacheItemOperation and
        /// UndoCacheItemOperations reset it to null.
        /// </summary>
        public void SetBeginUploadStartedOfCacheItem(CacheItemInfo cacheItem, DateTime value) {
            Trace.LogEnter(RepositoryClassName, "SetBeginUploadStartedOfCacheItem");
            if (!_Initialized) {
                throw new LocalCacheRepositoryNotInitializedException();
            }
            using (var ctx = new Entities(_ConnectionString)) {
                var item = GetCacheItem(ctx, cacheItem);
                if (item == null) {
                    throw new CacheItemNotFoundException(cacheItem);
                }
                item.BeginUploadStarted = value;
                _EFUpdateHelper.SaveChangesOfContext(ctx);
            }
        }

        /// <summary>
        /// Removes every non-dirty row at the key, so a registration in progress survives. Each
        /// deletion is saved on its own, so an error partway through keeps the rows already
        /// removed.
        /// </summary>
        public void DeleteDuplicatedCacheItems(CacheItemInfoWithoutId cacheItemId) {
            Trace.LogEnter(RepositoryClassName, "DeleteDuplicatedCacheItems");
            if (!_Initialized) {
                throw new LocalCacheRepositoryNotInitializedException();
            }
            using (var ctx = new Entities(_ConnectionString)) {
                var items = GetCacheItems(ctx, cacheItemId);

                foreach (var item in items) {
                    if (item.IsDirty != true) {
                        ctx.CacheItems.DeleteObject(item);
                        _EFUpdateHelper.SaveChangesOfContext(ctx);
                    }
                    //No return statement here, in case of multiple items.
                }
            }
        }

        /// <summary>
        /// Does nothing when the dictation ID is unknown or the row already has an upload queue
        /// entry, so a repeated call does not queue the same dictation twice. Otherwise it saves
        /// the entry and raises UploadQueueItemAdded, whose handler exceptions reach the caller
        /// after the save.
        /// </summary>
        public void AddCacheItemOfDictationToUploadQueue(
            Guid dictationId, string accountName, DateTime queuedTime, byte priority,
            string extraInfo) {
            Trace.LogEnter(RepositoryClassName, "AddCacheItemOfDictationToUploadQueue",
                "dictationId = {0}, accountName = {1}, queuedTime = {2}, priority = {3}",
                dictationId, accountName, queuedTime, priority);
            if (!_Initialized) {
                throw new LocalCacheRepositoryNotInitializedException();
            }
            using (var ctx = new Entities(_ConnectionString)) {
                var cacheItem = GetCacheItem(ctx, dictationId);
                if (cacheItem == null) {
                    return;
                }
                if (cacheItem.CacheItemToUpload != null) {
                    // Has this upload already been added to the (local) upload queue?
                    // If so, it should already be in the server upload queue, unless that entry is corrupt.
                    return;
                }
                var newItemToUpload = new CacheItemToUpload();
                newItemToUpload.CacheItem = cacheItem;
                newItemToUpload.AccountName = accountName;
                newItemToUpload.Priority = priority;
                newItemToUpload.QueuedTime = queuedTime;
                newItemToUpload.ExtraInfo01 = extraInfo;

                ctx.CacheItemToUploads.AddObject(newItemToUpload);
                _EFUpdateHelper.SaveChangesOfContext(ctx);
                var handler = UploadQueueItemAdded;
                if (handler != null) {
                    handler(newItemToUpload.GetItemInfoFromCacheItemToUpload());
                }
            }
        }

        /// <summary>
        /// The cache item info and ExtraInfo01 are captured from the entry, saved, and then passed
        /// to the removal event; a missing entry does nothing and raises nothing.
        /// </summary>
        public void RemoveCacheItemOfDictationFromUploadQueue(Guid dictationId) {
            Trace.LogEnter(RepositoryClassName,
                            "RemoveCacheItemOfDictationFromUploadQueue", "{0}", dictationId);
            if (!_Initialized) {
                throw new LocalCacheRepositoryNotInitializedException();
            }
            using (var ctx = new Entities(_ConnectionString)) {
                var item = GetCacheItemToUpload(ctx, dictationId);
                if (item != null) {
                    CacheItemInfo cacheItemInfo = item.CacheItem.GetItemChangeInfoFromCacheItem().CacheItemInfoWithHash;
                    ctx.CacheItemToUploads.DeleteObject(item);
                    _EFUpdateHelper.SaveChangesOfContext(ctx);
                    RaiseUploadQueueItemDeletedEvent(cacheItemInfo, item.ExtraInfo01);
                }
            }
        }

        /// <summary>
        /// Removes the dictation at the key from the upload queue only when its row is still
        /// pending New. Any error is swallowed, so the call then does nothing. A row whose
        /// Operation is null reads as DBNull, whose ToString is an empty string, so int.Parse
        /// throws, the catch ends the call and the entry stays.
        /// </summary>
        public void RemoveDictationFromUploadQueueIfExistsOnlyLocally(
                           CacheItemInfoWithoutId cacheItemId) {
            Trace.LogEnter(RepositoryClassName,
                           "RemoveDictationFromUploadQueueIfExistsOnlyLocally");
            if (!_Initialized) {
                throw new LocalCacheRepositoryNotInitializedException();
            }
            try {
                const string cmd = "select c.DictationId, c.Operation from CacheItem AS c INNER JOIN CacheItemToUpload AS u " +
                            "ON c.DictationId = u.DictationId where " +
                            "c.FileName = @FileName AND c.WebDriveFolderId = @WebDriveFolderId " +
                            "AND c.subscriptionid = @subscriptionid and c.hierarchy = @hierarchy";

                SqlCeCommand command = new SqlCeCommand(cmd, _SqlCeConnection);

                command.Parameters.Add(new SqlCeParameter("@FileName", cacheItemId.FileName));
                command.Parameters.Add(new SqlCeParameter("@WebDriveFolderId", cacheItemId.WebDriveFolderId));
                command.Parameters.Add(new SqlCeParameter("@subscriptionid", cacheItemId.SubscriptionId));
                command.Parameters.Add(new SqlCeParameter("@hierarchy", cacheItemId.Hierarchy));

                using (var reader = command.ExecuteReader(System.Data.CommandBehavior.SingleResult)) {
                    if (!reader.Read()) {
                        return;
                    }
                    var operation = int.Parse(reader.GetValue(1).ToString());
                    var dictationToDeleteFromUploadQueue = Guid.Parse(reader.GetValue(0).ToString());
                    if (operation == (int)CacheItemOperation.New) {
                        RemoveCacheItemOfDictationFromUploadQueue(dictationToDeleteFromUploadQueue);
                    }
                }
            } catch { }
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, the query keeps entries of this account
        /// (compared case-insensitively) in this subscription, plus every entry whose item lies in
        /// one of the common folders, whatever its account or subscription. A null folder list
        /// behaves as an empty set.
        /// </summary>
        public CacheItemInfoToUpload[] GetUploadQueueContent(
            int subscriptionId, string accountName,
            IEnumerable<Guid> commonFolderIds) {
            Trace.LogEnter(RepositoryClassName,
                  "GetUploadQueueContent",
                        "subscriptionId = {0}, accountName = {1}",
                        subscriptionId, accountName);
            if (!_Initialized) {
                throw new LocalCacheRepositoryNotInitializedException();
            }
            var commonFolderIdSet = commonFolderIds != null ?
                                        new HashSet<Guid>(commonFolderIds) :
                                        new HashSet<Guid> { };
            var items = new List<CacheItemInfoToUpload>();
            using (var ctx = new Entities(_ConnectionString)) {
                var queue =
                    ctx.CacheItemToUploads.Where(c =>
                        String.Compare(c.AccountName, accountName, true) == 0
                        && c.CacheItem.SubscriptionId == subscriptionId
                        || commonFolderIdSet.Contains(c.CacheItem.WebDriveFolderId));
                foreach (var item in queue) {
                    items.Add(item.GetItemInfoFromCacheItemToUpload());
                }
            }
            return items.ToArray();
        }

        /// <summary>
        /// Looks up the queued row by dictation ID when one is given, or else by folder, hierarchy
        /// and file name, always within the subscription. No row means NotInUploadQueue. Operation
        /// New or Update means NewOrUpdateWaitingForUpload, and any other number means
        /// DeleteWaitingForUpload. A row with a null operation reads as an empty string that fails
        /// TryParse, which means ExistsOnServer. Any exception means NotInUploadQueue.
        /// </summary>
        public CacheItemStateInUploadQueue GetCacheItemStateInUploadQueue
                   (CacheItemInfo cacheItemId) {
            Trace.LogEnter(RepositoryClassName, "IsCacheItemInUploadQueue");
            if (!_Initialized) {
                throw new LocalCacheRepositoryNotInitializedException();
            }
            try {
                var cmd =
                    "select c.Operation from CacheItem AS c INNER JOIN CacheItemToUpload AS u " +
                                "ON c.DictationId = u.DictationId where " +
                                "c.subscriptionid = @subscriptionid";
                if (cacheItemId.DictationId != Guid.Empty) {
                    cmd = cmd + " AND c.DictationId = @DictationID";
                } else {
                    cmd = cmd + " AND c.FileName = @FileName" +
                          " AND c.WebDriveFolderId = @WebDriveFolderId" +
                          " AND c.hierarchy = @hierarchy";
                }

                SqlCeCommand command = new SqlCeCommand(cmd, _SqlCeConnection);

                command.Parameters.Add(new SqlCeParameter("@subscriptionid", cacheItemId.SubscriptionId));
                if (cacheItemId.DictationId != Guid.Empty) {
                    command.Parameters.Add(new SqlCeParameter("@DictationID", cacheItemId.DictationId));
                } else {
                    command.Parameters.Add(new SqlCeParameter("@FileName", cacheItemId.FileName));

                    command.Parameters.Add(new SqlCeParameter("@WebDriveFolderId", cacheItemId.WebDriveFolderId));
                    command.Parameters.Add(new SqlCeParameter("@hierarchy", cacheItemId.Hierarchy));
                }

                using (var reader = command.ExecuteReader(System.Data.CommandBehavior.SingleResult)) {
                    if (!reader.Read()) {
                        return CacheItemStateInUploadQueue.NotInUploadQueue;
                    }
                    int operation;
                    if (int.TryParse(reader.GetValue(0).ToString(), out operation)) {
                        return operation == (int)CacheItemOperation.New ||
                               operation == (int)CacheItemOperation.Update ?
                            CacheItemStateInUploadQueue.NewOrUpdateWaitingForUpload :
                            CacheItemStateInUploadQueue.DeleteWaitingForUpload;
                    }
                }
                return CacheItemStateInUploadQueue.ExistsOnServer;
            } catch {
                return CacheItemStateInUploadQueue.NotInUploadQueue;
            }
        }

        /// <summary>
        /// Disposes db connection object.
        /// </summary>
        public void Dispose() {
            // Closes only the shared raw connection. Entity contexts are disposed at the end of
            // each call, and nothing else is held between calls.
            Trace.LogEnter(RepositoryClassName, "Dispose");
            if (_SqlCeConnection != null) {
                _SqlCeConnection.Close();
            }
        }

    }
}
