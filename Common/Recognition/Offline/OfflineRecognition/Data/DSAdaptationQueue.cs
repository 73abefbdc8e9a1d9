/*
 * Defines the table of dictations waiting for adaptation: one row per dictation file name, with
 * its adaptation mode stored as an int.
 */
using System.Data;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition.Data
{
    /// <summary>
    /// The dictations waiting in the adaptation folder with the adaptations they ask for.
    /// </summary>
    public class DSAdaptationQueue : DataSet
    {
        public class AdaptationQueueDataTable : DataTable
        {
            public AdaptationQueueDataTable() : base("AdaptationQueue")
            {
                DictationFileNameColumn = Columns.Add("DictationFileName", typeof(string));
                AdaptationModeColumn = Columns.Add("AdaptationMode", typeof(int));
            }

            public DataColumn DictationFileNameColumn { get; private set; }

            public DataColumn AdaptationModeColumn { get; private set; }

            public DataRow AddAdaptationQueueRow(string dictationFileName, int adaptationMode)
            {
                // Rows.Add fills the values in column order, file name then mode. The table has no
                // key, so the same file can be added twice.
                return Rows.Add(dictationFileName, adaptationMode);
            }

            /// <summary>
            /// Clone and Copy build through CreateInstance, so copies of this table are
            /// AdaptationQueueDataTable rather than a plain DataTable.
            /// </summary>
            protected override DataTable CreateInstance() => new AdaptationQueueDataTable();
        }
    }
}
