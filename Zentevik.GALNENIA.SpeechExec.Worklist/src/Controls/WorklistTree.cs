using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls
{
    /// <summary>
    /// A tree of the Worklist's folders: knows the selected folder node and the key of the node
    /// that was selected before.
    /// </summary>
    internal class WorklistTree : ExecUltraTree
    {
        /// <summary>Key of the node that was selected before the current one.</summary>
        internal string LastSelectedNodeKey { get; private set; }

        internal FolderNodeBase SelectedFolderNode
        {
            get { return SelectedNode as FolderNodeBase; }
        }

        /// <summary>The folder node the folder commands work on (the selected one).</summary>
        internal FolderNodeBase ActiveFolderNode
        {
            get { return SelectedFolderNode; }
        }

        protected override void OnBeforeSelect(System.Windows.Forms.TreeViewCancelEventArgs e)
        {
            string sPreviousKey = SelectedNode == null ? null : SelectedNode.Key;
            base.OnBeforeSelect(e);
            if (!e.Cancel) LastSelectedNodeKey = sPreviousKey;
        }
    }
}
