using SpExec.WebDrive.Client.Folders.Controls.Treenodes;

namespace SpExec.WebDrive.Client.Folders.FolderTree
{
    /// <summary>
    /// What the cloud folder list asks of the host's folder tree: create, add and remove the
    /// nodes of cloud folders, and start or configure the cloud drive.
    /// </summary>
    public interface IFolderTreeNodeOperationPerformer
    {
        IOnlineOfflineTreenode CreateFolderTreeNode(SELiveFolderItem folderItem);

        void AddFolderTreeNodeToDictationManagement(IOnlineOfflineTreenode folderNode, SELiveFolderItem folderItem);

        void RemoveFolderTreeNodeFromDictationManagement(IOnlineOfflineTreenode folderNode);

        void StartWebDrive();

        void EnableWebDrive();

        void LegacyRestorePreviouslySelectedNode();
    }
}
