// Stand-in for Infragistics.Win.UltraWinProgressBar.UltraProgressBar: a WinForms progress bar.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinProgressBar
{
    public enum ProgressBarStyle { Default, Segmented, Continuous }

    public class UltraProgressBar : ProgressBar
    {
        /// <summary>
        /// UseOsThemes and the style names are only stored; Infragistics applies them when drawing.
        /// </summary>
        public DefaultableBoolean UseOsThemes { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public new ProgressBarStyle Style
        {
            get => base.Style == System.Windows.Forms.ProgressBarStyle.Continuous ? ProgressBarStyle.Continuous : ProgressBarStyle.Segmented;
            set => base.Style = value == ProgressBarStyle.Continuous ? System.Windows.Forms.ProgressBarStyle.Continuous : System.Windows.Forms.ProgressBarStyle.Blocks;
        }
        public string StyleSetName { get; set; }
        public string StyleLibraryName { get; set; }
    }
}
