/*
 * A virtual to-do folder node in the cloud-drive tree whose dictation list and reload both come
 * from the typist tray manager. It has a fixed key and a fixed image, hides subfolders, can be
 * renamed and removed, and takes its name from a resource text.
 */
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using SpExec.WebDrive.Client.Folders.Controls.Treenodes;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.FolderTree.Treenodes
{
    internal class WebDriveToDoFolderNode : VirtualFolderNode, IOnlineOfflineTreenode, ISELiveTreeNode
    {
        private OnlineOfflineTreenodeBehavior _OnlineOfflineBehavior;

        public WebDriveToDoFolderNode()
            : base("TODO_B17EF584-2CFA-4206-9B90-CD2180F20722")
        {
            Trace.LogEnter("WebDriveToDoFolderNode", "WebDriveToDoFolderNode");

            m_bShowSubfoldersInTree = false;
            m_bRenamable = true;
            m_bRemovable = true;
            CustomizableName = WLStrings.TYPIST_TRAY_DEFAULT_TEXT;
        }

        protected override void determineImages()
        {
            //never changes its image
        }
        protected override void determineImages(bool? doesFolderExist)
        {
            //never changes its image
        }

        internal override System.Data.DataSet GetDictationList(bool? doesFolderExist)
        {
            // Without a typist tray manager there is no list, and null is returned.
            if (TypistTrayManager.I == null)
                return null;
            return TypistTrayManager.I.SELiveToDoDataSet;
        }

        internal override void reload(bool useCache)
        {
            // Reloading ignores useCache and goes through the manager's reload-and-notify; without
            // a manager nothing happens.
            if (TypistTrayManager.I != null)
                TypistTrayManager.I.reloadAndNotify();
        }

        public OnlineOfflineTreenodeBehavior OnlineOfflineBehavior
        {
            get { return _OnlineOfflineBehavior; }
            // Assignments through this setter are discarded; the field changes only through
            // AttachOnlineOfflineBehavior.
            private set { } 
        }

        public void AttachOnlineOfflineBehavior(OnlineOfflineTreenodeBehavior behavior)
        {
            _OnlineOfflineBehavior = behavior;
        }
    }
}
