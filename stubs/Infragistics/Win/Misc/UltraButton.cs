// Stand-in for Infragistics.Win.Misc.UltraButton: a WinForms button whose appearance image is
// shown on the button.
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public class UltraButton : Button
    {
        private readonly ButtonAppearance _appearance;

        public UltraButton() { _appearance = new ButtonAppearance(this); }

        /// <summary>The button's look; an assigned appearance gives its image and colors.</summary>
        public new Appearance Appearance
        {
            get => _appearance;
            set
            {
                // Null is ignored, and only the image and the two colours are copied onto the
                // button's own appearance, whereas the library's property takes the assigned
                // appearance object itself.
                if (value == null) return;
                _appearance.Image = value.Image;
                _appearance.BackColor = value.BackColor;
                _appearance.ForeColor = value.ForeColor;
            }
        }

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
