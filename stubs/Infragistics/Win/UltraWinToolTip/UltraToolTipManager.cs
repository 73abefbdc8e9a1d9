// Stand-in for the Infragistics tool tip manager (Infragistics.Win.UltraWinToolTip): shows a tool
// tip per control; formatted (tagged) text is shown as its plain text.
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public enum ToolTipDisplayStyle { Standard, RichText }
}

namespace Infragistics.Win.UltraWinToolTip
{
    public class UltraToolTipInfo
    {
        public string ToolTipTextFormatted { get; set; }
    }

    public class UltraToolTipManager : Component
    {
        private readonly ToolTip _toolTip = new ToolTip();

        public UltraToolTipManager() { }

        public UltraToolTipManager(IContainer container)
        {
            container?.Add(this);
        }

        public int AutoPopDelay { get { return _toolTip.AutoPopDelay; } set { _toolTip.AutoPopDelay = value; } }
        public Control ContainingControl { get; set; }
        public ToolTipDisplayStyle DisplayStyle { get; set; }
        public int MaxLength { get; set; }

        public void SetUltraToolTip(Control control, UltraToolTipInfo info)
        {
            string text = info == null ? null : info.ToolTipTextFormatted;
            if (text != null)
                text = System.Net.WebUtility.HtmlDecode(Regex.Replace(text.Replace("<br/>", "\n"), "<[^>]+>", ""));
            _toolTip.SetToolTip(control, text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
