using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using Zentevik.GALNENIA.SpeechExec.Internal;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Filtering;
using Zentevik.GALNENIA.SpeechExec.UICommon.Filtering;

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
            KeyValueXmlFile.load(filePath, "Key", m_values);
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

        #region grid columns

        /// <summary>Stores the grid's column order (by visible position) and its hidden columns.</summary>
        public void storeGridColumnSettings(UltraGrid grid, string gridType)
        {
            if (grid.DisplayLayout.Bands.Count == 0) return;
            var columns = grid.DisplayLayout.Bands[0].Columns.OrderBy(c => c.Header.VisiblePosition).ToList();
            m_values["GridColumns|" + gridType + "|Order"] = string.Join(",", columns.Select(c => c.Key));
            m_values["GridColumns|" + gridType + "|Hidden"] = string.Join(",", columns.Where(c => c.Hidden).Select(c => c.Key));
        }

        public bool areGridColumnsStored()
        {
            return m_values.Keys.Any(k => k.StartsWith("GridColumns|", StringComparison.Ordinal));
        }

        /// <summary>Puts the grid's columns in the order and hidden state given (comma separated
        /// keys), else in the stored ones; false when neither is there.</summary>
        public bool loadGridColumnSettings(UltraGrid grid, string gridType, string sOrder, string sHidden)
        {
            string storedOrder, storedHidden;
            m_values.TryGetValue("GridColumns|" + gridType + "|Order", out storedOrder);
            m_values.TryGetValue("GridColumns|" + gridType + "|Hidden", out storedHidden);
            string order = string.IsNullOrEmpty(sOrder) ? storedOrder : sOrder;
            string hidden = string.IsNullOrEmpty(sOrder) && string.IsNullOrEmpty(sHidden) ? storedHidden : sHidden;
            if (order == null || grid.DisplayLayout.Bands.Count == 0) return false;
            ColumnsCollection columns = grid.DisplayLayout.Bands[0].Columns;
            int position = 0;
            foreach (string key in order.Split(','))
            {
                if (columns.Exists(key)) columns[key].Header.VisiblePosition = position++;
            }
            var hiddenKeys = new HashSet<string>((hidden ?? "").Split(','));
            foreach (UltraGridColumn column in columns)
            {
                if (!order.Split(',').Contains(column.Key)) column.Header.VisiblePosition = position++;
                column.Hidden = hiddenKeys.Contains(column.Key);
            }
            grid.Invalidate();
            return true;
        }

        #endregion

        #region window state, filtering, dictation properties

        /// <summary>The window state stored for the form, else its current state.</summary>
        public FormWindowState getStoredFormState(Form form)
        {
            string value;
            return m_values.TryGetValue("FormState|" + form.Name, out value) ? (FormWindowState)Enum.Parse(typeof(FormWindowState), value) : form.WindowState;
        }

        public void storeFormState(Form form)
        {
            m_values["FormState|" + form.Name] = form.WindowState.ToString();
        }

        /// <summary>Stores whether the list is filtered for the role and by which filter.</summary>
        public void storeFilteringInfo(int role, bool filterActive, GridFilter filter)
        {
            string key = "Filtering|" + role.ToString(CultureInfo.InvariantCulture);
            m_values[key + "|Active"] = XmlConvert.ToString(filterActive);
            if (filter == null) m_values.Remove(key + "|Filter");
            else m_values[key + "|Filter"] = FilterList.Serialize(filter);
        }

        /// <summary>The stored filtering of the role, or null.</summary>
        public FilteringInfo loadFilteringInfo(int role)
        {
            string key = "Filtering|" + role.ToString(CultureInfo.InvariantCulture);
            string active, filter;
            if (!m_values.TryGetValue(key + "|Active", out active)) return null;
            m_values.TryGetValue(key + "|Filter", out filter);
            return new FilteringInfo(XmlConvert.ToBoolean(active), filter == null ? null : FilterList.Deserialize<GridFilter>(filter));
        }

        #endregion

        private static string uiItemKey(int role, string uiItemID) => "UIItem|" + role.ToString(CultureInfo.InvariantCulture) + "|" + uiItemID;

        private void save()
        {
            KeyValueXmlFile.save(m_filePath, "LocalPreferences", "Preference", "Key", m_values);
        }
    }
}
