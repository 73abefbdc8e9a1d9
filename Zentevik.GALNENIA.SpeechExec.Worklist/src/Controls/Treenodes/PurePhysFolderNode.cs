using Zentevik.GALNENIA.SpeechExec.Common.IDs;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes
{
    /// <summary>
    /// A folder node that shows only its own folder, not a workflow folder with subfolders.
    /// </summary>
    internal class PurePhysFolderNode : PhysFolderNode
    {
        internal PurePhysFolderNode() : base(System.Guid.NewGuid().ToString())
        {
        }

        internal PurePhysFolderNode(string sKey) : base(sKey)
        {
        }

        internal PurePhysFolderNode(string sKey, string sPath, FolderType folderType, bool? doesFolderExist)
            : base(sKey, sPath, folderType, doesFolderExist)
        {
        }
    }
}
