using System.Data;
using System.Linq;
using Zentevik.GALNENIA.SpeechExec.Recognition.Adaptation.Enums;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition.Data.Logic
{
    /// <summary>
    /// Adds or updates the rows of an adaptation progress by their keys.
    /// </summary>
    public static class DSAdaptationProgressLogic
    {
        /// <summary>
        /// The main row with the ID, added when missing, with the description set.
        /// </summary>
        public static DSAdaptationProgress.MainOperationRow AddOrUpdateRow(this DSAdaptationProgress.MainOperationDataTable table, int id, string description, bool commitChanges)
        {
            var row = (DSAdaptationProgress.MainOperationRow)table.Rows.Find(id);
            if (row == null)
            {
                row = (DSAdaptationProgress.MainOperationRow)table.NewRow();
                row.ID = id;
                row.Description = description;
                table.Rows.Add(row);
            }
            else
            {
                row.Description = description;
            }
            if (commitChanges)
            {
                table.AcceptChanges();
            }
            return row;
        }

        /// <summary>
        /// The sub row of the main row for the operation, added when missing, with state and
        /// description set.
        /// </summary>
        public static DSAdaptationProgress.SubOperationRow AddOrUpdateRow(this DSAdaptationProgress.SubOperationDataTable table, DSAdaptationProgress.MainOperationRow parent, AdaptationOperation operation, AdaptationOperationState state, string description, bool commitChanges)
        {
            var row = table.Rows.Cast<DSAdaptationProgress.SubOperationRow>().FirstOrDefault(r => r.ParentID == parent.ID && r.OperationType == (int)operation);
            if (row == null)
            {
                row = (DSAdaptationProgress.SubOperationRow)table.NewRow();
                row.ParentID = parent.ID;
                row.OperationType = (int)operation;
                row.OperationState = (int)state;
                row.Description = description;
                table.Rows.Add(row);
            }
            else
            {
                row.OperationState = (int)state;
                row.Description = description;
            }
            if (commitChanges)
            {
                table.AcceptChanges();
            }
            return row;
        }
    }
}
