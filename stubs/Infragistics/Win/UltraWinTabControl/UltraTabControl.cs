// Stand-in for the Infragistics tab control family (Infragistics.Win.UltraWinTabControl): a tab
// control that holds its tabs, each bound to a page control, and shows the selected tab's page.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabControl
{
    public enum UltraTabControlStyle { Default, VisualStudio2005, Wizard }

    public class UltraTabPageControl : Panel
    {
    }

    public class UltraTabSharedControlsPage : Panel
    {
    }

    public class UltraTab
    {
        public string Key { get; set; }
        public string Text { get; set; }
        public UltraTabPageControl TabPage { get; set; }
        public string ForceApplyResources { get; set; }
    }

    public class UltraTabsCollection
    {
        private readonly List<UltraTab> _tabs = new List<UltraTab>();
        private readonly UltraTabControl _owner;

        internal UltraTabsCollection(UltraTabControl owner)
        {
            _owner = owner;
        }

        public int Count { get { return _tabs.Count; } }

        public UltraTab this[int index] { get { return _tabs[index]; } }

        public void AddRange(UltraTab[] tabs)
        {
            _tabs.AddRange(tabs);
            if (_owner.SelectedTab == null && _tabs.Count > 0)
                _owner.SelectedTab = _tabs[0];
        }

        public void Remove(UltraTab tab)
        {
            if (tab == null || !_tabs.Remove(tab))
                return;
            if (tab.TabPage != null)
                _owner.Controls.Remove(tab.TabPage);
            if (_owner.SelectedTab == tab)
                _owner.SelectedTab = _tabs.Count > 0 ? _tabs[0] : null;
        }

        internal IEnumerable<UltraTab> All { get { return _tabs; } }
    }

    public class UltraTabControl : Control, ISupportInitialize
    {
        private readonly UltraTabsCollection _tabs;
        private UltraTab _selectedTab;

        public UltraTabControl()
        {
            _tabs = new UltraTabsCollection(this);
        }

        public UltraTabsCollection Tabs { get { return _tabs; } }

        public UltraTabSharedControlsPage SharedControlsPage { get; set; }

        public UltraTabControlStyle Style { get; set; }

        public UltraTab ActiveTab { get { return _selectedTab; } }

        public UltraTab SelectedTab
        {
            get { return _selectedTab; }
            set
            {
                _selectedTab = value;
                foreach (UltraTab tab in _tabs.All)
                {
                    if (tab.TabPage == null) continue;
                    tab.TabPage.Dock = DockStyle.Fill;
                    tab.TabPage.Visible = tab == value;
                }
                if (value != null && value.TabPage != null)
                    value.TabPage.BringToFront();
            }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
