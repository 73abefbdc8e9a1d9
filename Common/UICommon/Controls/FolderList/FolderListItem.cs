/*
 * Wraps a folder setting item so that a list shows the folder by its display name.
 */
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls.FolderList
{
    /// <summary>A folder shown in a folder list: its display name.</summary>
    public class FolderListItem
    {
        public FolderListItem(FolderItem folderItem)
        {
            FolderItem = folderItem;
        }

        public FolderItem FolderItem { get; private set; }

        public override string ToString()
        {
            // A null folder item, which the constructor accepts unchecked, shows as empty text
            // instead of raising an error.
            return FolderItem == null ? "" : FolderItem.DisplayName;
        }
    }
}
