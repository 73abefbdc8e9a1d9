using Zentevik.GALNENIA.SpeechExec.Common.IDs;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes
{
    /// <summary>The node of a folder that receives dictations by e-mail.</summary>
    internal class MailFolderNode : PhysFolderNode
    {
        internal MailFolderNode(string sKey, string sPath, FolderType folderType, bool? doesFolderExist)
            : base(sKey, sPath, folderType, doesFolderExist)
        {
        }
    }
}
