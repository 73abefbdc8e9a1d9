// Stand-in for Infragistics.Win.Misc.UltraGroupBox: a WinForms group box.
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public enum GroupBoxBorderStyle { Default, None, Rectangular3D, RectangularSolid, RectangularInset, HeaderSolid, RoundedSolid }
    public enum GroupBoxViewStyle { Default, Standard, XP, Office2003, Office2007, VisualStudio2005 }

    public class ContentPadding
    {
        public int Top { get; set; }
        public int Bottom { get; set; }
        public int Left { get; set; }
        public int Right { get; set; }
    }

    public class UltraGroupBox : GroupBox, System.ComponentModel.ISupportInitialize
    {
        /// <summary>
        /// These styles, the appearance and the padding are only stored here and change nothing
        /// that is drawn.
        /// </summary>
        public new GroupBoxBorderStyle BorderStyle { get; set; }
        public GroupBoxViewStyle ViewStyle { get; set; }
        public string StyleLibraryName { get; set; }
        public string StyleSetName { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public ContentPadding ContentPadding { get; } = new ContentPadding();
        public void BeginInit() { }
        public void EndInit() { }
    }
}
