using System.Resources;
using Infragistics.Win.UltraWinGrid;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.UIHelper
{
    public static class GridHelper
    {
        /// <summary>
        /// Sets each column caption to the resource text DBCOL_NAME_ + column key, where there is one.
        /// </summary>
        public static void setGridDBColumnCaptions(UltraGrid grid, ResourceManager resourceManager)
        {
            foreach (UltraGridBand band in grid.DisplayLayout.Bands)
            {
                foreach (UltraGridColumn column in band.Columns)
                {
                    string caption = resourceManager.GetString("DBCOL_NAME_" + column.Key);
                    if (caption != null)
                    {
                        column.Header.Caption = caption;
                    }
                }
            }
        }

        /// <summary>Clears the grid's row selection.</summary>
        public static void clearSelectionRowsFast(UltraGrid grid)
        {
            if (grid != null) grid.Selected.Rows.Clear();
        }

        /// <summary>Selects the row of the index, or the last row when there are fewer rows.</summary>
        public static void setRowSelectedByIndexOrLastRow(UltraGrid grid, int index)
        {
            if (grid == null || grid.Rows.Count == 0) return;
            UltraGridRow row = grid.Rows[index >= 0 && index < grid.Rows.Count ? index : grid.Rows.Count - 1];
            grid.Selected.Rows.All = new object[] { row };
            grid.ScrollIntoView(row);
        }

        /// <summary>The text of the result column in the first row whose search column shows the
        /// value; "" when no row does.</summary>
        public static string getColumnValue(UltraGrid grid, string searchColumnKey, string searchValue, string resultColumnKey)
        {
            foreach (UltraGridRow row in grid.Rows)
            {
                if (row.Band.Columns.Exists(searchColumnKey) && row.Band.Columns.Exists(resultColumnKey)
                    && row.Cells[searchColumnKey].Text == searchValue)
                {
                    return row.Cells[resultColumnKey].Text;
                }
            }
            return "";
        }
    }
}
