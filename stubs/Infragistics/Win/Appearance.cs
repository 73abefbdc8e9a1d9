// Stand-in for the Infragistics appearance object (Infragistics.Win.Appearance): the colours,
// alignment and background image a control paints with.
using System.Drawing;

namespace Infragistics.Win
{
    public enum VAlign { Top, Middle, Bottom }

    public class FontData
    {
    }

    public class Appearance
    {
        private readonly FontData _fontData = new FontData();

        public Color ForeColor { get; set; }
        public Color ForeColorDisabled { get; set; }
        public Color BackColor { get; set; }
        public VAlign TextVAlign { get; set; }
        public Image ImageBackground { get; set; }
        public FontData FontData { get { return _fontData; } }
        public string ForceApplyResources { get; set; }
    }
}
