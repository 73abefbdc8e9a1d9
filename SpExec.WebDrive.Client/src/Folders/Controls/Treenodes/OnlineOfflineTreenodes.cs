using System;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;

namespace SpExec.WebDrive.Client.Folders.Controls.Treenodes
{
    /// <summary>A folder tree node that is shown online or offline with the cloud connection.</summary>
    public interface IOnlineOfflineTreenode
    {
        OnlineOfflineTreenodeBehavior OnlineOfflineBehavior { get; }

        void AttachOnlineOfflineBehavior(OnlineOfflineTreenodeBehavior behavior);
    }

    /// <summary>Marks the folder tree nodes that stand for cloud folders.</summary>
    public interface ISELiveTreeNode
    {
    }

    /// <summary>Whether a cloud folder node is online.</summary>
    public class OnlineOfflineTreenodeBehavior
    {
        public OnlineOfflineTreenodeBehavior(IOnlineOfflineTreenode node)
        {
            Node = node;
        }

        public IOnlineOfflineTreenode Node { get; private set; }

        public bool IsOnline { get; set; }
    }

    /// <summary>The online state of a cloud folder node of one folder type.</summary>
    public class FolderTypedOnlineOfflineTreenodeBehavior : OnlineOfflineTreenodeBehavior
    {
        public FolderTypedOnlineOfflineTreenodeBehavior(IOnlineOfflineTreenode node, FolderType folderType)
            : base(node)
        {
            FolderType = folderType;
        }

        public FolderType FolderType { get; private set; }
    }

    /// <summary>The tree key of a cloud folder: its subscription and folder id.</summary>
    public class SELiveFolderKey
    {
        public SELiveFolderKey(int subscriptionId, Guid folderId)
        {
            SubscriptionId = subscriptionId;
            FolderId = folderId;
        }

        public int SubscriptionId { get; private set; }

        public Guid FolderId { get; private set; }

        public string FolderKey
        {
            get { return SubscriptionId + "_" + FolderId; }
        }
    }
}
