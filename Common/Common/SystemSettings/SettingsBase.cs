/*
 * Holds setting items keyed by role and setting id, and an ordered folder list per role, and moves
 * both to and from one XML file. load merges a file into what is already held. Settings go through
 * setItem, so a repeated role and id keeps the last value, while folders are appended, so loading
 * the same file twice doubles them. save writes everything held, the settings first and then the
 * folders role by role.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;

namespace Zentevik.GALNENIA.SpeechExec.Common.SystemSettings
{
    /// <summary>
    /// A settings file: setting values and folders, each per role. The system default settings
    /// and each user's settings are such files.
    /// </summary>
    public class SettingsBase
    {
        /// <summary>
        /// Keyed by key(). The values are base-class copies made by setItem.
        /// </summary>
        private readonly Dictionary<string, SettingItemBase> m_items = new Dictionary<string, SettingItemBase>();
        /// <summary>
        /// folderList creates each list on first use, and getFolders hands out these same list
        /// objects.
        /// </summary>
        private readonly Dictionary<int, List<FolderItem>> m_folders = new Dictionary<int, List<FolderItem>>();

        /// <summary>
        /// The item stored for the setting and role, or null.
        /// </summary>
        public virtual SettingItemBase getItem(SettingID id, int role)
        {
            SettingItemBase item;
            return m_items.TryGetValue(key(id.ID, role), out item) ? item : null;
        }

        public virtual void setItem(SettingItemBase item)
        {
            // Stores a copy, so later changes to the passed item don't reach the store. The copy
            // is a SettingItemBase, so a stored BoolSettingItem comes back from getItem as the
            // base type and a cast to the subtype fails.
            m_items[key(item.ID.ID, item.Role)] = new SettingItemBase(item.ID, item.Role, item.Value, item.Locked);
        }

        /// <summary>
        /// The folders of the role in their order (a list the caller may change).
        /// </summary>
        public virtual List<FolderItem> getFolders(int role)
        {
            // Returns the held list itself, so a caller's additions or removals are what save
            // later writes.
            return folderList(role);
        }

        private List<FolderItem> folderList(int role)
        {
            List<FolderItem> folders;
            if (!m_folders.TryGetValue(role, out folders))
            {
                folders = new List<FolderItem>();
                m_folders[role] = folders;
            }
            return folders;
        }

        /// <summary>
        /// Role 2 and id "X" give "2|X". The role part holds no bar, so the first bar ends it and
        /// two different pairs never share a key.
        /// </summary>
        private static string key(string id, int role) => role.ToString(CultureInfo.InvariantCulture) + "|" + id;

        #region ---------------- File ----------------

        /// <summary>
        /// Adds the settings of the file; a missing file adds nothing.
        /// </summary>
        public void load(string filePath)
        {
            // An existing but malformed file makes doc.Load throw before anything is added.
            if (!File.Exists(filePath))
            {
                return;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(filePath);
            foreach (XmlElement element in doc.DocumentElement.ChildNodes.OfType<XmlElement>())
            {
                // Parsed before the element name is checked, so every child element needs a
                // numeric Role attribute. A missing one reads as an empty string and throws.
                int role = Int32.Parse(element.GetAttribute("Role"), CultureInfo.InvariantCulture);
                if (element.Name == "Setting")
                {
                    setItem(new SettingItemBase(new SettingID(element.GetAttribute("ID")), role, element.GetAttribute("Value"), readBool(element, "Locked")));
                }
                else if (element.Name == "Folder")
                {
                    // Missing boolean attributes read as false here, including Visible and
                    // ShowSubfoldersInTree, which the shorter constructor defaults to true.
                    FolderItem folder = new FolderItem(element.GetAttribute("ID"), FolderType.FromID(element.GetAttribute("Type")),
                        element.GetAttribute("Path"), element.GetAttribute("DisplayName"), readBool(element, "Visible"),
                        readBool(element, "ShowSubfolderContentsInFileList"), readBool(element, "ShowSubfoldersInTree"));
                    folder.LockedByAdminForNewUser = readBool(element, "LockedByAdminForNewUser");
                    folder.LockedByAdminForExistingUser = readBool(element, "LockedByAdminForExistingUser");
                    folderList(role).Add(folder);
                }
            }
        }

        public void save(string filePath)
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlElement root = doc.CreateElement("Settings");
            doc.AppendChild(root);
            // Locked is written only when true, and readBool turns its absence back into false on
            // load.
            foreach (SettingItemBase item in m_items.Values)
            {
                XmlElement element = doc.CreateElement("Setting");
                element.SetAttribute("ID", item.ID.ID);
                element.SetAttribute("Role", item.Role.ToString(CultureInfo.InvariantCulture));
                element.SetAttribute("Value", item.Value);
                if (item.Locked)
                {
                    element.SetAttribute("Locked", XmlConvert.ToString(true));
                }
                root.AppendChild(element);
            }
            // The folders of each role are written in list order, and load appends them in file
            // order, so that order survives a save and load.
            foreach (KeyValuePair<int, List<FolderItem>> roleFolders in m_folders)
            {
                foreach (FolderItem folder in roleFolders.Value)
                {
                    XmlElement element = doc.CreateElement("Folder");
                    element.SetAttribute("ID", folder.ID);
                    element.SetAttribute("Role", roleFolders.Key.ToString(CultureInfo.InvariantCulture));
                    element.SetAttribute("Type", folder.Type.ID);
                    element.SetAttribute("Path", folder.Path);
                    element.SetAttribute("DisplayName", folder.DisplayName);
                    element.SetAttribute("Visible", XmlConvert.ToString(folder.Visible));
                    element.SetAttribute("ShowSubfolderContentsInFileList", XmlConvert.ToString(folder.ShowSubfolderContentsInFileList));
                    element.SetAttribute("ShowSubfoldersInTree", XmlConvert.ToString(folder.ShowSubfoldersInTree));
                    element.SetAttribute("LockedByAdminForNewUser", XmlConvert.ToString(folder.LockedByAdminForNewUser));
                    element.SetAttribute("LockedByAdminForExistingUser", XmlConvert.ToString(folder.LockedByAdminForExistingUser));
                    root.AppendChild(element);
                }
            }
            // GetFullPath keeps a bare file name from giving an empty directory name, which
            // CreateDirectory would reject.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filePath)));
            doc.Save(filePath);
        }

        private static bool readBool(XmlElement element, string attributeName)
        {
            string value = element.GetAttribute(attributeName);
            // An absent attribute is false. Otherwise XmlConvert accepts "true", "false", "1" or
            // "0" and throws on any other text.
            return value != "" && XmlConvert.ToBoolean(value);
        }

        #endregion
    }
}
