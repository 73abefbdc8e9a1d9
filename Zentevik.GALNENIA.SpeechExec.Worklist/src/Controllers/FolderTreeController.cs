/*
 * Keeps static state for two trees: the folder tree, which has a local-folders top node and later
 * a cloud top node, and the devices tree, which holds the portable recorder's node. initialize
 * must run first because it stores the trees, fills them from the user's folder items and hooks
 * the select and label-edit handlers. onTreeAfterSelect records which tree was used last, and the
 * folder commands act on that tree's selected node. They change folders on disk, write the folder
 * items back through UserSettController and stop FolderDSManager watching removed or moved
 * folders. rebuildWebDriveTree creates the cloud folder list once and refreshes it, and
 * addWebDriveRootNode adds nodes under the list's top node.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.FolderTree.Treenodes;
using Zentevik.GALNENIA.SpeechExec.Common.Property;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.FolderList;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using SpExec.WebDrive.Client.Folders.Controls.Treenodes;
using SpExec.WebDrive.Client.Folders.FolderTree;
using SpExec.WebDrive.Client;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.FolderTree;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// Builds the folder tree and the devices tree from the user's folders and works on their
    /// nodes: the selected folder, its commands (create a subfolder, rename, remove from the tree,
    /// delete from disk) and the cloud's root nodes.
    /// </summary>
    internal static class FolderTreeController
    {
        private static DictationFoldersTree m_folderTree;
        private static DictationFoldersTree m_devicesTree;
        /// <summary>
        /// The tree whose node was selected last; the folder tree until a node is selected in the
        /// devices tree.
        /// </summary>
        private static DictationFoldersTree m_selectedTree;
        private static LocalFoldersTopNode m_localTopNode;
        /// <summary>
        /// Cloud nodes added by addWebDriveRootNode, kept so they can be expanded, named from their
        /// parent and forgotten when removed.
        /// </summary>
        private static readonly List<FolderNodeBase> m_webDriveRootNodes = new List<FolderNodeBase>();
        private static SELiveFolderList m_seLiveFolderList;
        /// <summary>
        /// Key saved by saveSelectedFolder; null until then, and kept across initialize.
        /// </summary>
        private static string m_sSavedSelectedFolderKey;
        /// <summary>
        /// Starts true, so the first update for a folder that is available raises no event, while
        /// the first one that finds it missing raises SelectedFolderDisconnected.
        /// </summary>
        private static bool m_bSelectedFolderAvailable = true;

        /// <summary>Raised when the selected folder can be reached again.</summary>
        internal static event Action SelectedFolderReconnected;
        /// <summary>Raised when the selected folder cannot be reached any more.</summary>
        internal static event Action SelectedFolderDisconnected;

        #region initialization

        /// <summary>
        /// Fills the trees with the user's folders: the workflow and added folders under the
        /// local folders node, the portable recorder's folder in the devices tree.
        /// </summary>
        internal static void initialize(DictationFoldersTree folderTree, DictationFoldersTree devicesTree)
        {
            Trace.LogEnter("FolderTreeController", "initialize");
            m_folderTree = folderTree;
            m_devicesTree = devicesTree;
            m_selectedTree = folderTree;
            // Forgetting the cloud list makes the next rebuildWebDriveTree create a new cloud top
            // node, because the tree's nodes are cleared below.
            m_webDriveRootNodes.Clear();
            m_seLiveFolderList = null;

            // Painting is held off while the trees are filled; the finally block ends the update
            // even if building a folder's node throws.
            folderTree.BeginUpdate();
            devicesTree.BeginUpdate();
            try
            {
                folderTree.Nodes.Clear();
                devicesTree.Nodes.Clear();
                // Falls back to the literal text when the resource has no entry.
                m_localTopNode = new LocalFoldersTopNode(WLStrings.ResourceManager.GetString("LOCAL_FOLDERS") ?? "Local folders");
                folderTree.Nodes.Add(m_localTopNode);

                foreach (FolderItem item in UserSettController.I.getFolderItems())
                {
                    // The recorder folder reuses the single DPMNode instance and goes to the
                    // devices tree. It is added even when the item is not visible, taking its
                    // visibility from the item.
                    if (item.Type == FolderType.DPM_FOLDER)
                    {
                        DPMNode.I.FolderItem = item;
                        DPMNode.I.BaseText = item.DisplayName;
                        DPMNode.I.FolderPath = item.Path;
                        DPMNode.I.Visible = item.Visible;
                        devicesTree.Nodes.Add(DPMNode.I);
                        continue;
                    }
                    // Hidden, virtual, temporary and backup folders get no node in the local
                    // folders.
                    if (!item.Visible || item.Type == FolderType.VIRTUAL_FOLDER || item.Type == FolderType.TEMP_FOLDER
                        || item.Type == FolderType.BACKUP_FOLDER)
                    {
                        continue;
                    }
                    FolderNodeBase node = createFolderNode(item, null, false);
                    m_localTopNode.Nodes.Add(node);
                    addSubfolderNodes(node as PhysFolderNode);
                    node.refreshInfo();
                }
                m_localTopNode.Expand();
            }
            finally
            {
                folderTree.EndUpdate();
                devicesTree.EndUpdate();
            }

            // Removing each handler before adding it keeps a repeated initialize from hooking it
            // twice.
            folderTree.AfterSelect -= onTreeAfterSelect;
            folderTree.AfterSelect += onTreeAfterSelect;
            devicesTree.AfterSelect -= onTreeAfterSelect;
            devicesTree.AfterSelect += onTreeAfterSelect;
            folderTree.AfterLabelEdit -= onTreeAfterLabelEdit;
            folderTree.AfterLabelEdit += onTreeAfterLabelEdit;
        }

        /// <summary>
        /// A node for the folder item: workflow folders are fixed, added folders may be renamed
        /// and removed. Cloud folders get their node from the cloud part.
        /// </summary>
        internal static FolderNodeBase createFolderNode(FolderItem folderItem, bool? doesFolderExist, bool bIsWebDriveFolder)
        {
            Trace.LogEnter("FolderTreeController", "createFolderNode", "{0}", folderItem.ID);
            if (bIsWebDriveFolder)
            {
                // Assumes the item is a SELiveFolderItem; any other item makes the cast throw.
                return createWebDriveFolderNode((SELiveFolderItem)folderItem, doesFolderExist);
            }

            PhysFolderNode node;
            if (folderItem.Type == FolderType.GENERIC_FOLDER)
            {
                // Generic folders get all three flags set, mail folders and the other workflow
                // folders none.
                node = new SpecialPhysFolderNode(folderItem.ID, folderItem.Path, folderItem.Type, doesFolderExist);
                node.SetFlags(true, true, true);
            }
            else if (folderItem.Type == FolderType.INBOX_FOLDER || folderItem.Type == FolderType.OUTBOX_FOLDER || folderItem.Type == FolderType.SENT_FOLDER)
            {
                node = new MailFolderNode(folderItem.ID, folderItem.Path, folderItem.Type, doesFolderExist);
                node.SetFlags(false, false, false);
            }
            else
            {
                node = new PhysFolderNode(folderItem.ID, folderItem.Path, folderItem.Type, doesFolderExist);
                node.SetFlags(false, false, false);
            }
            node.FolderItem = folderItem;
            node.BaseText = folderItem.DisplayName;
            return node;
        }

        /// <summary>
        /// A cloud folder's node: the to-do list is virtual, added folders may be renamed and
        /// removed, the cloud's workflow folders are fixed. Each node starts with its own
        /// online/offline behaviour.
        /// </summary>
        private static FolderNodeBase createWebDriveFolderNode(SELiveFolderItem folderItem, bool? doesFolderExist)
        {
            FolderNodeBase node;
            if (folderItem.Type == FolderType.VIRTUAL_FOLDER)
                node = new WebDriveToDoFolderNode();
            else if (folderItem.Type == FolderType.GENERIC_FOLDER)
                node = new WebDriveSpecialPhysFolderNode(folderItem.SELiveFolderKey, folderItem.Path, folderItem.Type, doesFolderExist);
            else
                node = new WebDrivePurePhysFolderNode { FolderPath = folderItem.Path, FolderType = folderItem.Type };
            // Every node type made above must implement IOnlineOfflineTreenode, or this cast
            // throws.
            IOnlineOfflineTreenode onlineNode = (IOnlineOfflineTreenode)node;
            onlineNode.AttachOnlineOfflineBehavior(new FolderTypedOnlineOfflineTreenodeBehavior(onlineNode, folderItem.Type));
            node.FolderItem = folderItem;
            node.BaseText = folderItem.DisplayName;
            return node;
        }

        /// <summary>Adds a node for every subfolder when the folder shows its subfolders.</summary>
        private static void addSubfolderNodes(PhysFolderNode parent)
        {
            // Nothing is added for a null parent, a parent without a folder item, a folder item
            // that does not show subfolders, or a path that does not exist.
            if (parent == null || parent.FolderItem == null || !parent.FolderItem.ShowSubfoldersInTree) return;
            string sPath = DirectoryHelper.resolvePath(parent.FolderPath);
            if (!Directory.Exists(sPath)) return;
            // Only direct subfolders get nodes, because nothing here recurses. Sorting by name
            // without regard to case fixes their order whatever order the file system returns.
            foreach (string sDir in Directory.GetDirectories(sPath).OrderBy(d => d, StringComparer.OrdinalIgnoreCase))
            {
                PurePhysFolderNode sub = createSubfolderNode(parent, sDir);
                parent.Nodes.Add(sub);
                sub.refreshInfo();
            }
        }

        private static PurePhysFolderNode createSubfolderNode(PhysFolderNode parent, string sDir)
        {
            // The key is the parent's key, a bar and the folder name. For example, a parent keyed
            // F12 and the folder C:\Dict\Cases give F12|Cases. The subfolder takes the parent's
            // folder type.
            PurePhysFolderNode sub = new PurePhysFolderNode(parent.Key + "|" + Path.GetFileName(sDir), sDir, parent.FolderType, true);
            sub.BaseText = Path.GetFileName(sDir);
            sub.SetFlags(true, false, true);
            return sub;
        }

        #endregion

        #region selection

        /// <summary>The tree in which a node was selected last.</summary>
        internal static DictationFoldersTree SelectedTree
        {
            get { return m_selectedTree; }
        }

        internal static FolderNodeBase SelectedFolderNode
        {
            // Null before initialize, or when the last used tree has no selected node.
            get { return m_selectedTree == null ? null : m_selectedTree.SelectedFolderNode; }
        }

        internal static FolderNodeBase getActiveNode()
        {
            return SelectedFolderNode;
        }

        /// <summary>The folder node of the key in either tree, or null.</summary>
        internal static FolderNodeBase getNode(string sKey)
        {
            // The folder tree is searched first, so if both trees know a key, its node wins. A
            // tree that is not set yet is skipped.
            foreach (DictationFoldersTree tree in new[] { m_folderTree, m_devicesTree })
            {
                FolderNodeBase node = tree == null ? null : tree.GetNodeByKey(sKey) as FolderNodeBase;
                if (node != null) return node;
            }
            return null;
        }

        internal static bool IsMailFolderSelected
        {
            get { return SelectedFolderNode is MailFolderNode; }
        }

        internal static bool IsArchiveFolderSelected
        {
            get
            {
                FolderNodeBase node = SelectedFolderNode;
                // Covers the archive folder of both roles.
                return node != null && (node.FolderType == FolderType.AUTH_ARCHIVE_FOLDER || node.FolderType == FolderType.TRAN_ARCHIVE_FOLDER);
            }
        }

        /// <summary>Remembers the selected folder, to select it again on the next load.</summary>
        internal static void saveSelectedFolder()
        {
            FolderNodeBase node = SelectedFolderNode;
            // With nothing selected, an earlier saved key stays.
            if (node != null) m_sSavedSelectedFolderKey = node.Key;
        }

        /// <summary>Selects the remembered folder, else the first folder; with
        /// bOnlyIfNoneSelected a folder already selected stays.</summary>
        internal static void loadPreSelectedFolder(bool bOnlyIfNoneSelected)
        {
            Trace.LogEnter("FolderTreeController", "loadPreSelectedFolder", "{0}", bOnlyIfNoneSelected);
            if (m_folderTree == null || (bOnlyIfNoneSelected && SelectedFolderNode != null)) return;
            // Falls back to the first local folder when no key was saved or its node no longer
            // exists. With no local folders, nothing is selected.
            FolderNodeBase node = m_sSavedSelectedFolderKey == null ? null : getNode(m_sSavedSelectedFolderKey);
            if (node == null && m_localTopNode != null && m_localTopNode.Nodes.Count > 0) node = m_localTopNode.Nodes[0] as FolderNodeBase;
            if (node != null) node.Selected = true;
        }

        /// <summary>Loads the folder's list now, ahead of the others.</summary>
        internal static void SetFolderInitToHighPriority(FolderNodeBase node)
        {
            // Priority here amounts to calling refreshInfo on the node straight away; null is
            // ignored.
            if (node != null) node.refreshInfo();
        }

        private static void onTreeAfterSelect(object sender, Infragistics.Win.UltraWinTree.SelectEventArgs e)
        {
            DictationFoldersTree tree = sender as DictationFoldersTree;
            // A select event with no selected node is ignored, so clearing the other tree's
            // selection below does not make that tree the selected one.
            if (tree == null || tree.SelectedNode == null) return;
            m_selectedTree = tree;
            DictationFoldersTree other = tree == m_folderTree ? m_devicesTree : m_folderTree;
            // Only one of the two trees keeps a selected node.
            if (other != null && other.SelectedNode != null) other.SelectedNode = null;
        }

        /// <summary>Switches the folder commands for the selected node: what the node allows is
        /// on, the rest off.</summary>
        internal static void updateFolderRelatedFunctionality(DictationFoldersTree tree, bool? doesFolderExist)
        {
            Trace.LogEnter("FolderTreeController", "updateFolderRelatedFunctionality");
            FolderNodeBase node = tree == null ? null : tree.ActiveFolderNode;
            PhysFolderNode physNode = node as PhysFolderNode;

            // Creating a subfolder needs a physical node with a path. Backing up a whole folder
            // needs a node that is also a cloud node.
            setContextFunctionality(FunctionalityID.MNU_FOLDER_CREATE_SUB_FOLDER, physNode != null && physNode.FolderPath != "");
            setContextFunctionality(FunctionalityID.MNU_FOLDER_RENAME, node != null && node.Renamable);
            setContextFunctionality(FunctionalityID.MNU_FOLDER_DELETE, node != null && node.Deletable);
            setContextFunctionality(FunctionalityID.MNU_FOLDER_BACKUP_ENTIRE_WEBDRIVEFOLDER, physNode is ISELiveTreeNode);
            setEnabled(FunctionalityID.MNU_FOLDER_REMOVE_FROM_TREE, node != null && node.Removable);
            setEnabled(FunctionalityID.MNU_TREE_REMOVE_FOLDER_FROM_TREE, node != null && node.Removable);
            setEnabled(FunctionalityID.MNU_FOLDER_PROPERTIES, node != null);
            setEnabled(FunctionalityID.MNU_TREE_FOLDER_PROPERTIES, node != null);

            // Having no node, or a node that is not physical, counts as available. A
            // doesFolderExist that is passed in overrides the node's own FolderContentsAvailable.
            bool bAvailable = physNode == null || (doesFolderExist ?? physNode.FolderContentsAvailable);
            // Events fire only when availability changes. Going from true to false raises
            // SelectedFolderDisconnected once, and further updates with false raise nothing until
            // the folder is reachable again.
            if (bAvailable != m_bSelectedFolderAvailable)
            {
                m_bSelectedFolderAvailable = bAvailable;
                // Copying the delegate before the null check keeps a handler removed in between
                // from leading to a call on null.
                Action handler = bAvailable ? SelectedFolderReconnected : SelectedFolderDisconnected;
                if (handler != null) handler();
            }
        }

        private static void setContextFunctionality(FunctionalityID funcID, bool bAvailable)
        {
            if (bAvailable) FunctionalityController.addContextDependentFunctionality(funcID);
            else FunctionalityController.removeContextDependentFunctionality(funcID);
        }

        private static void setEnabled(FunctionalityID funcID, bool bEnabled)
        {
            if (bEnabled) FunctionalityController.enableFunctionality(funcID);
            else FunctionalityController.disableFunctionality(funcID);
        }

        #endregion

        #region folder commands

        /// <summary>Asks for the name and path of a new top folder and adds it, as an added
        /// folder, to the local folders of the tree and to the user's folders.</summary>
        internal static void showNewFolderContextMenu()
        {
            Trace.LogEnter("FolderTreeController", "showNewFolderContextMenu");
            // Nothing happens before initialize.
            if (m_folderTree == null || m_localTopNode == null) return;
            DSSYSSETT.FOLDERSDataTable dtFolders = new DSSYSSETT.FOLDERSDataTable();
            PropertyColl properties = new PropertyColl();
            properties.Add(new FolderNodeProperty(dtFolders.DISPLAY_NAMEColumn.ColumnName) { Value = WLStrings.ResourceManager.GetString("NEW_FOLDER") ?? "New folder", Required = true });
            properties.Add(new FolderNodeProperty(dtFolders.PATHColumn.ColumnName) { Type = enBasicTypes.Directory, Value = "", Required = true });
            FolderItem item;
            using (FrmPropertyList dlgProperties = new FrmPropertyList())
            {
                dlgProperties.Text = WLStrings.FORM_TITLE_CREATE_NEW_FOLDER;
                dlgProperties.Properties = properties;
                if (dlgProperties.ShowDialog(m_folderTree.FindForm()) != DialogResult.OK) return;
                // The indexes follow the order the properties were added in: the name first, then
                // the path.
                item = new FolderItem(FolderType.GENERIC_FOLDER, dlgProperties.Properties[0].Value.Trim()) { Path = dlgProperties.Properties[1].Value.Trim() };
            }
            // A name or path that is empty after trimming adds nothing.
            if (item.DisplayName == "" || item.Path == "") return;
            // The folder is created on disk before the settings change, so a path that cannot be
            // created throws before anything is saved.
            Directory.CreateDirectory(DirectoryHelper.resolvePath(item.Path));
            UserSettController.I.setFolderItem(item);
            // doesFolderExist is passed as true because the folder was just created.
            FolderNodeBase node = createFolderNode(item, true, false);
            m_localTopNode.Nodes.Add(node);
            node.refreshInfo();
            node.Selected = true;
        }

        /// <summary>Creates a new folder on disk under the active folder and lets the user name
        /// its node.</summary>
        internal static void createSubFolderUnderActiveFolderNode()
        {
            Trace.LogEnter("FolderTreeController", "createSubFolderUnderActiveFolderNode");
            PhysFolderNode parent = getActiveNode() as PhysFolderNode;
            if (parent == null || parent.FolderPath == "") return;
            string sBase = WLStrings.ResourceManager.GetString("NEW_FOLDER") ?? "New folder";
            string sParentPath = DirectoryHelper.resolvePath(parent.FolderPath);
            string sDir = Path.Combine(sParentPath, sBase);
            // Counts up from 2 until a name is free. For example, with New folder and New folder
            // (2) present, New folder (3) is created.
            for (int i = 2; Directory.Exists(sDir); i++) sDir = Path.Combine(sParentPath, sBase + " (" + i + ")");
            Directory.CreateDirectory(sDir);

            PurePhysFolderNode sub = createSubfolderNode(parent, sDir);
            parent.Nodes.Add(sub);
            parent.Expand();
            sub.refreshInfo();
            sub.Selected = true;
            // The node is selected before editing starts; onTreeAfterLabelEdit handles the name
            // the user types.
            beginRename(sub);
        }

        /// <summary>Lets the user type a new name for the active folder.</summary>
        internal static void renameActiveFolderNode()
        {
            FolderNodeBase node = getActiveNode();
            if (node != null && node.Renamable) beginRename(node);
        }

        private static void beginRename(FolderNodeBase node)
        {
            if (node.TreeView == null) return;
            // Label editing is switched on only for this edit; onTreeAfterLabelEdit switches it
            // off again.
            node.TreeView.LabelEdit = true;
            // The edit starts from BaseText rather than whatever Text shows.
            node.Text = node.BaseText;
            node.BeginEdit();
        }

        /// <summary>A new name renames the subfolder on disk, or only the shown name of an added folder.</summary>
        private static void onTreeAfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            ((TreeView)sender).LabelEdit = false;
            FolderNodeBase node = e.Node as FolderNodeBase;
            if (node == null) return;
            // The tree never applies the typed label itself. A rename goes through
            // renameFolderNode, and refreshInfo then updates the node's display.
            e.CancelEdit = true;
            // A null label, a name that is empty after trimming, or the unchanged name renames
            // nothing.
            string sNewName = e.Label == null ? null : e.Label.Trim();
            if (!string.IsNullOrEmpty(sNewName) && sNewName != node.BaseText)
            {
                renameFolderNode(node, sNewName);
            }
            node.refreshInfo();
        }

        internal static void renameFolderNode(FolderNodeBase node, string sNewName)
        {
            Trace.LogEnter("FolderTreeController", "renameFolderNode", "{0}", sNewName);
            // For added top folders only the display name changes; the folder on disk keeps its
            // path. node.FolderItem must be set.
            if (node is SpecialPhysFolderNode)
            {
                node.BaseText = sNewName;
                node.FolderItem.DisplayName = sNewName;
                UserSettController.I.setFolderItem(node.FolderItem);
                return;
            }
            PurePhysFolderNode sub = node as PurePhysFolderNode;
            // Nodes of other types, such as workflow and mail folders, are left as they are.
            if (sub == null) return;
            string sOldPath = DirectoryHelper.resolvePath(sub.FolderPath);
            // Trimming a trailing separator makes GetDirectoryName return the parent. For example,
            // C:\Dict\Cases\ becomes C:\Dict\Cases, its parent is C:\Dict, and the new name Urgent
            // gives C:\Dict\Urgent.
            string sNewPath = Path.Combine(Path.GetDirectoryName(sOldPath.TrimEnd(Path.DirectorySeparatorChar)), sNewName);
            // Watching stops under the node's key before the move. The key is not changed
            // afterwards, so it still ends in the old folder name.
            FolderDSManager.I.removeWatchedFolder(sub.Key);
            // If the move throws, for example because the target exists, the node keeps its old
            // path and name, because they are assigned only after the move.
            Directory.Move(sOldPath, sNewPath);
            sub.FolderPath = sNewPath;
            sub.BaseText = sNewName;
        }

        /// <summary>Takes the active added folder out of the tree and the user's folders; the
        /// folder on disk stays.</summary>
        internal static void removeActiveFolderNodeFromTree()
        {
            FolderNodeBase node = getActiveNode();
            if (node == null || !node.Removable) return;
            removeNodeFromTree(node, true);
        }

        internal static void removeNodeFromTree(FolderNodeBase node, bool bSave)
        {
            Trace.LogEnter("FolderTreeController", "removeNodeFromTree", "{0}", node.Key);
            // Removing the node from the root list does nothing when the node is not a cloud node.
            node.Remove();
            m_webDriveRootNodes.Remove(node);
            if (FolderDSManager.I != null) FolderDSManager.I.removeWatchedFolder(node.Key);
            if (bSave && node.FolderItem != null)
            {
                // With bSave, every folder item of the node's type except this one is written
                // back, which drops the folder from the user's folders.
                FolderItem[] remaining = UserSettController.I.getFolderItems(node.FolderItem.Type).Where(f => f.ID != node.FolderItem.ID).ToArray();
                UserSettController.I.setAllFolderItems(remaining, true, node.FolderItem.Type.ID);
            }
        }

        /// <summary>Deletes the active folder with its contents from disk, after asking; an added
        /// folder also leaves the user's folders.</summary>
        internal static void deleteActiveFolderNodeFromDisk()
        {
            PhysFolderNode node = getActiveNode() as PhysFolderNode;
            if (node == null || !node.Deletable) return;
            // Without the resource, the question shows only the path.
            string sQuestion = string.Format(WLStrings.ResourceManager.GetString("MESSAGE_CONFIRM_DELETE_FOLDER_X") ?? "{0}", node.FolderPath);
            if (MessageBox.Show(m_folderTree.FindForm(), sQuestion, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            if (FolderDSManager.I != null) FolderDSManager.I.removeWatchedFolder(node.Key);
            // Deletes recursively. The node and its settings entry are removed only after the
            // delete succeeds.
            Directory.Delete(DirectoryHelper.resolvePath(node.FolderPath), true);
            removeNodeFromTree(node, true);
        }

        /// <summary>Shows the type, name and path of the folder (the active one when none is
        /// given); a new name renames the folder as the tree's rename does.</summary>
        internal static void showActiveFolderNodeProperties(FolderNodeBase node)
        {
            Trace.LogEnter("FolderTreeController", "showActiveFolderNodeProperties");
            if (node == null) node = getActiveNode();
            if (node == null) return;
            DSSYSSETT.FOLDERSDataTable dtFolders = new DSSYSSETT.FOLDERSDataTable();
            PropertyColl properties = new PropertyColl();
            // The order of the properties matters: the name is read back at index 1. The type and
            // path are read-only, and nodes that are not physical show an empty path.
            properties.Add(new FolderNodeProperty(dtFolders.TYPEColumn.ColumnName) { Value = node.FolderType.Text, Editable = false });
            // The name can be edited only when the node is renamable and its folder item, if it
            // has one, is not locked for the current user.
            properties.Add(new FolderNodeProperty(dtFolders.DISPLAY_NAMEColumn.ColumnName)
            {
                Value = node.BaseText,
                Editable = node.Renamable && (node.FolderItem == null || !node.FolderItem.LockedForCurrentUser),
                Required = true
            });
            properties.Add(new FolderNodeProperty(dtFolders.PATHColumn.ColumnName) { Type = enBasicTypes.Directory, Value = (node as PhysFolderNode)?.FolderPath ?? "", Editable = false });

            using (FrmPropertyList dlgProperties = new FrmPropertyList())
            {
                dlgProperties.Text = WLStrings.FORM_TITLE_EDIT_FOLDER_PROPERTIES;
                dlgProperties.Properties = properties;
                // A node that is not in a tree gets no owner form. Cancel returns here, before any
                // refresh.
                if (dlgProperties.ShowDialog(node.TreeView == null ? null : node.TreeView.FindForm()) != DialogResult.OK) return;
                string sNewName = dlgProperties.Properties[1].Value.Trim();
                if (sNewName != "" && sNewName != node.BaseText) renameFolderNode(node, sNewName);
            }
            // Refreshed after OK even when the name did not change.
            node.refreshInfo();
        }

        /// <summary>The folder settings are a page of the general settings dialog.</summary>
        internal static void showFolderSettings()
        {
            UserSettController.I.showGeneralSettingsDialog(enGeneralSettingsNode.Folders);
        }

        #endregion

        #region cloud root nodes

        /// <summary>True while the cloud folders are being rebuilt.</summary>
        internal static bool IsRebuildingSELiveTree { get; private set; }

        /// <summary>The text of the cloud's top node (with the account name), or "".</summary>
        internal static string SpeechLiveTopNodeWithAccountName
        {
            get
            {
                FolderNodeBase root = m_webDriveRootNodes.FirstOrDefault();
                // The text comes from the parent of the first cloud node, which is the cloud top
                // node. It is empty when there are no cloud nodes or the first one is not
                // attached.
                return root == null || root.Parent == null ? "" : root.Parent.Text;
            }
        }

        /// <summary>Adds a cloud folder's node to the folder tree.</summary>
        internal static void addWebDriveRootNode(FolderNodeBase node, FolderItem folderItem, bool bSpecial, bool? doesFolderExist)
        {
            // The cloud list must already exist, since it is created only in rebuildWebDriveTree
            // and cleared by initialize. A display text the node already has is kept.
            Trace.LogEnter("FolderTreeController", "addWebDriveRootNode", "{0}", folderItem.ID);
            node.FolderItem = folderItem;
            if (node.BaseText == "") node.BaseText = folderItem.DisplayName;
            m_seLiveFolderList.TopNode.Nodes.Add(node);
            m_webDriveRootNodes.Add(node);
        }

        /// <summary>
        /// Builds the cloud part of the folder tree from the cloud settings: the top node (with
        /// the account name) beside the local folders, holding the nodes of the account's selected
        /// folders; a folder no longer selected loses its node, a cloud switched off its top node.
        /// </summary>
        internal static void rebuildWebDriveTree()
        {
            Trace.LogEnter("FolderTreeController", "rebuildWebDriveTree");
            WebDriveSettingsController settings = ObjectFactory.GetInstance<WebDriveSettingsController>();
            // The flag stays true for the whole rebuild. The finally block resets it even after
            // the early return or an exception.
            IsRebuildingSELiveTree = true;
            try
            {
                // The list and its top node are made once and reused until initialize clears them.
                if (m_seLiveFolderList == null)
                {
                    var topNode = new SELiveFoldersTopNode();
                    var performer = new WebDriveFolderTreeNodeOperationPerformer();
                    performer.Initialize(topNode);
                    m_seLiveFolderList = new SELiveFolderList(performer, topNode);
                }
                SELiveFoldersTopNode seLiveTopNode = m_seLiveFolderList.TopNode;
                if (!settings.IsWebDriveEnabled)
                {
                    // With the cloud switched off, an empty update clears the list before its top
                    // node leaves the tree.
                    m_seLiveFolderList.Update(new SELiveFolderItem[0]);
                    seLiveTopNode.Remove();
                    return;
                }
                seLiveTopNode.BaseText = settings.Settings.APPSETTINGS.GetSettingValue("WebDrive_AccountName");
                // The top node is added only when it is not in a tree. After it was removed while
                // the cloud was off, the next rebuild with the cloud on adds it again.
                if (seLiveTopNode.Control == null) m_folderTree.Nodes.Add(seLiveTopNode);
                WebDriveUtility utility = ObjectFactory.GetInstance<WebDriveUtility>();
                // Only folders selected in the cloud settings are passed on. Each is keyed by
                // subscription and folder ID, with its type mapped to a local folder type, its
                // local path and its friendly name.
                m_seLiveFolderList.Update(settings.Settings.LIVEFOLDERS.Where(f => f.IsSelected).Select(f => new SELiveFolderItem(
                    new SELiveFolderKey(f.SubscriptionID, f.FolderID), getLocalFolderType(settings.GetSELiveFolderTypeForFolderID(f.FolderID)),
                    utility.GetLocalPathForWebfolderId(f.SubscriptionID, f.FolderID), f.GetFriendlyName())));
                seLiveTopNode.Expand();
            }
            finally
            {
                IsRebuildingSELiveTree = false;
            }
        }

        /// <summary>The local folder type a cloud folder of the type stands for in this role.</summary>
        private static FolderType getLocalFolderType(WebDriveFolderTypes folderType)
        {
            // Pending and Typing map to the typist's pending folder in both roles, while Finished
            // and Archive depend on the role. Any other type becomes a generic folder, which
            // createWebDriveFolderNode turns into a WebDriveSpecialPhysFolderNode.
            switch (folderType)
            {
                case WebDriveFolderTypes.Pending:
                case WebDriveFolderTypes.Typing:
                    return FolderType.TRAN_PENDING_FOLDER;
                case WebDriveFolderTypes.Finished:
                    return RoleInfo.IsAuthor ? FolderType.AUTH_FINISH_FOLDER : FolderType.TRANSCRIBE_FINISHED_FOLDER;
                case WebDriveFolderTypes.Archive:
                    return RoleInfo.IsAuthor ? FolderType.AUTH_ARCHIVE_FOLDER : FolderType.TRAN_ARCHIVE_FOLDER;
                default:
                    return FolderType.GENERIC_FOLDER;
            }
        }

        internal static void ExpandWebDriveRootNode()
        {
            // Only nodes added through addWebDriveRootNode and not removed since are expanded.
            foreach (FolderNodeBase node in m_webDriveRootNodes)
            {
                node.Expand();
            }
        }

        #endregion
    }
}
