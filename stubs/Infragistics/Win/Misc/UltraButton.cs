// Stand-in for Infragistics.Win.Misc.UltraButton: a WinForms button whose appearance image is
// shown on the button.
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public class UltraButton : Button
    {
        private readonly ButtonAppearance _appearance;

        public UltraButton() { _appearance = new ButtonAppearance(this); }

        public new Appearance Appearance => _appearance;

        private sealed class ButtonAppearance : Appearance
        {
            private readonly UltraButton _owner;
            public ButtonAppearance(UltraButton owner) { _owner = owner; }
            public new System.Drawing.Image Image
            {
                get => base.Image;
                set { base.Image = value; _owner.Image = value; }
            }
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            if (Image != _appearance.Image) { Image = _appearance.Image; ImageAlign = System.Drawing.ContentAlignment.MiddleLeft; TextImageRelation = TextImageRelation.ImageBeforeText; }
            base.OnPaint(pevent);
        }
    }
}
