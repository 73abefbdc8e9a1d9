using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Treenodes;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes
{
    /// <summary>The top node above the local folders; it cannot be selected.</summary>
    internal class LocalFoldersTopNode : TreeNodeBase
    {
        internal LocalFoldersTopNode(string text) : base("LOCAL_FOLDERS_TOP", text)
        {
        }
    }
}
