using System.Data;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Treenodes;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes
{
    /// <summary>
    /// Base of the folder tree's folder nodes: a node whose dictation list the file list shows
    /// when it is selected; its text is the folder name followed by the number of dictations.
    /// </summary>
    internal abstract class FolderNodeBase : TreeNodeBase
    {
        protected bool m_bDeletable = true;
        protected bool m_bRemovable = true;
        protected bool m_bRenamable = true;
        protected bool m_bShowSubfoldersInTree;
        private bool m_bCanShowSubfolderContentsInFileList;

        protected FolderNodeBase(string sKey) : base(sKey)
        {
        }

        internal FolderItem FolderItem { get; set; }

        internal FolderType FolderType { get; set; }

        internal bool Deletable { get { return m_bDeletable; } }
        internal bool Removable { get { return m_bRemovable; } }
        internal bool Renamable { get { return m_bRenamable; } }
        internal bool ShowSubfoldersInTree { get { return m_bShowSubfoldersInTree; } }

        /// <summary>Sets what the user may do with the node.</summary>
        internal void SetFlags(bool bDeletable, bool bRemovable, bool bRenamable)
        {
            m_bDeletable = bDeletable;
            m_bRemovable = bRemovable;
            m_bRenamable = bRenamable;
        }

        internal bool ShowSubfolderContentsInFileList
        {
            get { return m_bCanShowSubfolderContentsInFileList && FolderItem != null && FolderItem.ShowSubfolderContentsInFileList; }
        }

        protected void setCanShowSubfolderContentsInFileList(bool bCan)
        {
            m_bCanShowSubfolderContentsInFileList = bCan;
        }

        /// <summary>The name shown for the node, which the user may change.</summary>
        internal string CustomizableName
        {
            get { return BaseText; }
            set { BaseText = value; }
        }

        /// <summary>True once the node's dictation list has been loaded.</summary>
        internal bool IsInitialized { get; private set; }

        /// <summary>False while the folder behind the node cannot be reached.</summary>
        internal bool FolderContentsAvailable { get; private protected set; } = true;

        /// <summary>The node's dictation list (loaded on first use).</summary>
        internal DataSet DictationList
        {
            get { return GetDictationList(null); }
        }

        internal abstract DataSet GetDictationList(bool? doesFolderExist);

        /// <summary>Loads the dictation list again.</summary>
        internal abstract void reload(bool useCache);

        /// <summary>Shows the number of dictations after the node's name.</summary>
        internal virtual void refreshInfo()
        {
            Trace.LogEnter("FolderNodeBase", "refreshInfo");
            DataSet ds = GetDictationList(null);
            IsInitialized = ds != null;
            int count = ds != null && ds.Tables.Count > 0 ? ds.Tables[0].Rows.Count : 0;
            Text = ds == null ? BaseText : string.Format("{0} ({1})", BaseText, count);
            if (!UseCustomImageSetter) determineImages();
        }

        /// <summary>As refreshInfo(), with what is known of whether the folder exists (null: unknown).</summary>
        internal void refreshInfo(bool? doesFolderExist)
        {
            if (doesFolderExist.HasValue) FolderContentsAvailable = doesFolderExist.Value;
            if (!UseCustomImageSetter) determineImages(doesFolderExist);
            refreshInfo();
        }

        protected virtual void determineImages()
        {
        }

        protected virtual void determineImages(bool? doesFolderExist)
        {
        }

        /// <summary>A copy of the node with its own members.</summary>
        internal FolderNodeBase cloneNode()
        {
            object clone = MemberwiseCloneNode();
            copyOwnMembers(ref clone);
            return (FolderNodeBase)clone;
        }

        private object MemberwiseCloneNode()
        {
            var clone = (FolderNodeBase)Clone();
            clone.Name = Name;
            return clone;
        }

        protected virtual void copyOwnMembers(ref object clone)
        {
            copyOwnMembers(ref clone, null);
        }

        protected virtual void copyOwnMembers(ref object clone, bool? doesFolderExist)
        {
            FolderNodeBase node = (FolderNodeBase)clone;
            node.FolderItem = FolderItem;
            node.FolderType = FolderType;
            node.BaseText = BaseText;
            node.m_bDeletable = m_bDeletable;
            node.m_bRemovable = m_bRemovable;
            node.m_bRenamable = m_bRenamable;
            node.m_bShowSubfoldersInTree = m_bShowSubfoldersInTree;
            node.m_bCanShowSubfolderContentsInFileList = m_bCanShowSubfolderContentsInFileList;
            node.UseCustomImageSetter = UseCustomImageSetter;
        }
    }
}
