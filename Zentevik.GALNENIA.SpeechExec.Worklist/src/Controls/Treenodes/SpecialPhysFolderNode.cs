using Zentevik.GALNENIA.SpeechExec.Common.IDs;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes
{
    /// <summary>
    /// A folder the user added to the tree himself; it may be renamed and removed.
    /// </summary>
    internal class SpecialPhysFolderNode : PurePhysFolderNode
    {
        internal SpecialPhysFolderNode(string sKey) : base(sKey)
        {
        }

        internal SpecialPhysFolderNode(string sKey, string sPath, FolderType folderType, bool? doesFolderExist)
            : base(sKey, sPath, folderType, doesFolderExist)
        {
        }
    }
}
