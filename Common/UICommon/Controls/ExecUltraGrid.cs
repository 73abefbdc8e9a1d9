using System.Data;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Zentevik.GALNENIA.SpeechExec.Common.DataSourceHandling;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls
{
    /// <summary>
    /// The program's grid: the data rows behind grid rows, the cell under the mouse and the
    /// selected rows.
    /// </summary>
    public class ExecUltraGrid : UltraGrid
    {
        public SelectedRowsCollection SelectedRows => Selected.Rows;

        public DataRow getDataRowOfGridRow(UltraGridRow row)
        {
            return row == null ? null : DataSourceHelper.GetDataRow(row.ListObject);
        }

        public DataRow GetDataRowOfGridRow(int index)
        {
            return index >= 0 && index < Rows.Count ? getDataRowOfGridRow(Rows[index]) : null;
        }

        public CellUIElement getCellUIElementFromPoint(MouseEventArgs e)
        {
            return CellElementFromPoint(e.Location);
        }
    }
}
