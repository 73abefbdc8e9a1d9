using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;

namespace Zentevik.GALNENIA.SpeechExec.Common.UserSettings
{
    /// <summary>
    /// A user's settings over the system default settings: an item the defaults lock is the
    /// default's, else the user's own value, else the default.
    /// </summary>
    public class UserSettings : SettingsBase
    {
        public UserSettings(SettingsBase systemDefaults, int role)
        {
            SystemDefaults = systemDefaults;
            Role = role;
        }

        public SettingsBase SystemDefaults { get; }

        /// <summary>
        /// The role that <see cref="setItem(SettingID, string)"/> writes for.
        /// </summary>
        public int Role { get; set; }

        public override SettingItemBase getItem(SettingID id, int role)
        {
            SettingItemBase defaultItem = SystemDefaults.getItem(id, role);
            if (defaultItem != null && defaultItem.Locked)
            {
                return defaultItem;
            }
            return base.getItem(id, role) ?? defaultItem;
        }

        /// <summary>
        /// Stores the user's value; a value the defaults lock stays as it is.
        /// </summary>
        public override void setItem(SettingItemBase item)
        {
            SettingItemBase defaultItem = SystemDefaults.getItem(item.ID, item.Role);
            if (defaultItem == null || !defaultItem.Locked)
            {
                base.setItem(new SettingItemBase(item.ID, item.Role, item.Value, false));
            }
        }

        public void setItem(SettingID id, string value)
        {
            setItem(new SettingItemBase(id, Role, value, false));
        }

        /// <summary>
        /// The user's folders; a user without own folders starts with copies of the defaults.
        /// </summary>
        public override System.Collections.Generic.List<FolderItem> getFolders(int role)
        {
            System.Collections.Generic.List<FolderItem> folders = base.getFolders(role);
            if (folders.Count == 0)
            {
                foreach (FolderItem folder in SystemDefaults.getFolders(role))
                {
                    folders.Add(folder.Clone());
                }
            }
            return folders;
        }
    }
}
