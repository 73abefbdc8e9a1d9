/*
 * A physical cloud-drive folder node in the folder tree whose image is fixed and which cannot be
 * deleted, removed or renamed. Its online/offline behaviour is attached from outside and rebuilt
 * for each clone.
 */
using SpExec.WebDrive.Client.Folders.Controls.Treenodes;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.FolderTree.Treenodes
{
    internal class WebDrivePurePhysFolderNode : PurePhysFolderNode, IOnlineOfflineTreenode, ISELiveTreeNode
    {
        private OnlineOfflineTreenodeBehavior _OnlineOfflineBehavior;

        public WebDrivePurePhysFolderNode()
        {
            UseCustomImageSetter = true;
            // The image is set once as null through the custom setter; the empty determineImages
            // overrides keep it from being recomputed.
            SetImage(null);

            m_bDeletable = false;
            m_bRemovable = false;
            m_bRenamable = false;
        }

        protected override void determineImages()
        {
            //never changes its image
        }

        protected override void determineImages(bool? doesFolderExist)
        {
            //never changes its image
        }

        protected override void copyOwnMembers(ref object clone)
        {
            copyOwnMembers(ref clone, null);
        }

        protected override void copyOwnMembers(ref object clone, bool? doesFolderExist)
        {
            base.copyOwnMembers(ref clone, doesFolderExist); 
            var cloneAsWebDrivePurePhysNode = (WebDrivePurePhysFolderNode)clone;
            // The clone gets its own behaviour, bound to the clone and copying the online flag. A
            // behaviour must therefore be attached to this node before cloning, or reading
            // IsOnline throws.
            cloneAsWebDrivePurePhysNode._OnlineOfflineBehavior = new FolderTypedOnlineOfflineTreenodeBehavior(cloneAsWebDrivePurePhysNode, FolderType)
                {
                    IsOnline = OnlineOfflineBehavior.IsOnline
                };
        }

        public OnlineOfflineTreenodeBehavior OnlineOfflineBehavior
        {
            get { return _OnlineOfflineBehavior; }
        }

        public void AttachOnlineOfflineBehavior(OnlineOfflineTreenodeBehavior behavior)
        {
            _OnlineOfflineBehavior = behavior;
        }

    }
}
