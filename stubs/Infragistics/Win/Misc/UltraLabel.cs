// Stand-in for Infragistics.Win.Misc.UltraLabel: a WinForms label painted with the colours of
// its appearance.
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public class UltraLabel : Label
    {
        private Appearance _appearance;

        public UltraLabel() { Appearance = new Appearance(); }

        public Appearance Appearance
        {
            get => _appearance;
            set
            {
                if (_appearance != null) _appearance.ColorChanged -= Appearance_ColorChanged;
                _appearance = value ?? new Appearance();
                _appearance.ColorChanged += Appearance_ColorChanged;
                Invalidate();
            }
        }

        private void Appearance_ColorChanged(object sender, System.EventArgs e) => Invalidate();
        public UIElementBorderStyle BorderStyleOuter { get; set; }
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
            // The text is always drawn left-aligned here, and the appearance's image, horizontal
            // text alignment and outer border style are not drawn, unlike the library's label.
            TextFormatFlags flags = TextFormatFlags.WordBreak | TextFormatFlags.Left;
            if (_appearance.TextVAlign == VAlign.Middle) flags |= TextFormatFlags.VerticalCenter;
            else if (_appearance.TextVAlign == VAlign.Bottom) flags |= TextFormatFlags.Bottom;
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, fore, flags);
        }
    }
}
