using System;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    /// <summary>
    /// The search panel of the dictation list: one at a time, null while none is open.
    /// </summary>
    internal static class DictSearchHelper
    {
        internal static Form SearchPanel { get; private set; }

        internal static void InitializeSearchPanel()
        {
            Trace.LogEnter("DictSearchHelper", "InitializeSearchPanel");
            SearchPanel = new FrmDictSearch();
            SearchPanel.FormClosed += (s, e) => SearchPanel = null;
        }

        /// <summary>
        /// Selects the next dictation of the list (after the selected one, from the top again at
        /// the end) whose values hold the text, ignoring case, and gives its file; null when none
        /// does.
        /// </summary>
        internal static string findNext(string text)
        {
            Trace.LogEnter("DictSearchHelper", "findNext", "{0}", text);
            FileListController controller = MainGridController.ActiveController as FileListController;
            if (controller == null || controller.FileListGrid == null)
            {
                return null;
            }
            RowsCollection rows = controller.FileListGrid.Rows;
            int start = controller.FileListGrid.FirstSelectedRowIndex;
            for (int i = 1; i <= rows.Count; i++)
            {
                var dataRow = controller.FileListGrid.getDataRowOfGridRow(rows[(start + i + rows.Count) % rows.Count]) as DSFILELIST.DICTATIONRow;
                if (dataRow != null && Array.Exists(dataRow.ItemArray, v => v != null && v != DBNull.Value && v.ToString().IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0))
                {
                    controller.SelectDictationRow(dataRow.FILESPEC);
                    return dataRow.FILESPEC;
                }
            }
            return null;
        }
    }
}
