using System.Data;
using Infragistics.Win.UltraWinGrid;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls
{
    /// <summary>
    /// The grid of the file list: its rows are dictations, priority dictations are shown bold.
    /// </summary>
    internal class FileListGrid : WorklistGrid
    {
        internal DSFILELIST.DICTATIONRow SelectedDictationRow
        {
            get { return SelectedDataRow as DSFILELIST.DICTATIONRow; }
        }

        /// <summary>Shows the dictation's priority in the row's look (bold while urgent).</summary>
        internal void UpdateRowAppearance(UltraGridRow row, DataRow dataRow, bool redraw)
        {
            if (row == null) return;
            DSFILELIST.DICTATIONRow dictation = (dataRow ?? getDataRowOfGridRow(row)) as DSFILELIST.DICTATIONRow;
            if (dictation != null)
            {
                if (row.Appearance == null) row.Appearance = new Infragistics.Win.Appearance();
                row.Appearance.FontData.Bold = dictation.INNER_ISURGENT ? Infragistics.Win.DefaultableBoolean.True : Infragistics.Win.DefaultableBoolean.False;
            }
            if (redraw) Invalidate();
        }
    }
}
