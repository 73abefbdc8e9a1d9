// Stand-in for the Infragistics explorer bar (Infragistics.Win.UltraWinExplorerBar): groups of
// clickable items listed one under another with their image and text; a disabled item is grey
// and takes no click; a click on an enabled item raises ItemClick and ActiveItemChanged.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinExplorerBar
{
    /// <summary>
    /// Paints the items of every group as one flat column of 24-pixel rows, with no group headers,
    /// and turns a mouse click into PerformClick on the item under the pointer. PerformClick raises
    /// ActiveItemChanged and then ItemClick, and does nothing for a disabled item. Adding an item
    /// or group sets its owner links and repaints the bar.
    /// </summary>
    public enum UltraExplorerBarViewStyle { Default, Standard, XP, Office2003, Office2007 }

    public class ItemEventArgs : EventArgs
    {
        public ItemEventArgs(UltraExplorerBarItem item) { Item = item; }
        public UltraExplorerBarItem Item { get; }
    }
    public class CancelableGroupEventArgs : System.ComponentModel.CancelEventArgs
    {
        public CancelableGroupEventArgs(UltraExplorerBarGroup group) { Group = group; }
        public UltraExplorerBarGroup Group { get; }
    }
    public delegate void ItemClickEventHandler(object sender, ItemEventArgs e);
    public delegate void ActiveItemChangedEventHandler(object sender, ItemEventArgs e);
    public delegate void GroupCollapsingEventHandler(object sender, CancelableGroupEventArgs e);
    public delegate void GroupExpandingEventHandler(object sender, CancelableGroupEventArgs e);

    public class AppearancesSmall
    {
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance ItemAreaAppearance { get; set; } = new Appearance();
        public Appearance HotTrackAppearance { get; set; } = new Appearance();
    }

    public class ItemSettings
    {
        internal UltraExplorerBar Owner;
        private DefaultableBoolean _enabled;
        public AppearancesSmall AppearancesSmall { get; } = new AppearancesSmall();
        public int MaxLines { get; set; }
        public DefaultableBoolean UseMnemonics { get; set; }
        public DefaultableBoolean Enabled { get => _enabled; set { _enabled = value; Owner?.Invalidate(); } }
    }

    public class GroupSettings
    {
        public AppearancesSmall AppearancesSmall { get; } = new AppearancesSmall();
        public DefaultableBoolean HeaderVisible { get; set; }
        public DefaultableBoolean UseMnemonics { get; set; }
        public DefaultableBoolean AllowDrag { get; set; }
        public DefaultableBoolean AllowItemDrop { get; set; }
        public DefaultableBoolean ShowExpansionIndicator { get; set; }
    }

    public class Margins
    {
        public int Bottom { get; set; }
        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
    }

    public class UltraExplorerBarItem
    {
        public UltraExplorerBarItem() { }
        public UltraExplorerBarItem(string key) { Key = key; }
        public string Key { get; set; }
        public string Text { get; set; }
        public ItemSettings Settings { get; } = new ItemSettings();
        public UltraExplorerBarGroup Group { get; internal set; }
        public string ForceApplyResources { get; set; }
        /// <summary>
        /// Only the item's own Settings.Enabled is consulted; the group's and the bar's
        /// ItemSettings are ignored. Infragistics resolves a Default value through those levels, so
        /// an item under a group or bar set to Enabled False is disabled there but enabled in this
        /// stub.
        /// </summary>
        internal bool IsEnabled => Settings.Enabled != DefaultableBoolean.False;
    }

    public class ItemsCollection : IEnumerable<UltraExplorerBarItem>
    {
        private readonly UltraExplorerBarGroup _group;
        private readonly List<UltraExplorerBarItem> _items = new List<UltraExplorerBarItem>();
        internal ItemsCollection(UltraExplorerBarGroup group) { _group = group; }
        public void AddRange(UltraExplorerBarItem[] items) { foreach (var i in items) Add(i); }
        public void Add(UltraExplorerBarItem item)
        {
            item.Group = _group;
            item.Settings.Owner = _group.ExplorerBar;
            _items.Add(item);
            _group.ExplorerBar?.Invalidate();
        }
        public void Clear() { _items.Clear(); _group.ExplorerBar?.Invalidate(); }
        public bool Exists(string key) => _items.Any(i => i.Key == key);
        public int Count => _items.Count;
        public UltraExplorerBarItem this[int index] => _items[index];
        public UltraExplorerBarItem this[string key] => _items.First(i => i.Key == key);
        public IEnumerator<UltraExplorerBarItem> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class UltraExplorerBarGroup
    {
        public UltraExplorerBarGroup() { Items = new ItemsCollection(this); }
        public string Key { get; set; }
        public ItemsCollection Items { get; }
        public GroupSettings Settings { get; } = new GroupSettings();
        public ItemSettings ItemSettings { get; } = new ItemSettings();
        public string ForceApplyResources { get; set; }
        public int Index => ExplorerBar == null ? -1 : ExplorerBar.Groups.IndexOf(this);
        public UltraExplorerBar ExplorerBar { get; internal set; }
    }

    public class GroupsCollection : IEnumerable<UltraExplorerBarGroup>
    {
        private readonly UltraExplorerBar _bar;
        private readonly List<UltraExplorerBarGroup> _groups = new List<UltraExplorerBarGroup>();
        internal GroupsCollection(UltraExplorerBar bar) { _bar = bar; }
        public void AddRange(UltraExplorerBarGroup[] groups)
        {
            foreach (var g in groups)
            {
                g.ExplorerBar = _bar;
                foreach (var i in g.Items) i.Settings.Owner = _bar;
                _groups.Add(g);
            }
            _bar.Invalidate();
        }
        public int IndexOf(UltraExplorerBarGroup g) => _groups.IndexOf(g);
        public int Count => _groups.Count;
        public UltraExplorerBarGroup this[int index] => _groups[index];
        public UltraExplorerBarGroup this[string key] => _groups.First(g => g.Key == key);
        public IEnumerator<UltraExplorerBarGroup> GetEnumerator() => _groups.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class UltraExplorerBar : Control, System.ComponentModel.ISupportInitialize
    {
        private const int ItemHeight = 24;

        public UltraExplorerBar()
        {
            Groups = new GroupsCollection(this);
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }

        public GroupsCollection Groups { get; }
        public GroupSettings GroupSettings { get; } = new GroupSettings();
        public ItemSettings ItemSettings { get; } = new ItemSettings();
        public int GroupSpacing { get; set; }
        public Margins Margins { get; } = new Margins();
        public bool ShowDefaultContextMenu { get; set; }
        public bool NavigationAllowGroupReorder { get; set; }
        public string StyleLibraryName { get; set; }
        public string StyleSetName { get; set; }
        public UltraExplorerBarViewStyle ViewStyle { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public IUIElementDrawFilter DrawFilter { get; set; }

        public event ItemClickEventHandler ItemClick;
        public event ActiveItemChangedEventHandler ActiveItemChanged;
        /// <summary>
        /// GroupCollapsing and GroupExpanding are never raised here, because this stub draws no
        /// group headers and cannot collapse a group; Infragistics raises them when the user
        /// expands or collapses a group.
        /// </summary>
        public event GroupCollapsingEventHandler GroupCollapsing;
        public event GroupExpandingEventHandler GroupExpanding;

        public void BeginInit() { }
        public void EndInit() { }

        private IEnumerable<Tuple<UltraExplorerBarItem, Rectangle>> ItemRects()
        {
            int y = Margins.Top;
            foreach (var g in Groups)
            {
                foreach (var i in g.Items)
                {
                    yield return Tuple.Create(i, new Rectangle(Margins.Left, y, Width - Margins.Left - Margins.Right, ItemHeight));
                    y += ItemHeight;
                }
                y += GroupSpacing;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // All groups are drawn as a plain item list, GroupSpacing pixels apart, with no header
            // and no collapsed state, unlike Infragistics, which draws a header for each group and
            // hides the items of a collapsed group.
            foreach (var ir in ItemRects())
            {
                Image img = ir.Item1.Settings.AppearancesSmall.Appearance?.Image;
                if (img != null) e.Graphics.DrawImage(img, ir.Item2.X, ir.Item2.Y + 4, 16, 16);
                TextRenderer.DrawText(e.Graphics, (ir.Item1.Text ?? ir.Item1.Key ?? "").Replace("&", ""), Font,
                    new Rectangle(ir.Item2.X + 20, ir.Item2.Y, ir.Item2.Width - 20, ir.Item2.Height),
                    ir.Item1.IsEnabled ? SystemColors.ControlText : SystemColors.GrayText, TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            var hit = ItemRects().FirstOrDefault(ir => ir.Item2.Contains(e.Location));
            if (hit != null) PerformClick(hit.Item1);
        }

        /// <summary>Clicks the item as the user would: nothing happens while it is disabled.</summary>
        public void PerformClick(UltraExplorerBarItem item)
        {
            if (!item.IsEnabled) return;
            ActiveItemChanged?.Invoke(this, new ItemEventArgs(item));
            ItemClick?.Invoke(this, new ItemEventArgs(item));
        }
    }
}
