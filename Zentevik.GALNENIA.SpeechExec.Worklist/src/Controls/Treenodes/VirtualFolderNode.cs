using System.Data;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes
{
    /// <summary>
    /// A node whose dictation list is gathered from elsewhere, not read from one folder;
    /// derived nodes say where from.
    /// </summary>
    internal class VirtualFolderNode : FolderNodeBase
    {
        internal VirtualFolderNode(string sKey) : base(sKey)
        {
            m_bDeletable = false;
        }

        internal override DataSet GetDictationList(bool? doesFolderExist)
        {
            return null;
        }

        internal override void reload(bool useCache)
        {
        }
    }
}
