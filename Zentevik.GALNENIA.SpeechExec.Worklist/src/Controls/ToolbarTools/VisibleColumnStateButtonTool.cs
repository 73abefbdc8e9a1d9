using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls.ToolbarTools
{
    /// <summary>
    /// Menu entry of a grid column in the column chooser: checked while the column is shown.
    /// Its key is the column key.
    /// </summary>
    internal class VisibleColumnStateButtonTool : StateButtonTool
    {
        internal VisibleColumnStateButtonTool(UltraGridColumn col) : base(col.Key)
        {
            SharedProps.Caption = col.Header.Caption;
            Checked = !col.Hidden;
        }
    }
}
