using System.ComponentModel;
using Infragistics.Win.UltraWinToolTip;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls
{
    /// <summary>
    /// The program's tool tip manager.
    /// </summary>
    public class ExecToolTipManager : UltraToolTipManager
    {
        public ExecToolTipManager(IContainer container) : base(container) { }
    }
}
