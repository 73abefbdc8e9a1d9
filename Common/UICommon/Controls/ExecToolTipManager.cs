/*
 * Derives from the Infragistics tool tip manager and passes the component container it is built
 * with to the base.
 */
using System.ComponentModel;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls
{
    /// <summary>The program's tool tip manager.</summary>
    public class ExecToolTipManager : Infragistics.Win.UltraWinToolTip.UltraToolTipManager
    {
        public ExecToolTipManager(IContainer container) : base(container)
        {
        }
    }
}
