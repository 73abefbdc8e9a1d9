// Stand-in for Infragistics.Win.UltraWinEditors.UltraPictureBox: a WinForms picture box.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
    public class UltraPictureBox : PictureBox
    {
        public System.Drawing.Color BorderShadowColor { get; set; }
        /// <summary>
        /// Only stored; no border is drawn.
        /// </summary>
        public new UIElementBorderStyle BorderStyle { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}
