using System;
using System.Collections.Generic;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Common.UserSettings;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// The user's settings for the current role: the system default settings file under the
    /// user's own settings file ("&lt;user&gt;.xml"). Reads and writes settings by id, keeps the
    /// folders, saves and tells about saved changes.
    /// </summary>
    internal partial class UserSettController
    {
        #region ---------------- Fields ----------------

        private static UserSettController m_instance = null;

        private UserSettings m_userSettings;

        #endregion

        #region ---------------- Construction ----------------

        private UserSettController()
        {
            Trace.LogEnter("UserSettController", "UserSettController");
            load();
        }

        /// <summary>
        /// Reads the settings files (again) for the running user and role.
        /// </summary>
        internal static void initialize()
        {
            m_instance = new UserSettController();
        }

        /// <summary>
        /// The settings of the running user; created from the files on first use.
        /// </summary>
        internal static UserSettController I
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new UserSettController();
                }
                return m_instance;
            }
        }

        /// <summary>
        /// Raised after the settings were saved.
        /// </summary>
        internal static event Action<UserSettingsChangedEventArgs> UserSettingsChanged;

        /// <summary>
        /// The user's settings file.
        /// </summary>
        internal static string OriginalUserConfigFilePath
        {
            get { return SpeechExecEnvironment.I.UserSettingsFilePath; }
        }

        /// <summary>
        /// The user's settings over the system defaults.
        /// </summary>
        internal SettingsBase SettingsObject
        {
            get { return m_userSettings; }
        }

        private void load()
        {
            SettingsBase systemDefaults = new SettingsBase();
            systemDefaults.load(SpeechExecEnvironment.I.SystemDefaultSettingsFilePath);
            m_userSettings = new UserSettings(systemDefaults, RoleInfo.UserRoleAsInt);
            m_userSettings.load(OriginalUserConfigFilePath);
        }

        #endregion

        #region ---------------- Setting items ----------------

        private SettingItemBase getItem(SettingID id)
        {
            return m_userSettings.getItem(id, RoleInfo.UserRoleAsInt) ?? new SettingItemBase(id, RoleInfo.UserRoleAsInt, "", false);
        }

        internal BoolSettingItem getBoolItem(SettingID id)
        {
            SettingItemBase item = getItem(id);
            return new BoolSettingItem(id, item.Role, item.Value, item.Locked);
        }

        internal IntSettingItem getIntItem(SettingID id)
        {
            SettingItemBase item = getItem(id);
            return new IntSettingItem(id, item.Role, item.Value, item.Locked);
        }

        internal StringSettingItem getStringItem(SettingID id)
        {
            SettingItemBase item = getItem(id);
            return new StringSettingItem(id, item.Role, item.Value, item.Locked);
        }

        internal AudioSettingItem getAudioItem(SettingID id)
        {
            SettingItemBase item = getItem(id);
            return new AudioSettingItem(id, item.Role, item.Value, item.Locked);
        }

        internal void setBoolItemValue(SettingID id, bool value, bool save = true)
        {
            setBoolItemValue(id, value, false, save);
        }

        internal void setBoolItemValue(SettingID id, bool value, bool sync, bool save)
        {
            BoolSettingItem item = getBoolItem(id);
            item.BoolValue = value;
            setItem(item, sync, save);
        }

        internal void setIntItemValue(SettingID id, int value, bool save = true)
        {
            IntSettingItem item = getIntItem(id);
            item.IntValue = value;
            setItem(item, false, save);
        }

        internal void setStringItemValue(SettingID id, string value, bool save = true)
        {
            StringSettingItem item = getStringItem(id);
            item.Value = value;
            setItem(item, false, save);
        }

        /// <summary>
        /// Stores the item's value for the user (a value the system defaults lock stays); saves
        /// when asked. The settings are kept in files only, so there is nothing to synchronise.
        /// </summary>
        internal void setItem(SettingItemBase item, bool sync, bool save)
        {
            Trace.LogEnter("UserSettController", "setItem", "{0}, {1}, {2}", item.ID, sync, save);
            m_userSettings.setItem(item);
            if (save)
            {
                this.save();
            }
        }

        #endregion

        #region ---------------- Folders ----------------

        internal FolderItem[] getFolderItems()
        {
            return m_userSettings.getFolders(RoleInfo.UserRoleAsInt).ToArray();
        }

        internal FolderItem[] getFolderItems(FolderType folderType)
        {
            return m_userSettings.getFolders(RoleInfo.UserRoleAsInt).FindAll(f => f.Type == folderType).ToArray();
        }

        /// <summary>
        /// The first folder of the type, or null.
        /// </summary>
        internal FolderItem getFolderItem(FolderType folderType)
        {
            return m_userSettings.getFolders(RoleInfo.UserRoleAsInt).Find(f => f.Type == folderType);
        }

        /// <summary>
        /// The folder with the ID, or null.
        /// </summary>
        internal FolderItem getFolderItem(string folderID)
        {
            return m_userSettings.getFolders(RoleInfo.UserRoleAsInt).Find(f => f.ID == folderID);
        }

        /// <summary>
        /// Replaces the folder with the same ID, or adds it.
        /// </summary>
        internal void setFolderItem(FolderItem folderItem, bool sync = false, bool save = true)
        {
            Trace.LogEnter("UserSettController", "setFolderItem", "{0}", folderItem.ID);
            List<FolderItem> folders = m_userSettings.getFolders(RoleInfo.UserRoleAsInt);
            int index = folders.FindIndex(f => f.ID == folderItem.ID);
            if (index >= 0)
            {
                folders[index] = folderItem;
            }
            else
            {
                folders.Add(folderItem);
            }
            if (save)
            {
                this.save();
            }
        }

        /// <summary>
        /// Replaces all folders of the type with the given ones.
        /// </summary>
        internal void setAllFolderItems(FolderItem[] folderItems, bool save, string folderTypeID)
        {
            Trace.LogEnter("UserSettController", "setAllFolderItems", "{0}", folderTypeID);
            List<FolderItem> folders = m_userSettings.getFolders(RoleInfo.UserRoleAsInt);
            folders.RemoveAll(f => f.Type.ID == folderTypeID);
            folders.AddRange(folderItems);
            if (save)
            {
                this.save();
            }
        }

        #endregion

        #region ---------------- Saving ----------------

        internal void save()
        {
            save(true);
        }

        /// <summary>
        /// Writes the user's settings file and tells the listeners. With <paramref name="reload"/>
        /// the files are read again afterwards, so that changed system defaults apply.
        /// </summary>
        internal void save(bool reload)
        {
            Trace.LogEnter("UserSettController", "save", "{0}", reload);
            m_userSettings.save(OriginalUserConfigFilePath);
            if (reload)
            {
                load();
            }
            UserSettingsChanged?.Invoke(new UserSettingsChangedEventArgs());
        }

        #endregion
    }
}
