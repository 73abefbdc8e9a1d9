using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls
{
    /// <summary>The tree of dictation folders (the folder tree and the devices tree).</summary>
    internal class DictationFoldersTree : WorklistTree
    {
        internal DictationFoldersTree()
        {
            BorderStyle = BorderStyle.None;
            ShowRootLines = false;
            FullRowSelect = true;
        }
    }
}
