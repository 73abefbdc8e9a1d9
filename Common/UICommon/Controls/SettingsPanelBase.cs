using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabControl;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.UICommon.UIHelper;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls
{
    /// <summary>
    /// Base of the settings pages and wizard pages: a panel area (panAll) and, for paged
    /// panels, the tab control that holds the pages.
    /// </summary>
    public class SettingsPanelBase : UserControl
    {
        protected Panel panAll;

        protected ControlAccessHelper _controlAccessHelper;

        /// <summary>The settings the panel shows and edits.</summary>
        protected SettingsBase m_settObj;

        /// <summary>The setting each control edits.</summary>
        protected readonly Dictionary<Control, SettingID> m_hshCtlToSettID = new Dictionary<Control, SettingID>();

        /// <summary>Controls an administrator may preset, with their labels and the controls
        /// that follow them.</summary>
        protected readonly List<Control> m_adminDefaultableControls = new List<Control>();

        public SettingsPanelBase()
        {
            panAll = new Panel();
            panAll.Name = "panAll";
            Controls.Add(panAll);
        }

        /// <summary>The help topic of the panel.</summary>
        public virtual int HelpID
        {
            get { return 0; }
        }

        /// <summary>The settings the panel edits; setting them binds the controls to their IDs.</summary>
        public virtual SettingsBase SettingsObject
        {
            get { return m_settObj; }
            set
            {
                m_settObj = value;
                m_hshCtlToSettID.Clear();
                setSettIDsToControls();
                m_adminDefaultableControls.Clear();
                setAdminDefaultableControls();
            }
        }

        /// <summary>Binds the panel's controls to their setting IDs (through setSettIDToCtl).</summary>
        protected virtual void setSettIDsToControls()
        {
        }

        /// <summary>Names the controls an administrator may preset.</summary>
        protected virtual void setAdminDefaultableControls()
        {
        }

        /// <summary>The role whose settings the panel edits.</summary>
        protected virtual int SettingsRole
        {
            get { return 0; }
        }

        /// <summary>Writes each bound control's value into its setting of the settings object.</summary>
        protected void transferSettingsFromControls()
        {
            if (m_settObj == null) return;
            foreach (KeyValuePair<Control, SettingID> pair in m_hshCtlToSettID)
            {
                string value;
                CheckBox checkBox = pair.Key as CheckBox;
                RadioButton radioButton = pair.Key as RadioButton;
                NumericUpDown number = pair.Key as NumericUpDown;
                if (checkBox != null) value = checkBox.Checked.ToString();
                else if (radioButton != null) value = radioButton.Checked.ToString();
                else if (number != null) value = ((int)number.Value).ToString(System.Globalization.CultureInfo.InvariantCulture);
                else value = pair.Key.Text;
                SettingItemBase item = m_settObj.getItem(pair.Value, SettingsRole);
                m_settObj.setItem(new SettingItemBase(pair.Value, SettingsRole, value, item != null && item.Locked));
            }
        }

        protected void setSettIDToCtl(SettingID id, Control ctl)
        {
            m_hshCtlToSettID[ctl] = id;
        }

        protected void storeAdminDefaultableControl(Control ctl)
        {
            m_adminDefaultableControls.Add(ctl);
        }

        protected void storeAdminDefaultableControl(Control ctl, Control label, Control[] dependentControls)
        {
            m_adminDefaultableControls.Add(ctl);
        }

        protected void storeAdminDefaultableControl(Control ctl, Control[] lockedControls, Control lockIconOwner, Control[] dependentControls)
        {
            m_adminDefaultableControls.Add(ctl);
        }

        protected void storeAdminDefaultableControl(Control ctl, Control[] lockedControls, Control lockIconOwner, Control[] dependentControls, Control label)
        {
            m_adminDefaultableControls.Add(ctl);
        }

        /// <summary>The tab control holding the pages; null for panels without pages.</summary>
        protected virtual UltraTabControl TabCtrl
        {
            get { return null; }
        }

        /// <summary>The tab whose key is the given page name, or null.</summary>
        protected UltraTab getUltraTabByName(string name)
        {
            for (int i = 0; i < TabCtrl.Tabs.Count; i++)
            {
                if (TabCtrl.Tabs[i].Key == name)
                    return TabCtrl.Tabs[i];
            }
            return null;
        }
    }
}
