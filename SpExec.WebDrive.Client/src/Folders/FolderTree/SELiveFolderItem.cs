using SpExec.WebDrive.Client.Folders.Controls.Treenodes;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;

namespace SpExec.WebDrive.Client.Folders.FolderTree
{
    /// <summary>
    /// A cloud folder as the folder tree shows it: a folder item keyed by its cloud folder key.
    /// </summary>
    public class SELiveFolderItem : FolderItem
    {
        public SELiveFolderItem(SELiveFolderKey folderKey, FolderType type, string path, string displayName)
            : base(folderKey.FolderKey, type, path, displayName)
        {
            SELiveFolderKey = folderKey;
        }

        public SELiveFolderKey SELiveFolderKey { get; private set; }
    }
}
