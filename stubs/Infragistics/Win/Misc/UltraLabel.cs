// Stand-in for Infragistics.Win.Misc.UltraLabel: a WinForms label painted with the colours of
// its appearance.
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
                _appearance = value;
                _appearance.ColorChanged += Appearance_ColorChanged;
                Invalidate();
            }
        }

        private void Appearance_ColorChanged(object sender, System.EventArgs e) => Invalidate();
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
