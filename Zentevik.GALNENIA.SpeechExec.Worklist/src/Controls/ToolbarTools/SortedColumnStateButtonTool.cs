using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls.ToolbarTools
{
    /// <summary>
    /// Menu entry of a grid column in the sort menu: checked while the list is sorted by it.
    /// Its key is the column key.
    /// </summary>
    internal class SortedColumnStateButtonTool : StateButtonTool
    {
        internal SortedColumnStateButtonTool(UltraGridColumn col) : base(col.Key)
        {
            SharedProps.Caption = col.Header.Caption;
            Sorted = col.SortIndicator == SortIndicator.Ascending || col.SortIndicator == SortIndicator.Descending;
            Checked = Sorted;
        }

        internal bool Sorted { get; private set; }
    }
}
