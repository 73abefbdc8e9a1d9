using System.Windows.Forms;
using Infragistics.Win.UltraWinTabControl;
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

        public SettingsPanelBase()
        {
            panAll = new Panel();
            panAll.Name = "panAll";
            Controls.Add(panAll);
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
