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
        private bool _validDoubleClick;

        public SelectedRowsCollection SelectedRows => Selected.Rows;

        /// <summary>The cell clicked last, or null.</summary>
        public UltraGridCell ActiveCell { get; private set; }

        /// <summary>The row of the cell clicked last, else the first selected row.</summary>
        public UltraGridRow ActiveRow => ActiveCell != null ? ActiveCell.Row : (SelectedRows.Count > 0 ? SelectedRows[0] : null);

        /// <summary>The data row of the first selected row, or null.</summary>
        public DataRow SelectedDataRow => SelectedRows.Count > 0 ? getDataRowOfGridRow(SelectedRows[0]) : null;

        /// <summary>Whether the last double click was on a row (not on the header or empty space).</summary>
        public bool IsValidDoubleClick => _validDoubleClick;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            CellUIElement element = CellElementFromPoint(e.Location);
            ActiveCell = element == null ? null : element.Cell;
            _validDoubleClick = e.Clicks >= 2 && element != null;
            base.OnMouseDown(e);
        }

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
