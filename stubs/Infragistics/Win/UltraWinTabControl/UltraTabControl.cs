// Stand-in for the Infragistics tab control (Infragistics.Win.UltraWinTabControl): a strip of
// tab buttons over a page area; the shared-controls page shows on every tab, the selected
// tab's page above it, and a click on a tab selects it and raises SelectedTabChanged.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinTabs
{
    public enum TabLayoutStyle { Default, SingleRowAutoSize, SingleRowTabsPerRow, MultiRowAutoSize }
    public enum TabCloseButtonVisibility { Default, Always, Never, WhenSelected }
}

namespace Infragistics.Win.UltraWinTabControl
{
    public enum ViewStyle { Default, Standard, Office2003, Office2007, VisualStudio2005 }
    public enum UltraTabControlStyle { Default, VisualStudio2005, Wizard, Office2007Ribbon, Office2010 }

    public class SelectedTabChangedEventArgs : EventArgs
    {
        public SelectedTabChangedEventArgs(UltraTab previous, UltraTab tab) { PreviousSelectedTab = previous; Tab = tab; }
        public UltraTab PreviousSelectedTab { get; }
        public UltraTab Tab { get; }
    }
    public class ActiveTabChangedEventArgs : EventArgs
    {
        public ActiveTabChangedEventArgs(UltraTab tab) { Tab = tab; }
        public UltraTab Tab { get; }
    }
    public delegate void SelectedTabChangedEventHandler(object sender, SelectedTabChangedEventArgs e);
    public delegate void ActiveTabChangedEventHandler(object sender, ActiveTabChangedEventArgs e);

    public class UltraTab
    {
        public UltraTab() { }
        public UltraTab(string key) { Key = key; }
        /// <summary>The designer writes this form for some tabs; the stand-in makes no difference.</summary>
        public UltraTab(bool designerFlag) { }
        private UltraTabPageControl _page;
        public DefaultableBoolean AllowClosing { get; set; }
        public DefaultableBoolean AllowMoving { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public TabCloseButtonVisibility CloseButtonVisibility { get; set; }
        public string Key { get; set; }
        public string Text { get; set; }
        /// <summary>
        /// This stub shows no tool tip for a tab, while Infragistics shows this text when the
        /// pointer rests on the tab.
        /// </summary>
        public string ToolTipText { get; set; }
        public string ForceApplyResources { get; set; }
        public UltraTabControl TabControl { get; internal set; }
        public UltraTabPageControl TabPage
        {
            get => _page;
            set { _page = value; if (value != null) value.Tab = this; }
        }
    }

    public class UltraTabsCollection : IEnumerable<UltraTab>
    {
        private readonly UltraTabControl _owner;
        private readonly List<UltraTab> _tabs = new List<UltraTab>();
        internal UltraTabsCollection(UltraTabControl owner) { _owner = owner; }
        public void AddRange(UltraTab[] tabs)
        {
            foreach (UltraTab t in tabs) { t.TabControl = _owner; _tabs.Add(t); }
            _owner.TabsChanged();
        }
        public int Count => _tabs.Count;
        public UltraTab this[int index] => _tabs[index];
        public UltraTab this[string key] => _tabs.First(t => t.Key == key);
        public void Remove(UltraTab tab)
        {
            if (tab == null || !_tabs.Remove(tab)) return;
            if (tab.TabPage != null) _owner.Controls.Remove(tab.TabPage);
            if (_owner.SelectedTab == tab) _owner.SelectedTab = _tabs.Count > 0 ? _tabs[0] : null;
        }
        public IEnumerator<UltraTab> GetEnumerator() => _tabs.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class UltraTabPageControl : Panel
    {
        public UltraTab Tab { get; internal set; }
    }

    public class UltraTabSharedControlsPage : Panel { }

    public class UltraTabControl : Control, System.ComponentModel.ISupportInitialize
    {
        private const int StripHeight = 26;
        private UltraTab _selected;
        private readonly Panel _pageArea = new Panel { Dock = DockStyle.Fill };
        private readonly Panel _strip = new Panel { Dock = DockStyle.Top, Height = StripHeight };
        private readonly ToolTip _toolTip = new ToolTip();
        private UltraTabSharedControlsPage _sharedPage;

        public UltraTabControl()
        {
            Tabs = new UltraTabsCollection(this);
            base.Controls.Add(_pageArea);
            base.Controls.Add(_strip);
            _strip.Paint += Strip_Paint;
            _strip.MouseDown += Strip_MouseDown;
        }

        public UltraTabsCollection Tabs { get; }
        public Appearance Appearance { get; set; } = new Appearance();
        /// <summary>
        /// Controls added to this list are never placed or shown by this stub, while Infragistics
        /// shows its shared controls on every tab; here they have to go into SharedControlsPage.
        /// </summary>
        public List<Control> SharedControls { get; } = new List<Control>();
        public Size ImageSize { get; set; } = new Size(16, 16);
        public DefaultableInteger InterTabSpacing { get; set; }
        public DefaultableInteger SpaceBeforeTabs { get; set; }
        public string StyleLibraryName { get; set; }
        public string StyleSetName { get; set; }
        public TabLayoutStyle TabLayoutStyle { get; set; }
        /// <summary>
        /// Appearance, ViewStyle, TabLayoutStyle, the style library names and each tab's
        /// AllowClosing, AllowMoving and CloseButtonVisibility are only stored here: tabs are
        /// always drawn in one fixed row with no close buttons, unlike Infragistics, which applies
        /// these settings.
        /// </summary>
        public ViewStyle ViewStyle { get; set; }
        private UltraTabControlStyle _style;

        /// <summary>The wizard style shows no tab strip: the pages are changed by code.</summary>
        public UltraTabControlStyle Style
        {
            get => _style;
            set { _style = value; _strip.Visible = value != UltraTabControlStyle.Wizard; }
        }
        /// <summary>
        /// Here the active tab is always the selected tab and cannot be set, while in Infragistics
        /// the active tab follows keyboard focus, can differ from the selected tab and is settable.
        /// </summary>
        public UltraTab ActiveTab => _selected;

        public UltraTabSharedControlsPage SharedControlsPage
        {
            get => _sharedPage;
            set { _sharedPage = value; Place(value); }
        }

        /// <summary>Pages added to the control go to the page area under the tab strip.</summary>
        public new ControlCollection Controls => _pageArea.Controls;

        public event SelectedTabChangedEventHandler SelectedTabChanged;
        public event ActiveTabChangedEventHandler ActiveTabChanged;

        public void BeginInit() { }
        public void EndInit() { }

        public UltraTab SelectedTab
        {
            get => _selected;
            set
            {
                if (_selected == value) return;
                UltraTab previous = _selected;
                _selected = value;
                foreach (UltraTab t in Tabs) if (t.TabPage != null) t.TabPage.Visible = t == value;
                if (value?.TabPage != null) value.TabPage.BringToFront();
                bringSharedPageToFront();
                _strip.Invalidate();
                SelectedTabChanged?.Invoke(this, new SelectedTabChangedEventArgs(previous, value));
                ActiveTabChanged?.Invoke(this, new ActiveTabChangedEventArgs(value));
            }
        }

        internal void TabsChanged()
        {
            foreach (UltraTab t in Tabs) Place(t.TabPage);
            if (_selected == null && Tabs.Count > 0)
            {
                _selected = Tabs[0];
                foreach (UltraTab t in Tabs) if (t.TabPage != null) t.TabPage.Visible = t == _selected;
            }
            _strip.Invalidate();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // A size set while the layout was suspended (ResumeLayout(false)) still lays out the strip and pages.
            PerformLayout();
            _selected?.TabPage?.BringToFront();
            bringSharedPageToFront();
        }

        /// <summary>The shared controls show on every tab, over the tab's page; an empty shared page stays behind it.</summary>
        private void bringSharedPageToFront()
        {
            if (_sharedPage != null && _sharedPage.Controls.Count > 0) _sharedPage.BringToFront();
        }

        private static void Place(Control page)
        {
            if (page != null) page.Dock = DockStyle.Fill;
        }

        private IEnumerable<Tuple<UltraTab, Rectangle>> TabRects()
        {
            int x = 2 + SpaceBeforeTabs.Value;
            foreach (UltraTab t in Tabs)
            {
                int w = TextRenderer.MeasureText(t.Text ?? t.Key ?? "", Font).Width + ImageSize.Width + 16;
                yield return Tuple.Create(t, new Rectangle(x, 2, w, StripHeight - 2));
                x += w + InterTabSpacing.Value;
            }
        }

        private void Strip_Paint(object sender, PaintEventArgs e)
        {
            foreach (var tr in TabRects())
            {
                Rectangle r = tr.Item2;
                bool sel = tr.Item1 == _selected;
                e.Graphics.FillRectangle(sel ? SystemBrushes.Window : SystemBrushes.Control, r);
                e.Graphics.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
                Image img = tr.Item1.Appearance?.Image;
                if (img != null) e.Graphics.DrawImage(img, r.X + 4, r.Y + (r.Height - ImageSize.Height) / 2, ImageSize.Width, ImageSize.Height);
                TextRenderer.DrawText(e.Graphics, tr.Item1.Text, Font, new Rectangle(r.X + ImageSize.Width + 8, r.Y, r.Width - ImageSize.Width - 8, r.Height), SystemColors.ControlText, TextFormatFlags.VerticalCenter);
                if (!string.IsNullOrEmpty(tr.Item1.ToolTipText)) _toolTip.SetToolTip(_strip, null);
            }
        }

        private void Strip_MouseDown(object sender, MouseEventArgs e)
        {
            var hit = TabRects().FirstOrDefault(tr => tr.Item2.Contains(e.Location));
            if (hit != null) SelectedTab = hit.Item1;
        }
    }
}
