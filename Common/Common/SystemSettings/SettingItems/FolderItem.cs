using System;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;

namespace Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems
{
    /// <summary>
    /// A dictation folder of the settings: its type, path (may hold folder variables) and how the
    /// folder tree and the dictation list show it.
    /// </summary>
    public class FolderItem
    {
        public FolderItem(FolderType type, string displayName)
            : this(Guid.NewGuid().ToString("N"), type, "", displayName)
        {
        }

        public FolderItem(string id, FolderType type, string path, string displayName)
            : this(id, type, path, displayName, true, false, true)
        {
        }

        public FolderItem(string id, FolderType type, string path, string displayName, bool visible, bool showSubfolderContentsInFileList, bool showSubfoldersInTree)
        {
            ID = id;
            Type = type;
            Path = path;
            DisplayName = displayName;
            Visible = visible;
            ShowSubfolderContentsInFileList = showSubfolderContentsInFileList;
            ShowSubfoldersInTree = showSubfoldersInTree;
        }

        public string ID { get; set; }

        public FolderType Type { get; set; }

        public string Path { get; set; }

        public string DisplayName { get; set; }

        public bool Visible { get; set; }

        public bool ShowSubfolderContentsInFileList { get; set; }

        public bool ShowSubfoldersInTree { get; set; }

        /// <summary>
        /// The administrator locks the folder for users created from now on.
        /// </summary>
        public bool LockedByAdminForNewUser { get; set; }

        /// <summary>
        /// The administrator locks the folder for users that have it already.
        /// </summary>
        public bool LockedByAdminForExistingUser { get; set; }

        /// <summary>
        /// The current user may not change or remove the folder.
        /// </summary>
        public bool LockedForCurrentUser
        {
            get { return LockedByAdminForNewUser || LockedByAdminForExistingUser; }
        }

        public FolderItem Clone() => (FolderItem)MemberwiseClone();
    }
}
