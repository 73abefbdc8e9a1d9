using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings
{
    /// <summary>
    /// The user's local UI preferences (which panes and bars show, per role; start counters),
    /// kept in a file of their own beside the user's settings.
    /// </summary>
    public class LocalPreferencesManager
    {
        private const string NUMBER_OF_STARTUPS = "NumberOfStartups";
        private const string DO_NOT_SHOW_TEASERS = "DoNotShowTeasers";

        private readonly string m_filePath;
        private readonly Dictionary<string, string> m_values = new Dictionary<string, string>();

        private LocalPreferencesManager(string filePath)
        {
            m_filePath = filePath;
            if (File.Exists(filePath))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(filePath);
                foreach (XmlElement element in doc.DocumentElement.ChildNodes.OfType<XmlElement>())
                {
                    m_values[element.GetAttribute("Key")] = element.GetAttribute("Value");
                }
            }
        }

        /// <summary>
        /// Null until <see cref="initialize"/> ran.
        /// </summary>
        public static LocalPreferencesManager I { get; private set; }

        /// <summary>
        /// Reads the preferences file (a missing file gives no stored preferences).
        /// </summary>
        public static void initialize(string filePath)
        {
            I = new LocalPreferencesManager(filePath);
        }

        /// <summary>
        /// Writes the preferences; a failure is logged, not thrown.
        /// </summary>
        public static void safeUpdatePreferences()
        {
            try
            {
                I?.save();
            }
            catch (Exception ex)
            {
                Internal.Logging.Logger.LogError(ex);
            }
        }

        /// <summary>
        /// The stored state of the UI item for the role, or null when none is stored.
        /// </summary>
        public UIItemInfo loadUIItemInfo(int role, string uiItemID)
        {
            string value;
            return m_values.TryGetValue(uiItemKey(role, uiItemID), out value) ? new UIItemInfo(uiItemID, XmlConvert.ToBoolean(value)) : null;
        }

        public void storeUIItemInfo(int role, string uiItemID, bool visible)
        {
            m_values[uiItemKey(role, uiItemID)] = XmlConvert.ToString(visible);
        }

        /// <summary>
        /// The dictation properties the role hides; none when nothing is stored.
        /// </summary>
        public HiddenDictPropertiesInfo loadHiddenDictationPropertiesInfo(int role)
        {
            string value;
            m_values.TryGetValue(uiItemKey(role, "HiddenDictProperties"), out value);
            HiddenDictPropertiesInfo info = new HiddenDictPropertiesInfo(value);
            info.HiddenPropertyIDs = info.HiddenPropertyIDs ?? new List<string>();
            return info;
        }

        public int LoadNumberOfStartups()
        {
            string value;
            return m_values.TryGetValue(NUMBER_OF_STARTUPS, out value) ? Int32.Parse(value, CultureInfo.InvariantCulture) : 0;
        }

        public void StoreIncrementedNumberOfStartups()
        {
            m_values[NUMBER_OF_STARTUPS] = (LoadNumberOfStartups() + 1).ToString(CultureInfo.InvariantCulture);
        }

        public bool LoadDoNotShowTeasers()
        {
            return m_values.ContainsKey(DO_NOT_SHOW_TEASERS);
        }

        public void StoredDoNotShowTeasersSwitchedOn()
        {
            m_values[DO_NOT_SHOW_TEASERS] = XmlConvert.ToString(true);
        }

        private static string uiItemKey(int role, string uiItemID) => "UIItem|" + role.ToString(CultureInfo.InvariantCulture) + "|" + uiItemID;

        private void save()
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlElement root = doc.CreateElement("LocalPreferences");
            doc.AppendChild(root);
            foreach (KeyValuePair<string, string> pair in m_values)
            {
                XmlElement element = doc.CreateElement("Preference");
                element.SetAttribute("Key", pair.Key);
                element.SetAttribute("Value", pair.Value);
                root.AppendChild(element);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(m_filePath)));
            doc.Save(m_filePath);
        }
    }
}
