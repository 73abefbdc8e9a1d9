/*
 * Wraps one dictation folders tree in a panel that the tree fills.
 */
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls
{
    /// <summary>A dock pane that holds one dictation folders tree.</summary>
    internal class FolderTreePanel : UserControl
    {
        private readonly DictationFoldersTree m_tree;

        internal FolderTreePanel(string sName)
        {
            Name = sName;
            m_tree = new DictationFoldersTree();
            // The tree is named after its panel plus "Tree", so a panel named "Devices" holds a
            // tree named "DevicesTree".
            m_tree.Name = sName + "Tree";
            m_tree.Dock = DockStyle.Fill;
            Controls.Add(m_tree);
        }

        internal DictationFoldersTree Tree
        {
            get { return m_tree; }
        }
    }
}
