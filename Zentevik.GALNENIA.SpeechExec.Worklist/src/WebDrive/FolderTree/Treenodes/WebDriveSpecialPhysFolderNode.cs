/*
 * A special physical cloud-drive folder node that carries its SpeechLive folder key, shows its
 * subfolders and their contents, and can be renamed and removed. Its image is fixed, and its
 * online/offline behaviour is attached from outside and recreated for each clone.
 */
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;
using SpExec.WebDrive.Client.Activation.ClientSettings;

using SpExec.WebDrive.Client.Folders.Controls.Treenodes;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.FolderTree.Treenodes
{
    internal class WebDriveSpecialPhysFolderNode : SpecialPhysFolderNode, IOnlineOfflineTreenode, ISELiveTreeNode
    {
        private OnlineOfflineTreenodeBehavior _OnlineOfflineBehavior;

        public SELiveFolderKey SELiveFolderKey { get; private set; }

        /// <summary>
        /// This constructor only passes the key to the base: it sets no image and no flags, and
        /// leaves SELiveFolderKey null.
        /// </summary>
        public WebDriveSpecialPhysFolderNode(string sKey) : base(sKey)
        {
            Trace.LogEnter("WebDriveSpecialPhysFolderNode", "WebDriveSpecialPhysFolderNode", "{0}", sKey);
        }
        public WebDriveSpecialPhysFolderNode(SELiveFolderKey seLiveFolderKey, string sPath, FolderType folderType,
                                   bool? doesFolderExist)
            : base(seLiveFolderKey.FolderKey, sPath, folderType, doesFolderExist)
        {
            Trace.LogEnter("WebDriveSpecialPhysFolderNode", "WebDriveSpecialPhysFolderNode", "{0}, {1}", seLiveFolderKey.FolderKey, sPath);

            SetImage(null);
            UseCustomImageSetter = true; 
            m_bRenamable = true;
            m_bRemovable = true;
            m_bShowSubfoldersInTree = true; 
            setCanShowSubfolderContentsInFileList(true);
            // The full key object is kept here, while the base received only its FolderKey.
            SELiveFolderKey = seLiveFolderKey;
        }

        protected override void determineImages()
        {
            
        }
        protected override void determineImages(bool? doesFolderExist)
        {
            
        }

        protected override void copyOwnMembers(ref object clone)
        {
            copyOwnMembers(ref clone, null);
        }
        protected override void copyOwnMembers(ref object clone, bool? doesFolderExist)
        {
            base.copyOwnMembers(ref clone, doesFolderExist);
            var cloneAsWebDriveSpecPhysNode = (WebDriveSpecialPhysFolderNode)clone;
            // A behaviour must already be attached to this node, because the clone copies its
            // IsOnline.
            cloneAsWebDriveSpecPhysNode._OnlineOfflineBehavior = new FolderTypedOnlineOfflineTreenodeBehavior(cloneAsWebDriveSpecPhysNode, FolderType)
            {
                IsOnline = OnlineOfflineBehavior.IsOnline
            };
        }

        public OnlineOfflineTreenodeBehavior OnlineOfflineBehavior
        {
            get { return _OnlineOfflineBehavior; }
            // The setter discards the value; the field changes only through
            // AttachOnlineOfflineBehavior or cloning.
            private set { }
        }

        public void AttachOnlineOfflineBehavior(OnlineOfflineTreenodeBehavior behavior)
        {
            _OnlineOfflineBehavior = behavior;
        }
    }
}
