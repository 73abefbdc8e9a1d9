// Stand-in for Infragistics.Win.Misc.UltraLabel: a label that paints its text with its Appearance
// (colours, vertical alignment).
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public class UltraLabel : Label
    {
        private Appearance _appearance = new Appearance();

        public Appearance Appearance
        {
            get { return _appearance; }
            set { _appearance = value ?? new Appearance(); Invalidate(); }
        }

        public string StyleLibraryName { get; set; }
        public string StyleSetName { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            Color back = _appearance.BackColor.IsEmpty ? BackColor : _appearance.BackColor;
            Color fore = _appearance.ForeColor.IsEmpty ? ForeColor : _appearance.ForeColor;
            if (!Enabled && !_appearance.ForeColorDisabled.IsEmpty)
                fore = _appearance.ForeColorDisabled;
            if (back.A > 0)
                using (var brush = new SolidBrush(back))
                    e.Graphics.FillRectangle(brush, ClientRectangle);
            TextFormatFlags flags = TextFormatFlags.WordBreak | TextFormatFlags.Left;
            if (_appearance.TextVAlign == VAlign.Middle) flags |= TextFormatFlags.VerticalCenter;
            else if (_appearance.TextVAlign == VAlign.Bottom) flags |= TextFormatFlags.Bottom;
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, fore, flags);
        }
    }
}
