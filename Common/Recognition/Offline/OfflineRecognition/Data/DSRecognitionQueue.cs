/*
 * Holds the offline recognition queue as one typed DataTable in a named DataSet. The table
 * declares nine columns. Progress, its display text and the error message have defaults, so a new
 * row starts at progress 0 with empty texts, while the other columns stay DBNull until set.
 * QueueRow reads and writes each column as a typed property through its table's column objects.
 * The table enumerates its rows as QueueRow, so it can be queried with LINQ directly.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Zentevik.GALNENIA.SpeechExec.Internal;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition.Data
{
    /// <summary>
    /// The offline recognition queue: one row per dictation with its state and progress.
    /// </summary>
    public class DSRecognitionQueue : DataSet
    {
        public DSRecognitionQueue()
        {
            // The DataSet name is the root element when the set is written to or read from XML.
            DataSetName = "DSRecognitionQueue";
            Queue = new QueueDataTable();
            Tables.Add(Queue);
        }

        public QueueDataTable Queue { get; private set; }

        public class QueueDataTable : TypedDataTable<QueueRow>, IEnumerable<QueueRow>
        {
            public QueueDataTable() : base("Queue", builder => new QueueRow(builder))
            {
                DictationFileNameColumn = Columns.Add("DictationFileName", typeof(string));
                RecognitionStateColumn = Columns.Add("RecognitionState", typeof(int));
                ProgressDisplayColumn = Columns.Add("ProgressDisplay", typeof(string));
                ProgressColumn = Columns.Add("Progress", typeof(int));
                DictationPathColumn = Columns.Add("DictationPath", typeof(string));
                ErrorMessageColumn = Columns.Add("ErrorMessage", typeof(string));
                LastStateChangeDateColumn = Columns.Add("LastStateChangeDate", typeof(DateTime));
                DictationCreationTimeColumn = Columns.Add("DictationCreationTime", typeof(DateTime));
                WorkstationColumn = Columns.Add("Workstation", typeof(string));
                // Defaults are filled in when a row is created, so the int cast in Progress works
                // on a fresh row.
                ProgressColumn.DefaultValue = 0;
                ProgressDisplayColumn.DefaultValue = string.Empty;
                ErrorMessageColumn.DefaultValue = string.Empty;
            }

            public DataColumn DictationFileNameColumn { get; private set; }
            public DataColumn RecognitionStateColumn { get; private set; }
            public DataColumn ProgressDisplayColumn { get; private set; }
            public DataColumn ProgressColumn { get; private set; }
            public DataColumn DictationPathColumn { get; private set; }
            public DataColumn ErrorMessageColumn { get; private set; }
            public DataColumn LastStateChangeDateColumn { get; private set; }
            public DataColumn DictationCreationTimeColumn { get; private set; }
            public DataColumn WorkstationColumn { get; private set; }

            /// <summary>
            /// Casts the row at that position; an index outside the rows throws.
            /// </summary>
            public QueueRow this[int index] => (QueueRow)Rows[index];

            /// <summary>
            /// Enumerates every row, including rows marked Deleted. A caller that reads columns
            /// must skip those first, as RecognitionResultCleanupManager does with its RowState
            /// test.
            /// </summary>
            public IEnumerator<QueueRow> GetEnumerator() => Rows.Cast<QueueRow>().GetEnumerator();

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
        }

        public class QueueRow : DataRow
        {
            internal QueueRow(DataRowBuilder builder) : base(builder) { }

            private QueueDataTable T => (QueueDataTable)Table;

            public string DictationFileName { get => (string)this[T.DictationFileNameColumn]; set => this[T.DictationFileNameColumn] = value; }
            /// <summary>
            /// Stored as int and unboxed before the enum cast, so any int is accepted. An unset
            /// state (DBNull) throws.
            /// </summary>
            public OfflineRecognitionState RecognitionState { get => (OfflineRecognitionState)(int)this[T.RecognitionStateColumn]; set => this[T.RecognitionStateColumn] = (int)value; }
            public int Progress { get => (int)this[T.ProgressColumn]; set => this[T.ProgressColumn] = value; }
            public string DictationPath { get => (string)this[T.DictationPathColumn]; set => this[T.DictationPathColumn] = value; }
            /// <summary>
            /// Gives an empty string for DBNull, whereas Workstation gives null.
            /// </summary>
            public string ErrorMessage { get => this[T.ErrorMessageColumn] as string ?? string.Empty; set => this[T.ErrorMessageColumn] = value; }
            /// <summary>
            /// Both date getters cast directly, so reading an unset date throws
            /// InvalidCastException.
            /// </summary>
            public DateTime LastStateChangeDate { get => (DateTime)this[T.LastStateChangeDateColumn]; set => this[T.LastStateChangeDateColumn] = value; }
            public DateTime DictationCreationTime { get => (DateTime)this[T.DictationCreationTimeColumn]; set => this[T.DictationCreationTimeColumn] = value; }
            public string Workstation { get => this[T.WorkstationColumn] as string; set => this[T.WorkstationColumn] = value; }
        }
    }
}
