using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls
{
    /// <summary>
    /// The dictation list grid: shows the rows of a dictation DataSet, reports the selected
    /// dictations and lets the grid controllers show, hide, move and sort its columns.
    /// </summary>
    public class WorklistGrid : ExecUltraGrid
    {
        private int _updateLevel;

        /// <summary>Raised when the right mouse button is released over the grid.</summary>
        public event MouseEventHandler RightMouseUp;

        /// <summary>Sets the grid's look; the dictation columns come with the first DataSet.</summary>
        internal void Initialize()
        {
            Trace.LogEnter("WorklistGrid", "Initialize");
            DisplayLayout.Override.SelectTypeRow = SelectType.Extended;
            AutoApplySorting = true;
        }

        /// <summary>Shows the rows of the DataSet's first table.</summary>
        internal void setDS(DataSet ds)
        {
            Trace.LogEnter("WorklistGrid", "setDS");
            SetDataBinding(ds, ds != null && ds.Tables.Count > 0 ? ds.Tables[0].TableName : null);
        }

        /// <summary>The columns of the first band, or null while no data is shown.</summary>
        internal ColumnsCollection Columns
        {
            get { return DisplayLayout.Bands.Count > 0 ? DisplayLayout.Bands[0].Columns : null; }
        }

        internal UltraGridRow SelectedRow
        {
            get { return SelectedRows.Count > 0 ? SelectedRows[0] : null; }
        }

        /// <summary>The cell clicked last, or null.</summary>
        internal UltraGridCell SelectedCell
        {
            get { return ActiveCell; }
        }

        internal DataRow SelectedCellsDataRow
        {
            get { return SelectedCell == null ? null : getDataRowOfGridRow(SelectedCell.Row); }
        }

        internal DataRow[] SelectedDataRows
        {
            get { return SelectedRows.Select(r => getDataRowOfGridRow(r)).Where(r => r != null).ToArray(); }
        }

        /// <summary>Index of the first selected row among all rows, or -1.</summary>
        internal int FirstSelectedRowIndex
        {
            get
            {
                for (int i = 0; i < Rows.Count; i++)
                {
                    if (Rows[i].Selected) return i;
                }
                return -1;
            }
        }

        /// <summary>File spec of the first row shown; setting it selects that row.</summary>
        internal string FirstVisibleRowFileSpec
        {
            get
            {
                var row = Rows.Count > 0 ? getDataRowOfGridRow(Rows[0]) as DSFILELIST.DICTATIONRow : null;
                return row == null ? null : row.FILESPEC;
            }
            set
            {
                foreach (UltraGridRow row in Rows)
                {
                    var dataRow = getDataRowOfGridRow(row) as DSFILELIST.DICTATIONRow;
                    if (dataRow != null && dataRow.FILESPEC == value) { ScrollIntoView(row); break; }
                }
            }
        }

        internal void BeginUpdate() { _updateLevel++; SuspendLayout(); }

        internal void EndUpdate()
        {
            if (_updateLevel > 0) _updateLevel--;
            ResumeLayout();
            if (_updateLevel == 0) Invalidate();
        }

        internal void toggleColumnVisibleState(string sColKey)
        {
            if (Columns != null && Columns.Exists(sColKey))
                setColumnVisibleState(sColKey, Columns[sColKey].Hidden);
        }

        internal void setColumnVisibleState(string sColKey, bool bVisible)
        {
            Columns[sColKey].Hidden = !bVisible;
            OnAfterColPosChanged(PosChanged.HiddenStateChanged, Columns[sColKey]);
            Invalidate();
        }

        internal void setColumnVisiblePosition(string sColKey, int iVisiblePosition)
        {
            Columns[sColKey].Header.VisiblePosition = iVisiblePosition;
            Invalidate();
        }

        /// <summary>Sorts by the column, ascending first, then flipping the direction.</summary>
        internal void toggleColumnSorting(string sColKey)
        {
            if (Columns == null || !Columns.Exists(sColKey)) return;
            UltraGridColumn col = Columns[sColKey];
            bool descending = col.SortIndicator == SortIndicator.Ascending;
            col.Band.SortedColumns.Clear();
            col.Band.SortedColumns.Add(sColKey, descending);
            reapplySorting();
        }

        internal void clearColumnSorting(string sColKey)
        {
            if (Columns == null || !Columns.Exists(sColKey)) return;
            Columns[sColKey].Band.SortedColumns.RemoveAll(c => c.Key == sColKey);
            reapplySorting();
        }

        /// <summary>Shows the rows again in the order of the sorted columns.</summary>
        internal void reapplySorting()
        {
            SetDataBinding(DataSource, DataMember);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Right) RightMouseUp?.Invoke(this, e);
        }
    }
}
