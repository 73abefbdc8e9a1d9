/*
 * Holds the dictations for the new-dictation notification in one typed table, Dictations, with
 * five columns and FilePath as the primary key. Each row is a DictationsRow whose typed properties
 * cast the stored cell values. Callers add rows with AddDictationsRow and look them up by path
 * with FindByFilePath.
 */
using System;
using System.Data;
using Zentevik.GALNENIA.SpeechExec.Internal;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms.DataSets
{
    /// <summary>
    /// The dictations the new-dictation notification lists: one Dictations row per dictation,
    /// keyed by its file path.
    /// </summary>
    public class DSNotifDictations : DataSet
    {
        public DSNotifDictations()
        {
            DataSetName = "DSNotifDictations";
            Tables.Add(new DictationsDataTable());
        }

        public DictationsDataTable Dictations
        {
            // The name lookup matches the name given to the table's base constructor, and the cast
            // holds because the constructor adds a DictationsDataTable.
            get { return (DictationsDataTable)Tables["Dictations"]; }
        }

        public class DictationsDataTable : TypedDataTable<DictationsRow>
        {
            public DictationsDataTable() : base("Dictations", builder => new DictationsRow(builder))
            {
                Columns.Add("Author", typeof(string));
                Columns.Add("Created", typeof(DateTime));
                Columns.Add("AudioLength", typeof(TimeSpan));
                DataColumn filePath = Columns.Add("FilePath", typeof(string));
                Columns.Add("IsPriority", typeof(bool));
                // As the primary key, FilePath must be unique and non-null; adding a second row
                // with the same path makes Rows.Add throw a ConstraintException.
                PrimaryKey = new DataColumn[] { filePath };
            }

            public DataColumn AuthorColumn { get { return Columns["Author"]; } }
            public DataColumn CreatedColumn { get { return Columns["Created"]; } }
            public DataColumn AudioLengthColumn { get { return Columns["AudioLength"]; } }
            public DataColumn FilePathColumn { get { return Columns["FilePath"]; } }
            public DataColumn IsPriorityColumn { get { return Columns["IsPriority"]; } }

            public int Count { get { return Rows.Count; } }

            public DictationsRow this[int index] { get { return (DictationsRow)Rows[index]; } }

            public DictationsRow AddDictationsRow(string author, DateTime created, TimeSpan audioLength, string filePath, bool isPriority)
            {
                DictationsRow row = NewDictationsRow();
                row.Author = author;
                row.Created = created;
                row.AudioLength = audioLength;
                row.FilePath = filePath;
                row.IsPriority = isPriority;
                // All five values are set before Rows.Add, so the row enters the table complete
                // and the key check sees the final path.
                Rows.Add(row);
                return row;
            }

            public DictationsRow FindByFilePath(string filePath)
            {
                // Rows.Find searches the primary key, so this matches on path and returns null
                // when no row has that path.
                return (DictationsRow)Rows.Find(filePath);
            }

            public DictationsRow NewDictationsRow()
            {
                return (DictationsRow)NewRow();
            }
        }

        public class DictationsRow : DataRow
        {
            internal DictationsRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>
            /// Each getter casts the stored cell, so reading a column that still holds DBNull, as
            /// on a fresh NewDictationsRow, throws InvalidCastException.
            /// </summary>
            public string Author { get { return (string)this["Author"]; } set { this["Author"] = value; } }
            public DateTime Created { get { return (DateTime)this["Created"]; } set { this["Created"] = value; } }
            public TimeSpan AudioLength { get { return (TimeSpan)this["AudioLength"]; } set { this["AudioLength"] = value; } }
            public string FilePath { get { return (string)this["FilePath"]; } set { this["FilePath"] = value; } }
            public bool IsPriority { get { return (bool)this["IsPriority"]; } set { this["IsPriority"] = value; } }
        }
    }
}
