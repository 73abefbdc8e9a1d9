using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement
{
    /// <summary>
    /// Keeps one dictation list (DSFILELIST) per watched folder, filled from the dictation files
    /// in the folder, and follows the folder's changes with a file system watcher. Tells about
    /// created, changed and deleted dictations; applies the list filter and sort to the lists.
    /// </summary>
    internal class FolderDSManager
    {
        #region ---------------- Types and fields ----------------

        /// <summary>
        /// The audio files that are dictations.
        /// </summary>
        private static readonly string[] DictationExtensions = { ".dss", ".ds2", ".wav", ".mp3", ".wma", ".m4a", ".aac", ".dra" };

        private class WatchedFolder
        {
            internal FolderItem Item;
            internal string Path;
            internal bool IsWebDrive;
            internal DSFILELIST DataSet;
            internal FileSystemWatcher Watcher;
        }

        private static FolderDSManager m_instance = null;

        private readonly Dictionary<string, WatchedFolder> m_folders = new Dictionary<string, WatchedFolder>();
        private string m_sFileListFilterString = "";
        private string m_sFileListSortString = "";

        #endregion

        #region ---------------- Construction, events, properties ----------------

        private FolderDSManager()
        {
            DictationEventsEnabled = true;
        }

        internal static FolderDSManager I
        {
            get { return m_instance; }
        }

        internal static void initialize()
        {
            Trace.LogEnter("FolderDSManager", "initialize");
            m_instance = new FolderDSManager();
        }

        /// <summary>
        /// Stops watching all folders.
        /// </summary>
        internal static void deinitialize()
        {
            Trace.LogEnter("FolderDSManager", "deinitialize");
            if (m_instance != null)
            {
                foreach (string folderID in m_instance.m_folders.Keys.ToArray())
                {
                    m_instance.removeWatchedFolder(folderID);
                }
                m_instance = null;
            }
        }

        /// <summary>
        /// A dictation was added or changed: a list with its one row, its properties, whether the
        /// list had it already, the kind and the ID of its folder.
        /// </summary>
        internal event Action<DSFILELIST, IDictationProperty, bool, ModifiedDictationFolderType, string> DictationCreatedOrModified;

        /// <summary>
        /// A dictation was removed from the lists: its audio file and the kind of its folder.
        /// </summary>
        internal event Action<string, ModifiedDictationFolderType> DictationDeleted;

        /// <summary>
        /// As <see cref="DictationDeleted"/>, raised before it, with the folder's ID.
        /// </summary>
        internal event Action<string, ModifiedDictationFolderType, string> DictationDeletedSynchron;

        /// <summary>
        /// A folder was added to or removed from the watched folders.
        /// </summary>
        internal event Action<string, FolderType> FolderPropertiesChanged;

        /// <summary>
        /// The dictations of a pending folder changed.
        /// </summary>
        internal event EventHandler TranPendingFolderContentsChanged;

        /// <summary>
        /// False while the program itself changes many dictations; the lists are still updated,
        /// only the dictation events are not raised.
        /// </summary>
        internal bool DictationEventsEnabled { get; set; }

        internal bool UseFilters { get; set; }

        internal string FileListFilterString
        {
            get { return m_sFileListFilterString; }
        }

        internal string FileListSortString
        {
            get { return m_sFileListSortString; }
            set
            {
                m_sFileListSortString = value ?? "";
                applyFilterAndSort();
            }
        }

        #endregion

        #region ---------------- Watched folders ----------------

        /// <summary>
        /// Lists the folder's dictations and watches the folder (with its subfolders when the
        /// folder shows their contents). A folder that does not exist gets an empty list.
        /// </summary>
        internal void addWatchedFolder(FolderItem folderItem, bool? doesFolderExist)
        {
            addFolder(folderItem, doesFolderExist != false, false);
        }

        /// <summary>
        /// As <see cref="addWatchedFolder"/>, for a folder of the cloud's local copy.
        /// </summary>
        internal void addWatchedWebDriveFolder(FolderItem folderItem, bool? doesFolderExist)
        {
            addFolder(folderItem, doesFolderExist != false, true);
        }

        private void addFolder(FolderItem folderItem, bool doesFolderExist, bool isWebDrive)
        {
            Trace.LogEnter("FolderDSManager", "addFolder", "{0}, {1}, {2}", folderItem.ID, doesFolderExist, isWebDrive);
            removeWatchedFolder(folderItem.ID);

            WatchedFolder folder = new WatchedFolder();
            folder.Item = folderItem;
            folder.Path = DirectoryHelper.resolvePath(folderItem.Path);
            folder.IsWebDrive = isWebDrive;
            folder.DataSet = new DSFILELIST();
            if (doesFolderExist && Directory.Exists(folder.Path))
            {
                SearchOption option = folderItem.ShowSubfolderContentsInFileList ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
                DSFILELIST.DICTATIONDataTable table = folder.DataSet.DICTATION;
                table.BeginLoadData();
                foreach (string file in Directory.GetFiles(folder.Path, "*", option).Where(isDictationFile))
                {
                    fillRow(table, folder, file);
                }
                table.EndLoadData();

                folder.Watcher = new FileSystemWatcher(folder.Path);
                folder.Watcher.IncludeSubdirectories = folderItem.ShowSubfolderContentsInFileList;
                folder.Watcher.Created += (s, e) => onFileChanged(folder, e.FullPath);
                folder.Watcher.Changed += (s, e) => onFileChanged(folder, e.FullPath);
                folder.Watcher.Deleted += (s, e) => onFileDeleted(folder, e.FullPath);
                folder.Watcher.Renamed += (s, e) => { onFileDeleted(folder, e.OldFullPath); onFileChanged(folder, e.FullPath); };
                folder.Watcher.EnableRaisingEvents = true;
            }
            applyFilterAndSort(folder.DataSet);
            lock (m_folders)
            {
                m_folders[folderItem.ID] = folder;
            }
            FolderPropertiesChanged?.Invoke(folderItem.ID, folderItem.Type);
        }

        internal void removeWatchedFolder(string folderID)
        {
            Trace.LogEnter("FolderDSManager", "removeWatchedFolder", "{0}", folderID);
            WatchedFolder folder;
            lock (m_folders)
            {
                if (!m_folders.TryGetValue(folderID, out folder))
                {
                    return;
                }
                m_folders.Remove(folderID);
            }
            if (folder.Watcher != null)
            {
                folder.Watcher.EnableRaisingEvents = false;
                folder.Watcher.Dispose();
            }
            FolderPropertiesChanged?.Invoke(folderID, folder.Item.Type);
        }

        /// <summary>
        /// The dictation list of the watched folder, or null.
        /// </summary>
        internal DSFILELIST getFolderDataSet(string folderID)
        {
            WatchedFolder folder;
            lock (m_folders)
            {
                return m_folders.TryGetValue(folderID, out folder) ? folder.DataSet : null;
            }
        }

        /// <summary>
        /// The lists of the local pending folders, for the typist tray.
        /// </summary>
        internal DataSet[] getTypistTrayInputDSs()
        {
            return getDataSets(f => !f.IsWebDrive && f.Item.Type == FolderType.TRAN_PENDING_FOLDER);
        }

        /// <summary>
        /// The lists of the cloud's pending folders.
        /// </summary>
        internal DataSet[] getWebDriveToDoInputDataSets()
        {
            return getDataSets(f => f.IsWebDrive && f.Item.Type == FolderType.TRAN_PENDING_FOLDER);
        }

        private DataSet[] getDataSets(Func<WatchedFolder, bool> predicate)
        {
            lock (m_folders)
            {
                return m_folders.Values.Where(predicate).Select(f => (DataSet)f.DataSet).ToArray();
            }
        }

        #endregion

        #region ---------------- Dictation entries ----------------

        /// <summary>
        /// Reads the dictation again into the list of each watched folder that holds it.
        /// </summary>
        internal void refreshDictationEntry(string dictationFileSpec)
        {
            Trace.LogEnter("FolderDSManager", "refreshDictationEntry", "{0}", dictationFileSpec);
            string audioFile = audioFileOf(dictationFileSpec);
            foreach (WatchedFolder folder in foldersHolding(audioFile))
            {
                if (File.Exists(audioFile))
                {
                    bool existing;
                    IDictationProperty properties;
                    lock (folder.DataSet)
                    {
                        existing = folder.DataSet.DICTATION.FindByFileSpec(audioFile) != null;
                        properties = fillRow(folder.DataSet.DICTATION, folder, audioFile);
                    }
                    raiseCreatedOrModified(folder, audioFile, properties, existing);
                }
                else
                {
                    removeEntry(folder, audioFile);
                }
            }
        }

        internal void refreshDictationEntries(IEnumerable<string> dictationFileSpecs)
        {
            refreshDictationEntries(dictationFileSpecs, true);
        }

        internal void refreshDictationEntries(System.Collections.Specialized.StringCollection dictationFileSpecs)
        {
            refreshDictationEntries(dictationFileSpecs.Cast<string>(), true);
        }

        /// <summary>
        /// Reads the dictations again; without <paramref name="raiseEvents"/> no dictation events
        /// are raised.
        /// </summary>
        internal void refreshDictationEntries(IEnumerable<string> dictationFileSpecs, bool raiseEvents)
        {
            bool eventsEnabled = DictationEventsEnabled;
            DictationEventsEnabled = eventsEnabled && raiseEvents;
            try
            {
                foreach (string dictationFileSpec in dictationFileSpecs)
                {
                    refreshDictationEntry(dictationFileSpec);
                }
            }
            finally
            {
                DictationEventsEnabled = eventsEnabled;
            }
        }

        /// <summary>
        /// Removes the dictation from the lists (its files stay).
        /// </summary>
        internal void deleteDictationEntry(string dictationFileSpec)
        {
            Trace.LogEnter("FolderDSManager", "deleteDictationEntry", "{0}", dictationFileSpec);
            string audioFile = audioFileOf(dictationFileSpec);
            foreach (WatchedFolder folder in foldersHolding(audioFile))
            {
                removeEntry(folder, audioFile);
            }
        }

        internal void deleteDictationEntries(IEnumerable<string> dictationFileSpecs)
        {
            foreach (string dictationFileSpec in dictationFileSpecs)
            {
                deleteDictationEntry(dictationFileSpec);
            }
        }

        /// <summary>
        /// Sets the lock column of all rows again from the dictations' lock, state and last user.
        /// </summary>
        internal void reapplyLockedByStateValues()
        {
            Trace.LogEnter("FolderDSManager", "reapplyLockedByStateValues");
            lock (m_folders)
            {
                foreach (WatchedFolder folder in m_folders.Values)
                {
                    lock (folder.DataSet)
                    {
                        foreach (DSFILELIST.DICTATIONRow row in folder.DataSet.DICTATION.Rows)
                        {
                            IDictationProperty properties = DictContWrapper.getDictationPropertyObject(row.FILESPEC);
                            row.LOCKED = DictContWrapper.isLockedForCurrentUser(properties.Locked, properties.State, properties.LastUserName);
                        }
                    }
                }
            }
        }

        #endregion

        #region ---------------- Filter ----------------

        /// <summary>
        /// Sets the filter (as a row filter expression over the list's columns) of all lists; an
        /// empty expression shows all dictations.
        /// </summary>
        internal void setFileListFilter(object filter, string filterString)
        {
            Trace.LogEnter("FolderDSManager", "setFileListFilter", "{0}", filterString);
            m_sFileListFilterString = filterString ?? "";
            UseFilters = m_sFileListFilterString != "";
            applyFilterAndSort();
        }

        private void applyFilterAndSort()
        {
            lock (m_folders)
            {
                foreach (WatchedFolder folder in m_folders.Values)
                {
                    applyFilterAndSort(folder.DataSet);
                }
            }
        }

        private void applyFilterAndSort(DSFILELIST dataSet)
        {
            dataSet.DICTATION.DefaultView.RowFilter = UseFilters ? m_sFileListFilterString : "";
            dataSet.DICTATION.DefaultView.Sort = m_sFileListSortString;
        }

        #endregion

        #region ---------------- Helpers ----------------

        private static bool isDictationFile(string fileSpec)
        {
            return DictationExtensions.Contains(Path.GetExtension(fileSpec).ToLowerInvariant());
        }

        /// <summary>
        /// The audio file of a dictation named by its audio file or its ".xml" file.
        /// </summary>
        private static string audioFileOf(string dictationFileSpec)
        {
            string fullPath = Path.GetFullPath(dictationFileSpec);
            return fullPath.EndsWith(DictationProperty.XML_EXTENSION, StringComparison.OrdinalIgnoreCase)
                ? fullPath.Substring(0, fullPath.Length - DictationProperty.XML_EXTENSION.Length)
                : fullPath;
        }

        /// <summary>
        /// The watched folders whose list shows the file.
        /// </summary>
        private List<WatchedFolder> foldersHolding(string audioFile)
        {
            lock (m_folders)
            {
                return m_folders.Values.Where(f => holds(f, audioFile)).ToList();
            }
        }

        private static bool holds(WatchedFolder folder, string audioFile)
        {
            string directory = Path.GetDirectoryName(audioFile);
            if (folder.Item.ShowSubfolderContentsInFileList)
            {
                return DirectoryHelper.addMissingBackslash(directory).StartsWith(DirectoryHelper.addMissingBackslash(Path.GetFullPath(folder.Path)), StringComparison.OrdinalIgnoreCase);
            }
            return DirectoryHelper.dirCompareByPath(directory, folder.Path);
        }

        private static ModifiedDictationFolderType folderTypeOf(WatchedFolder folder)
        {
            return folder.Item.Type == FolderType.TRAN_PENDING_FOLDER ? ModifiedDictationFolderType.TranPendingFolder : ModifiedDictationFolderType.Other;
        }

        /// <summary>
        /// Writes the dictation's file and property values into its row (added when missing).
        /// </summary>
        private static IDictationProperty fillRow(DSFILELIST.DICTATIONDataTable table, WatchedFolder folder, string audioFile)
        {
            DictationProperty properties = (DictationProperty)DictContWrapper.getDictationPropertyObject(audioFile);
            DSFILELIST.DICTATIONRow row = table.FindByFileSpec(audioFile);
            bool isNew = row == null;
            if (isNew)
            {
                row = table.NewDICTATIONRow();
                row.FILESPEC = audioFile;
            }
            row.FILENAME = Path.GetFileName(audioFile);
            row.FOLDER_ID = folder.Item.ID;
            // Without a length in the properties, the audio file gives it.
            if (properties.DictationLength == 0)
            {
                properties.DictationLength = DictContWrapper.getDictationAudioInfoObject(audioFile)?.Length ?? 0;
            }
            foreach (string propertyIdentifier in properties.PropertyIdentifiers)
            {
                if (table.Columns.Contains(propertyIdentifier))
                {
                    object value = null;
                    properties.GetCustomProperty(propertyIdentifier, ref value);
                    row[propertyIdentifier] = value ?? table.Columns[propertyIdentifier].DefaultValue;
                }
            }
            row.LOCKED = DictContWrapper.isLockedForCurrentUser(properties.Locked, properties.State, properties.LastUserName);
            row.ENCRYPTED = properties.Encrypted;
            row.DICTLENGTHSECONDS = properties.DictationLength / 1000;
            row.INNER_ISURGENT = DictContWrapper.isUrgent(properties.Priority);
            row.INNER_ISDELIVERY = properties.DictationType == DictationType.Delivery_Remote || properties.DictationType == DictationType.Delivery_SR;
            row.INNER_LAST_USER = properties.LastUserName;
            if (isNew)
            {
                table.Rows.Add(row);
            }
            return properties;
        }

        private void removeEntry(WatchedFolder folder, string audioFile)
        {
            lock (folder.DataSet)
            {
                DSFILELIST.DICTATIONRow row = folder.DataSet.DICTATION.FindByFileSpec(audioFile);
                if (row == null)
                {
                    return;
                }
                if (DictationEventsEnabled)
                {
                    DictationDeletedSynchron?.Invoke(audioFile, folderTypeOf(folder), folder.Item.ID);
                }
                folder.DataSet.DICTATION.Rows.Remove(row);
            }
            if (DictationEventsEnabled)
            {
                DictationDeleted?.Invoke(audioFile, folderTypeOf(folder));
                raiseContentsChanged(folder);
            }
        }

        private void raiseCreatedOrModified(WatchedFolder folder, string audioFile, IDictationProperty properties, bool existing)
        {
            if (!DictationEventsEnabled)
            {
                return;
            }
            if (DictationCreatedOrModified != null)
            {
                DSFILELIST single = new DSFILELIST();
                lock (folder.DataSet)
                {
                    single.DICTATION.ImportRow(folder.DataSet.DICTATION.FindByFileSpec(audioFile));
                }
                DictationCreatedOrModified(single, properties, existing, folderTypeOf(folder), folder.Item.ID);
            }
            raiseContentsChanged(folder);
        }

        private void raiseContentsChanged(WatchedFolder folder)
        {
            if (folder.Item.Type == FolderType.TRAN_PENDING_FOLDER)
            {
                TranPendingFolderContentsChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void onFileChanged(WatchedFolder folder, string fileSpec)
        {
            string audioFile = audioFileOf(fileSpec);
            if (!isDictationFile(audioFile))
            {
                return;
            }
            try
            {
                refreshDictationEntry(audioFile);
            }
            catch (Exception ex)
            {
                // A file still being written is read again on its next change.
                Trace.LogDebug(ex);
            }
        }

        private void onFileDeleted(WatchedFolder folder, string fileSpec)
        {
            if (isDictationFile(fileSpec))
            {
                deleteDictationEntry(fileSpec);
            }
        }

        #endregion
    }
}
