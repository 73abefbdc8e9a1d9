// Stand-in for the Infragistics tool tip manager (Infragistics.Win.UltraWinToolTip): shows the
// tool tip text set for a control through a WinForms ToolTip.
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolTip
{
    public class UltraToolTipInfo
    {
        public string ToolTipTextFormatted { get; set; }
        public string ToolTipText { get; set; }
    }

    public class UltraToolTipManager : Component
    {
        private readonly ToolTip _toolTip = new ToolTip();
        public UltraToolTipManager() { }
        public UltraToolTipManager(IContainer container) { container?.Add(this); }
        public Control ContainingControl { get; set; }
        public ToolTipDisplayStyle DisplayStyle { get; set; }
        public int MaxLength { get; set; }
        public int AutoPopDelay { get => _toolTip.AutoPopDelay; set => _toolTip.AutoPopDelay = value; }

        public void SetUltraToolTip(Control control, UltraToolTipInfo info)
        {
            // Formatted text is shown as plain text with its tags stripped, where Infragistics
            // renders the formatting; DisplayStyle and MaxLength are ignored.
            _toolTip.SetToolTip(control, info == null ? null : System.Text.RegularExpressions.Regex.Replace(info.ToolTipTextFormatted ?? info.ToolTipText ?? "", "<[^>]+>", ""));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
