// Stand-in for Infragistics.Win.UltraWinStatusBar.UltraStatusBar: a bar docked at the bottom
// that lays out its panels from left to right (spring panels share the rest of the width), draws
// their text and image and hosts the controls of control-container panels.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinStatusBar
{
    /// <summary>
    /// Progress panels are drawn as plain text in this stub, whereas Infragistics draws a progress
    /// bar in them.
    /// </summary>
    public enum PanelStyle { Text, AutoStatusText, OwnerDrawSpring, ControlContainer, Progress }
    public enum PanelSizingMode { Default, Fixed, Automatic, Spring, SpringAtEnd, Adjustable }

    public class UltraStatusPanel
    {
        private readonly UltraStatusBar _owner;
        private string _text = "";
        private bool _visible = true;
        private int _width = 100;
        private Control _control;

        internal UltraStatusPanel(UltraStatusBar owner, PanelStyle style) { _owner = owner; Style = style; }

        public PanelStyle Style { get; }
        public PanelSizingMode SizingMode { get; set; }
        public Appearance Appearance { get; } = new Appearance();
        /// <summary>
        /// WrapText is stored but never read, and painting always uses a single line, whereas
        /// Infragistics can wrap panel text.
        /// </summary>
        public DefaultableBoolean WrapText { get; set; }
        /// <summary>
        /// ToolTipText is never shown here, unlike Infragistics, which displays it when the pointer
        /// rests over the panel.
        /// </summary>
        public string ToolTipText { get; set; }
        public Size Padding { get; set; }
        public string Key { get; set; }
        public string Text { get => _text; set { _text = value ?? ""; _owner.Relayout(); } }
        public bool Visible { get => _visible; set { _visible = value; _owner.Relayout(); } }
        public int Width { get => _width; set { _width = value; _owner.Relayout(); } }
        internal Rectangle Bounds { get; set; }

        public Control Control
        {
            get => _control;
            set
            {
                if (_control != null) _owner.Controls.Remove(_control);
                _control = value;
                if (_control != null) _owner.Controls.Add(_control);
                _owner.Relayout();
            }
        }

        internal int PreferredWidth(Graphics g, Font font)
        {
            if (SizingMode == PanelSizingMode.Fixed) return _width;
            if (_control != null) return Math.Max(_width, _control.Width) + Padding.Width * 2;
            int w = (int)Math.Ceiling(g.MeasureString(_text, font).Width) + 8;
            if (Appearance.Image != null) w += Appearance.Image.Width + 2;
            return SizingMode == PanelSizingMode.Automatic ? w : Math.Max(w, 0);
        }
    }

    public class StatusPanelsCollection : List<UltraStatusPanel>
    {
        private readonly UltraStatusBar _owner;
        internal StatusPanelsCollection(UltraStatusBar owner) { _owner = owner; }

        public UltraStatusPanel Add(PanelStyle style)
        {
            var panel = new UltraStatusPanel(_owner, style);
            Add(panel);
            _owner.Relayout();
            return panel;
        }

        public UltraStatusPanel Add(string key, PanelStyle style)
        {
            UltraStatusPanel panel = Add(style);
            panel.Key = key;
            return panel;
        }

        public UltraStatusPanel this[string key] => Find(p => p.Key == key);
    }

    public class UltraStatusBar : Control
    {
        public UltraStatusBar()
        {
            Panels = new StatusPanelsCollection(this);
            Dock = DockStyle.Bottom;
            Height = 23;
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint, true);
        }

        public StatusPanelsCollection Panels { get; }
        /// <summary>
        /// These styling properties are only stored here; in Infragistics they choose the
        /// application style library and style set applied to the bar.
        /// </summary>
        public string StyleLibraryName { get; set; }
        public string StyleSetName { get; set; }
        public DefaultableBoolean UseAppStyling { get; set; }

        /// <summary>Places the visible panels: fixed and automatic ones at their width, spring
        /// panels sharing what is left.</summary>
        internal void Relayout()
        {
            if (Panels == null) return;
            var visible = Panels.FindAll(p => p.Visible);
            int springCount = 0, used = 0;
            using (Graphics g = CreateGraphics())
            {
                foreach (UltraStatusPanel p in visible)
                {
                    if (IsSpring(p)) springCount++;
                    else used += p.PreferredWidth(g, Font);
                }
                int spring = springCount == 0 ? 0 : Math.Max(0, (ClientSize.Width - used) / springCount);
                int x = 0;
                foreach (UltraStatusPanel p in visible)
                {
                    int w = IsSpring(p) ? spring : p.PreferredWidth(g, Font);
                    p.Bounds = new Rectangle(x, 0, w, ClientSize.Height);
                    x += w;
                }
            }
            foreach (UltraStatusPanel p in Panels)
            {
                if (p.Control == null) continue;
                p.Control.Visible = p.Visible;
                Rectangle r = Rectangle.Inflate(p.Bounds, -p.Padding.Width, -p.Padding.Height);
                p.Control.Bounds = new Rectangle(r.X, r.Y, Math.Max(0, r.Width), Math.Max(0, r.Height));
            }
            Invalidate();
        }

        private static bool IsSpring(UltraStatusPanel p) =>
            p.SizingMode == PanelSizingMode.Spring || p.SizingMode == PanelSizingMode.SpringAtEnd
            || (p.Style == PanelStyle.OwnerDrawSpring && p.SizingMode == PanelSizingMode.Default);

        protected override void OnResize(EventArgs e) { base.OnResize(e); Relayout(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (UltraStatusPanel p in Panels)
            {
                if (!p.Visible || p.Control != null) continue;
                Rectangle r = p.Bounds;
                if (p.Appearance.Image != null)
                {
                    e.Graphics.DrawImage(p.Appearance.Image, r.X + 2, r.Y + (r.Height - p.Appearance.Image.Height) / 2);
                    r = new Rectangle(r.X + p.Appearance.Image.Width + 4, r.Y, Math.Max(0, r.Width - p.Appearance.Image.Width - 4), r.Height);
                }
                Color fore = p.Appearance.ForeColor.IsEmpty ? ForeColor : p.Appearance.ForeColor;
                TextRenderer.DrawText(e.Graphics, p.Text, Font, r, fore,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
            }
        }
    }
}
