/*
 * Ties a tree node to a folder on disk and gets that folder's dictation list from FolderDSManager.
 * GetDictationList registers the folder for watching only when no list exists yet under the node's
 * key. reload always registers it again after checking the folder on disk, and the manager then
 * drops the old entry and builds a fresh list. The path is never null, with "" meaning no folder,
 * and is copied into the FolderItem used for watching whenever either changes.
 */
using System.Data;
using System.IO;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes
{
    /// <summary>
    /// A node for a folder on disk: its dictation list is the watched list of that folder.
    /// </summary>
    internal class PhysFolderNode : FolderNodeBase
    {
        private string m_sFolderPath = "";

        internal PhysFolderNode(string sKey) : base(sKey)
        {
        }

        internal PhysFolderNode(string sKey, string sPath, FolderType folderType, bool? doesFolderExist) : base(sKey)
        {
            m_sFolderPath = sPath ?? "";
            FolderType = folderType;
            setCanShowSubfolderContentsInFileList(true);
            if (!UseCustomImageSetter) determineImages(doesFolderExist);
        }

        internal string FolderPath
        {
            get { return m_sFolderPath; }
            // Keeps an existing FolderItem on the same path, so the next registration watches the
            // new folder.
            set { m_sFolderPath = value ?? ""; if (FolderItem != null) FolderItem.Path = m_sFolderPath; }
        }

        /// <summary>The folder's list, watched from its first use on.</summary>
        internal override DataSet GetDictationList(bool? doesFolderExist)
        {
            if (FolderDSManager.I == null) return null;
            DataSet ds = FolderDSManager.I.getFolderDataSet(Key);
            if (ds == null && m_sFolderPath != "")
            {
                // When the caller does not know whether the folder exists (null), the resolved
                // path is checked on disk.
                bool exists = doesFolderExist ?? Directory.Exists(DirectoryHelper.resolvePath(m_sFolderPath));
                FolderContentsAvailable = exists;
                // Registration stores a new list in the manager, even an empty one for a missing
                // folder, and the lookup that follows fetches it.
                FolderDSManager.I.addWatchedFolder(ItemForWatching(), exists);
                ds = FolderDSManager.I.getFolderDataSet(Key);
            }
            return ds;
        }

        private FolderItem ItemForWatching()
        {
            // The FolderItem is made once and reused; only its path is refreshed.
            if (FolderItem == null)
                FolderItem = new FolderItem(Key, FolderType, m_sFolderPath, BaseText);
            FolderItem.Path = m_sFolderPath;
            return FolderItem;
        }

        internal override void reload(bool useCache)
        {
            if (FolderDSManager.I == null || m_sFolderPath == "") return;
            bool exists = Directory.Exists(DirectoryHelper.resolvePath(m_sFolderPath));
            FolderContentsAvailable = exists;
            FolderDSManager.I.addWatchedFolder(ItemForWatching(), exists);
        }

        /// <summary>Shows the count; with bReload the list is read from disk first.</summary>
        internal void refreshInfo(bool bReload)
        {
            if (bReload) reload(false);
            refreshInfo();
        }

        /// <summary>Reloads the list and, if the node is selected, shows it again.</summary>
        internal void refreshInfoWithReselect()
        {
            bool wasSelected = Selected;
            refreshInfo(true);
            if (wasSelected)
            {
                // Turning the selection off and on again makes it take effect anew, so the
                // reloaded list is shown.
                Selected = false;
                Selected = true;
            }
        }

        protected override void copyOwnMembers(ref object clone, bool? doesFolderExist)
        {
            base.copyOwnMembers(ref clone, doesFolderExist);
            ((PhysFolderNode)clone).m_sFolderPath = m_sFolderPath;
        }
    }
}
