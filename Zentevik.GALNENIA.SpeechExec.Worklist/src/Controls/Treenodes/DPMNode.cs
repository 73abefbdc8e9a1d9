using Zentevik.GALNENIA.SpeechExec.Common.IDs;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes
{
    /// <summary>
    /// The node of the connected portable recorder in the devices tree; its folder is the
    /// recorder's dictation folder while one is connected, empty otherwise.
    /// </summary>
    internal class DPMNode : PhysFolderNode
    {
        private static DPMNode s_instance;

        private DPMNode() : base("DPM_NODE", "", FolderType.DPM_FOLDER, false)
        {
            m_bDeletable = false;
            m_bRemovable = false;
            m_bRenamable = false;
        }

        internal static DPMNode I
        {
            get { return s_instance ?? (s_instance = new DPMNode()); }
        }
    }
}
