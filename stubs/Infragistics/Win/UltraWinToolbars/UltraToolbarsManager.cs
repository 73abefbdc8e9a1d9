// Stand-in for Infragistics.Win.UltraWinToolbars (UltraToolbarsManager, its dock areas, toolbars
// and tools): the manager keeps its tools by key; the main menu bar is shown as a WinForms
// MenuStrip in the top dock area, popup menus as context menus, both built from the tools at the
// time they open; clicking a tool raises ToolClick with that tool.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    public enum ToolbarStyle { Default, Office2000, OfficeXP, Office2003, VisualStudio2005, Office2007 }
    public enum ToolDisplayStyle { Default, ImageOnlyOnToolbars, TextOnlyAlways, TextOnlyInMenus, ImageAndText, DefaultForToolType }
    public enum GrabHandleStyle { Default, None, Standard, Office2000, VisualStudio2005 }
    public enum DockedPosition { Top, Bottom, Left, Right, Floating }

    public class OptionSet
    {
        public OptionSet(string key) { Key = key; }
        public string Key { get; }
        public bool AllowAllUp { get; set; } = true;
    }

    public class OptionSetsCollection : List<OptionSet>
    {
        public OptionSet this[string key] => Find(o => o.Key == key);
        public bool Exists(string key) => this[key] != null;
    }

    public class SharedProps
    {
        public string Caption { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public string ToolTipText { get; set; }
        public string Category { get; set; }
        public Shortcut Shortcut { get; set; }
        public Image Image { get; set; }
        public ToolDisplayStyle DisplayStyle { get; set; }
    }

    public class InstanceProps
    {
        public bool IsFirstInGroup { get; set; }
        public string Caption { get; set; }
    }

    public abstract class ToolBase
    {
        protected ToolBase(string key) { Key = key; }
        public string Key { get; }
        public SharedProps SharedProps { get; } = new SharedProps();
        public InstanceProps InstanceProps { get; } = new InstanceProps();
        public UltraToolbarsManager ToolbarsManager { get; internal set; }
        public object Tag { get; set; }
        public bool EnabledResolved => SharedProps.Enabled;
        public bool VisibleResolved => SharedProps.Visible;

        internal virtual ToolStripItem CreateMenuItem(UltraToolbarsManager manager)
        {
            // SharedProps.Shortcut is not given to the menu item, so a tool's shortcut key raises
            // no ToolClick in this stub, unlike Infragistics, which handles tool shortcuts.
            var item = new ToolStripMenuItem(SharedProps.Caption ?? Key) { Name = Key, Enabled = SharedProps.Enabled, Image = SharedProps.Image, ToolTipText = SharedProps.ToolTipText };
            item.Click += (s, e) => manager.OnToolClick(this);
            return item;
        }
    }

    public class ButtonTool : ToolBase
    {
        public ButtonTool(string key) : base(key) { }
    }

    public class LabelTool : ToolBase
    {
        public LabelTool(string key) : base(key) { }
    }

    public class StateButtonTool : ButtonTool
    {
        public StateButtonTool(string key) : base(key) { }
        public StateButtonTool(string key, string optionSetKey) : base(key) { OptionSetKey = optionSetKey; }
        public string OptionSetKey { get; set; }
        public bool Checked { get; set; }

        public bool InitializeChecked(bool value) { Checked = value; return Checked; }

        internal override ToolStripItem CreateMenuItem(UltraToolbarsManager manager)
        {
            var item = (ToolStripMenuItem)base.CreateMenuItem(manager);
            item.Checked = Checked;
            // A click leaves Checked unchanged here, and option sets are not enforced, while in
            // Infragistics clicking a state button tool toggles it and checking one tool of an
            // option set unchecks the others.
            item.Click += (s, e) => { };
            return item;
        }
    }

    public class PopupMenuTool : ToolBase
    {
        public PopupMenuTool(string key) : base(key) { }
        public ToolsCollection Tools { get; } = new ToolsCollection(null);

        /// <summary>Raised when this menu closes.</summary>
        public event ToolDropdownEventHandler AfterToolCloseup;

        private void RaiseCloseup(UltraToolbarsManager manager)
        {
            AfterToolCloseup?.Invoke(this, new ToolDropdownEventArgs(this));
            manager?.OnAfterToolCloseup(this);
        }

        /// <summary>Shows this menu as a context menu at the given point of the control.</summary>
        public void ShowPopup(Point location, Control owner)
        {
            var manager = ToolbarsManager;
            var menu = new ContextMenuStrip();
            // Setting Cancel in BeforeToolDropdown does not stop the menu from opening in this
            // stub, unlike Infragistics, which cancels the dropdown.
            manager?.OnBeforeToolDropdown(this);
            FillItems(menu.Items, manager);
            menu.Closed += (s, e) => RaiseCloseup(manager);
            menu.Show(owner, location);
        }

        public void ShowPopup(Point screenLocation) => ShowPopup(screenLocation, null);

        internal void FillItems(ToolStripItemCollection items, UltraToolbarsManager manager)
        {
            items.Clear();
            foreach (ToolBase tool in Tools)
            {
                if (!tool.SharedProps.Visible) continue;
                if (tool.InstanceProps.IsFirstInGroup && items.Count > 0) items.Add(new ToolStripSeparator());
                items.Add(tool.CreateMenuItem(manager));
            }
        }

        internal override ToolStripItem CreateMenuItem(UltraToolbarsManager manager)
        {
            var item = new ToolStripMenuItem(SharedProps.Caption ?? Key) { Name = Key, Enabled = SharedProps.Enabled, Image = SharedProps.Image };
            item.DropDownItems.Add(new ToolStripMenuItem());
            item.DropDownOpening += (s, e) => { manager?.OnBeforeToolDropdown(this); FillItems(item.DropDownItems, manager); };
            item.DropDownClosed += (s, e) => RaiseCloseup(manager);
            return item;
        }
    }

    public class ToolsCollection : List<ToolBase>
    {
        private readonly UltraToolbarsManager _manager;
        internal ToolsCollection(UltraToolbarsManager manager) { _manager = manager; }

        public ToolBase this[string key] => Find(t => t.Key == key) ?? _manager?.Tools.Find(t => t.Key == key)
            ?? throw new KeyNotFoundException(key);

        public bool Exists(string key) => Find(t => t.Key == key) != null;

        public new ToolBase Add(ToolBase tool)
        {
            base.Add(tool);
            if (_manager != null) tool.ToolbarsManager = _manager;
            return tool;
        }

        /// <summary>Adds the manager's tool of the given key.</summary>
        public ToolBase AddTool(string key)
        {
            ToolBase tool = _manager?.Tools.Find(t => t.Key == key);
            if (tool != null) base.Add(tool);
            return tool;
        }

        public void AddToolRange(string[] keys) { foreach (string k in keys) AddTool(k); }

        public void Remove(string key) { RemoveAll(t => t.Key == key); }
    }

    public class ToolbarSettings
    {
        public DefaultableBoolean AllowCustomize { get; set; }
        public DefaultableBoolean AllowDockLeft { get; set; }
        public DefaultableBoolean AllowDockRight { get; set; }
        public DefaultableBoolean AllowHiding { get; set; }
        public Infragistics.Win.TextPlacement CaptionPlacement { get; set; }
        public ToolDisplayStyle ToolDisplayStyle { get; set; }
        public DefaultableBoolean FillEntireRow { get; set; }
        public GrabHandleStyle GrabHandleStyle { get; set; }
    }

    public class ToolbarUIElement
    {
        internal ToolbarUIElement(Control control) { Control = control; }
        public Control Control { get; }
    }

    public class UltraToolbar
    {
        public UltraToolbar(string key) { Key = key; }
        public string Key { get; }
        public int DockedColumn { get; set; }
        public int DockedRow { get; set; }
        public bool IsMainMenuBar { get; set; }
        public bool ShowInToolbarList { get; set; }
        public bool Visible { get; set; } = true;
        public string Text { get; set; }
        public ToolbarSettings Settings { get; } = new ToolbarSettings();
        public ToolsCollection Tools { get; internal set; } = new ToolsCollection(null);
        internal MenuStrip Strip { get; set; }
        public ToolbarUIElement UIElement => new ToolbarUIElement(Strip);
    }

    public class ToolbarsCollection : List<UltraToolbar>
    {
        public UltraToolbar this[string key] => Find(t => t.Key == key);
        public bool Exists(string key) => this[key] != null;
    }

    public class ToolClickEventArgs : EventArgs
    {
        public ToolClickEventArgs(ToolBase tool) { Tool = tool; }
        public ToolBase Tool { get; }
    }

    public class ToolDropdownEventArgs : EventArgs
    {
        public ToolDropdownEventArgs(ToolBase tool) { Tool = tool; }
        public ToolBase Tool { get; }
    }

    public class BeforeToolDropdownEventArgs : CancelEventArgs
    {
        public BeforeToolDropdownEventArgs(ToolBase tool) { Tool = tool; }
        public ToolBase Tool { get; }
    }

    public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);
    public delegate void ToolDropdownEventHandler(object sender, ToolDropdownEventArgs e);
    public delegate void BeforeToolDropdownEventHandler(object sender, BeforeToolDropdownEventArgs e);

    public class UltraToolbarsManager : Component, ISupportInitialize
    {
        private Control _dockWithinContainer;

        public UltraToolbarsManager() { Tools = new ToolsCollection(this); }
        public UltraToolbarsManager(IContainer container) : this() { container?.Add(this); }

        public event ToolClickEventHandler ToolClick;
        public event ToolDropdownEventHandler AfterToolCloseup;
        public event BeforeToolDropdownEventHandler BeforeToolDropdown;

        public DefaultableBoolean AlwaysShowMenusExpanded { get; set; }
        public int DesignerFlags { get; set; }
        public Type DockWithinContainerBaseType { get; set; }
        public OptionSetsCollection OptionSets { get; } = new OptionSetsCollection();
        public int ShowFullMenusDelay { get; set; }
        public bool ShowQuickCustomizeButton { get; set; }
        public ToolbarStyle Style { get; set; }
        public ToolbarsCollection Toolbars { get; } = new ToolbarsCollection();
        public ToolbarSettings ToolbarSettings { get; } = new ToolbarSettings();
        public bool UseLargeImagesOnToolbar { get; set; }
        public ToolsCollection Tools { get; }
        public bool Enabled { get; set; } = true;

        public Control DockWithinContainer
        {
            get => _dockWithinContainer;
            set => _dockWithinContainer = value;
        }

        public void BeginInit() { }

        public void EndInit()
        {
            foreach (UltraToolbar tb in Toolbars)
            {
                if (tb.Tools.Count == 0 && !(tb.Tools is ManagedTools)) tb.Tools = new ManagedTools(this);
            }
            // The main menu bar is built from its tools at this point; tools changed later show
            // only after RebuildMenuBar is called again, while Infragistics updates its toolbars
            // by itself.
            RebuildMenuBar();
        }

        private sealed class ManagedTools : ToolsCollection { public ManagedTools(UltraToolbarsManager m) : base(m) { } }

        /// <summary>Shows the main menu bar's tools as the items of a MenuStrip in the top dock
        /// area.</summary>
        public void RebuildMenuBar()
        {
            // Only the main menu bar is displayed; every other toolbar, along with its DockedRow,
            // DockedColumn and Settings, is kept but never shown, unlike Infragistics, which shows
            // all visible toolbars.
            UltraToolbar bar = Toolbars.Find(t => t.IsMainMenuBar);
            if (bar == null) return;
            if (bar.Strip == null)
            {
                bar.Strip = new MenuStrip { Dock = DockStyle.Fill };
                TopDockArea?.Controls.Add(bar.Strip);
            }
            bar.Strip.Items.Clear();
            foreach (ToolBase tool in bar.Tools)
            {
                if (tool.SharedProps.Visible) bar.Strip.Items.Add(tool.CreateMenuItem(this));
            }
            if (TopDockArea != null) TopDockArea.Height = bar.Strip.PreferredSize.Height;
        }

        internal UltraToolbarsDockArea TopDockArea { get; set; }

        /// <summary>Shows the popup menu tool of the given key at a point of the control.</summary>
        public void ShowPopup(string key, Control owner, Point location)
        {
            (Tools[key] as PopupMenuTool)?.ShowPopup(location, owner);
        }

        internal void OnToolClick(ToolBase tool) { if (Enabled) ToolClick?.Invoke(this, new ToolClickEventArgs(tool)); }
        internal void OnAfterToolCloseup(ToolBase tool) => AfterToolCloseup?.Invoke(this, new ToolDropdownEventArgs(tool));
        internal void OnBeforeToolDropdown(ToolBase tool) => BeforeToolDropdown?.Invoke(this, new BeforeToolDropdownEventArgs(tool));
    }

    public class UltraToolbarsDockArea : Control
    {
        private UltraToolbarsManager _manager;
        private DockedPosition _position;

        public DockedPosition DockedPosition
        {
            get => _position;
            set
            {
                _position = value;
                Dock = value == DockedPosition.Top ? DockStyle.Top : value == DockedPosition.Bottom ? DockStyle.Bottom
                    : value == DockedPosition.Left ? DockStyle.Left : DockStyle.Right;
                if (value == DockedPosition.Left || value == DockedPosition.Right) Width = 0; else Height = 0;
                Register();
            }
        }

        public UltraToolbarsManager ToolbarsManager { get => _manager; set { _manager = value; Register(); } }

        private void Register()
        {
            // Only a top dock area is linked to the manager; bottom, left and right dock areas
            // stay empty at zero size, where Infragistics docks toolbars in them.
            if (_manager != null && _position == DockedPosition.Top) _manager.TopDockArea = this;
        }
    }
}
