// Stand-in for Infragistics.Win.Misc.UltraLabel: a WinForms label painted with the colours of
// its appearance.
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public class UltraLabel : Label
    {
        public Appearance Appearance { get; set; } = new Appearance();
        public string StyleLibraryName { get; set; }
        public string StyleSetName { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (!Appearance.BackColor.IsEmpty && Appearance.BackColor.A > 0) BackColor = Appearance.BackColor;
            if (!Appearance.ForeColor.IsEmpty) ForeColor = Appearance.ForeColor;
            base.OnPaint(e);
        }
    }
}
