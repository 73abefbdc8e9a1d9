// Stand-in for Infragistics.Win.Misc.UltraPanel: a panel whose children live in its ClientArea.
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public class UltraPanel : Panel
    {
        private readonly Panel _clientArea = new Panel { Dock = DockStyle.Fill };

        public UltraPanel()
        {
            Controls.Add(_clientArea);
        }

        public Panel ClientArea { get { return _clientArea; } }

        public new UIElementBorderStyle BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.FixedSingle ? UIElementBorderStyle.Solid : UIElementBorderStyle.None; }
            // Any style other than Solid gives no border here, so Inset or Raised reads back as
            // None.
            set { base.BorderStyle = value == UIElementBorderStyle.Solid ? System.Windows.Forms.BorderStyle.FixedSingle : System.Windows.Forms.BorderStyle.None; }
        }

        public string StyleLibraryName { get; set; }
        public string StyleSetName { get; set; }
    }
}
