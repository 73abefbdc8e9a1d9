using System;
using System.Data;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms.DataSets
{
    /// <summary>The dictations a new-dictation notification shows, keyed by file path.</summary>
    internal class DSNotifDictations : DataSet
    {
        internal DSNotifDictations()
        {
            DataSetName = "DSNotifDictations";
            Dictations = new DictationsDataTable();
            Tables.Add(Dictations);
        }

        internal DictationsDataTable Dictations { get; private set; }

        internal class DictationsDataTable : DataTable
        {
            internal DictationsDataTable() : base("Dictations")
            {
                Columns.Add("Author", typeof(string));
                Columns.Add("Created", typeof(DateTime));
                Columns.Add("AudioLength", typeof(TimeSpan));
                DataColumn path = Columns.Add("FilePath", typeof(string));
                Columns.Add("IsPriority", typeof(bool));
                PrimaryKey = new[] { path };
            }

            internal DataColumn AuthorColumn { get { return Columns["Author"]; } }
            internal DataColumn CreatedColumn { get { return Columns["Created"]; } }
            internal DataColumn AudioLengthColumn { get { return Columns["AudioLength"]; } }
            internal DataColumn FilePathColumn { get { return Columns["FilePath"]; } }
            internal DataColumn IsPriorityColumn { get { return Columns["IsPriority"]; } }

            internal DictationsRow this[int index] { get { return (DictationsRow)Rows[index]; } }
            internal int Count { get { return Rows.Count; } }
            internal DictationsRow NewDictationsRow() { return (DictationsRow)NewRow(); }
            internal void AddDictationsRow(DictationsRow row) { Rows.Add(row); }

            internal DictationsRow AddDictationsRow(string author, DateTime created, TimeSpan audioLength, string filePath, bool isPriority)
            {
                DictationsRow row = NewDictationsRow();
                row.Author = author;
                row.Created = created;
                row.AudioLength = audioLength;
                row.FilePath = filePath;
                row.IsPriority = isPriority;
                Rows.Add(row);
                return row;
            }

            internal DictationsRow FindByFilePath(string filePath) { return (DictationsRow)Rows.Find(filePath); }
            protected override Type GetRowType() { return typeof(DictationsRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new DictationsRow(builder); }
        }

        internal class DictationsRow : DataRow
        {
            internal DictationsRow(DataRowBuilder builder) : base(builder) { }
            internal string Author { get { return this["Author"] as string; } set { this["Author"] = value; } }
            internal DateTime Created { get { return (DateTime)this["Created"]; } set { this["Created"] = value; } }
            internal TimeSpan AudioLength { get { return (TimeSpan)this["AudioLength"]; } set { this["AudioLength"] = value; } }
            internal string FilePath { get { return (string)this["FilePath"]; } set { this["FilePath"] = value; } }
            internal bool IsPriority { get { return (bool)this["IsPriority"]; } set { this["IsPriority"] = value; } }
        }
    }
}
