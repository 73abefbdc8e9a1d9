/*
 * Carries out folder-tree operations for the cloud-drive folder code. It creates nodes for
 * SpeechLive folder items, adds them to and removes them from the tree and folder watching, and
 * starts or configures the cloud drive through functionality IDs. Node creation and tree changes
 * go through FolderTreeController, while the node's type decides the refresh and hide handling.
 */
using Zentevik.GALNENIA.SpeechExec.Worklist.Distribution;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.FolderTree.Treenodes;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.UserAccess;

using SpExec.WebDrive.Client.Folders.FolderTree;
using SpExec.WebDrive.Client.Folders.Controls.Treenodes;
using SpExec.WebDrive.Client.Folders.Routines;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.FolderTree
{
    public class WebDriveFolderTreeNodeOperationPerformer : IFolderTreeNodeOperationPerformer
    {
        private SELiveFoldersTopNode _seLiveTopNode;

        public void Initialize(SELiveFoldersTopNode seLiveTopNode)
        {
            Trace.LogEnter("WebDriveFolderTreeNodeOperationPerformer", "Initialize");
            _seLiveTopNode = seLiveTopNode;
        }

        public IOnlineOfflineTreenode CreateFolderTreeNode(SELiveFolderItem folderItem)
        {
            Trace.LogEnter("WebDriveFolderTreeNodeOperationPerformer", "CreateFolderTreeNode");
            // The cast throws if the controller returns a node that does not implement
            // IOnlineOfflineTreenode.
            return (IOnlineOfflineTreenode)FolderTreeController.createFolderNode(folderItem, null, true);
        }

        public void AddFolderTreeNodeToDictationManagement(IOnlineOfflineTreenode folderNode, SELiveFolderItem folderItem)
        {
            Trace.LogEnter("WebDriveFolderTreeNodeOperationPerformer", "AddFolderTreeNodeToDictationManagement");

            if (folderNode != null)
            {
                var folderNodeAsBase = folderNode as FolderNodeBase;
                // Special physical folder nodes are flagged to the controller, and the node's
                // information is refreshed right after it is added.
                FolderTreeController.addWebDriveRootNode(folderNodeAsBase, folderItem, folderNode is WebDriveSpecialPhysFolderNode, null);
                RefreshFolderInfo(folderNodeAsBase);
            }
        }

        private void RefreshFolderInfo(FolderNodeBase folderNodeAsBase)
        {
            // The to-do node is checked first and physical folder nodes refresh with true; any
            // other node type is left unrefreshed.
            var toDoNode = folderNodeAsBase as WebDriveToDoFolderNode; 
            if (toDoNode != null)
            {
                toDoNode.refreshInfo();
                return;
            }

            var physFolderNode = folderNodeAsBase as PhysFolderNode;
            if (physFolderNode != null)
            {
                physFolderNode.refreshInfo(true);
                return;
            }    
        }

        public void RemoveFolderTreeNodeFromDictationManagement(IOnlineOfflineTreenode folderNode)
        {   
            Trace.LogEnter("WebDriveFolderTreeNodeOperationPerformer", "RemoveFolderTreeNodeFromDictationManagement");

            var folderNodeAsBase = folderNode as FolderNodeBase;

            // Only FolderNodeBase nodes are handled: each is removed from the tree first, and then
            // its folder watch is dropped by key.
            if (folderNodeAsBase != null)
            {
                FolderTreeController.removeNodeFromTree(folderNodeAsBase, false); 
                FolderDSManager.I.removeWatchedFolder(folderNodeAsBase.Key);
            }
        }

        public void StartWebDrive()
        {
            Trace.LogEnter("WebDriveFolderTreeNodeOperationPerformer", "StartWebDrive");
            // Starting and opening the settings run as registered functionalities, not as direct
            // calls.
            FunctionalityController.executeFunctionality(FunctionalityID.FUNC_WEBDRIVE_START); 
        }

        public void EnableWebDrive()
        {
            Trace.LogEnter("WebDriveFolderTreeNodeOperationPerformer", "EnableWebDrive");
            FunctionalityController.executeFunctionality(FunctionalityID.FUNC_WEBDRIVE_SETTINGS); 
        }

        internal bool IsWebDriveFolderHideable(FolderNodeBase node)
        {
            Trace.LogEnter("WebDriveFolderTreeNodeOperationPerformer", "IsWebDriveFolderHideable");
            // Only special physical and to-do nodes are hideable; pure physical nodes are not.
            return node is WebDriveSpecialPhysFolderNode || node is WebDriveToDoFolderNode;
        }

        public void LegacyRestorePreviouslySelectedNode()
        {
            Trace.LogEnter("WebDriveFolderTreeNodeOperationPerformer", "LegacyRestorePreviouslySelectedNode");
            FolderTreeController.loadPreSelectedFolder(true);
        }
    }
}
