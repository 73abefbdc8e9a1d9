using System.Collections.Generic;
using System.Linq;
using SpExec.WebDrive.Client.Folders.Controls.Treenodes;
using Zentevik.GALNENIA.SpeechExec;

namespace SpExec.WebDrive.Client.Folders.FolderTree
{
    /// <summary>
    /// The cloud folders shown under the cloud's top node of the host's folder tree: the host's
    /// performer creates, adds and removes their nodes.
    /// </summary>
    public class SELiveFolderList
    {
        private readonly IFolderTreeNodeOperationPerformer _performer;
        private readonly Dictionary<string, IOnlineOfflineTreenode> _nodes = new Dictionary<string, IOnlineOfflineTreenode>();

        public SELiveFolderList(IFolderTreeNodeOperationPerformer performer, SELiveFoldersTopNode topNode)
        {
            _performer = performer;
            TopNode = topNode;
        }

        public SELiveFoldersTopNode TopNode { get; private set; }

        /// <summary>
        /// Shows the given folders: a folder not shown yet gets its node, a shown folder no longer
        /// among them loses it.
        /// </summary>
        public void Update(IEnumerable<SELiveFolderItem> folderItems)
        {
            Trace.LogEnter("SELiveFolderList", "Update");
            Dictionary<string, SELiveFolderItem> items = folderItems.ToDictionary(f => f.SELiveFolderKey.FolderKey);
            foreach (string key in _nodes.Keys.Where(k => !items.ContainsKey(k)).ToList())
            {
                _performer.RemoveFolderTreeNodeFromDictationManagement(_nodes[key]);
                _nodes.Remove(key);
            }
            foreach (SELiveFolderItem item in items.Values.Where(i => !_nodes.ContainsKey(i.SELiveFolderKey.FolderKey)))
            {
                IOnlineOfflineTreenode node = _performer.CreateFolderTreeNode(item);
                _performer.AddFolderTreeNodeToDictationManagement(node, item);
                _nodes[item.SELiveFolderKey.FolderKey] = node;
            }
        }
    }
}
