using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.DictationPropertyConfigurationTool.Helper;
using Zentevik.GALNENIA.SpeechExec.Shared;

namespace Zentevik.GALNENIA.SpeechExec.DictationPropertyConfigurationTool
{
    /// <summary>
    /// Loads the dictation property configuration, holds the definitions the form edits (add,
    /// remove, order) and saves them back to the configuration file.
    /// </summary>
    public class DictationPropertyConfigurationToolManager
    {
        #region ---------------- Fields ----------------

        private readonly bool m_bReadOnly;
        private readonly String m_sConfigurationFilePath;
        private DictationPropertyConfiguration m_configuration;
        private FrmDictPropConfiguration m_frmDictPropConfiguration = null;

        #endregion

        #region ---------------- Constructors ----------------

        /// <param name="bReadOnly">True shows the configuration without letting it be changed.</param>
        public DictationPropertyConfigurationToolManager(bool bReadOnly)
            : this(bReadOnly, DictPropHelper.ConfigurationFilePath)
        {
        }

        public DictationPropertyConfigurationToolManager(bool bReadOnly, String sConfigurationFilePath)
        {
            Trace.LogEnter("DictationPropertyConfigurationToolManager", "DictationPropertyConfigurationToolManager", "{0}, {1}", bReadOnly, sConfigurationFilePath);
            m_bReadOnly = bReadOnly;
            m_sConfigurationFilePath = sConfigurationFilePath;
            loadConfiguration();
        }

        #endregion

        #region ---------------- Properties ----------------

        /// <summary>
        /// The tool's window, created on first use.
        /// </summary>
        public Form DictationPropertyConfigurationFrm
        {
            get
            {
                if (m_frmDictPropConfiguration == null)
                {
                    m_frmDictPropConfiguration = new FrmDictPropConfiguration(this, m_bReadOnly);
                }
                return m_frmDictPropConfiguration;
            }
        }

        public String ConfigurationFilePath
        {
            get { return m_sConfigurationFilePath; }
        }

        /// <summary>
        /// The definitions in their configured order.
        /// </summary>
        public List<DictationPropertyInformation> Properties
        {
            get { return m_configuration.Properties; }
        }

        /// <summary>
        /// Why the configuration file could not be read, else null. The form tells the user and
        /// asks before saving over such a file.
        /// </summary>
        public String LoadError { get; private set; }

        #endregion

        #region ---------------- Methods ----------------

        /// <summary>
        /// Reads the configuration file; a file that cannot be read leaves an empty configuration
        /// and its <see cref="LoadError"/>.
        /// </summary>
        public void loadConfiguration()
        {
            Trace.LogEnter("DictationPropertyConfigurationToolManager", "loadConfiguration");
            LoadError = null;
            try
            {
                m_configuration = DictationPropertyConfiguration.Load(m_sConfigurationFilePath);
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
                m_configuration = new DictationPropertyConfiguration();
                LoadError = ex.Message;
            }
        }

        /// <summary>
        /// Appends a new custom text property under the first free name "PropertyN".
        /// </summary>
        public DictationPropertyInformation addProperty()
        {
            Trace.LogEnter("DictationPropertyConfigurationToolManager", "addProperty");
            int number = Properties.Count + 1;
            while (m_configuration["Property" + number] != null)
            {
                number++;
            }
            DictationPropertyInformation info = new DictationPropertyInformation();
            info.PropertyIdentifier = "Property" + number;
            info.DisplayName = info.PropertyIdentifier;
            info.Type = enBasicTypes.String;
            info.CustomProperty = true;
            info.EditableByAuthor = true;
            info.EditableByTranscriptionist = true;
            Properties.Add(info);
            return info;
        }

        public void removeProperty(DictationPropertyInformation info)
        {
            Trace.LogEnter("DictationPropertyConfigurationToolManager", "removeProperty");
            Properties.Remove(info);
        }

        /// <summary>
        /// Moves the definition by the offset (-1 up, +1 down) within the list and returns its new
        /// position; at either end it stays.
        /// </summary>
        public int moveProperty(DictationPropertyInformation info, int offset)
        {
            Trace.LogEnter("DictationPropertyConfigurationToolManager", "moveProperty", "{0}", offset);
            int index = Properties.IndexOf(info);
            int newIndex = index + offset;
            if (index >= 0 && newIndex >= 0 && newIndex < Properties.Count)
            {
                Properties.RemoveAt(index);
                Properties.Insert(newIndex, info);
                return newIndex;
            }
            return index;
        }

        /// <summary>
        /// Writes the configuration when every definition has an identifier of its own; otherwise
        /// nothing is written and the first empty or repeated identifier is returned.
        /// </summary>
        /// <returns>null when saved, else the offending identifier</returns>
        public String saveConfiguration()
        {
            Trace.LogEnter("DictationPropertyConfigurationToolManager", "saveConfiguration");
            HashSet<String> identifiers = new HashSet<String>(StringComparer.OrdinalIgnoreCase);
            foreach (DictationPropertyInformation info in Properties)
            {
                if (String.IsNullOrEmpty(info.PropertyIdentifier) || !identifiers.Add(info.PropertyIdentifier))
                {
                    return info.PropertyIdentifier ?? "";
                }
            }
            m_configuration.Save(m_sConfigurationFilePath);
            LoadError = null;
            return null;
        }

        #endregion
    }
}
