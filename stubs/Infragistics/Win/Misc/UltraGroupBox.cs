// Stand-in for Infragistics.Win.Misc.UltraGroupBox: a captioned frame around other controls.
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public class UltraGroupBox : GroupBox, ISupportInitialize
    {
        public string StyleLibraryName { get; set; }
        public string StyleSetName { get; set; }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
