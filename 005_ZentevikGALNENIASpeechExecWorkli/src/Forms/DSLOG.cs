using System;
using System.Data;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
    /// <summary>The error list's rows: key, name and description of each entry.</summary>
    internal class DSLOG : DataSet
    {
        internal DSLOG()
        {
            DataSetName = "DSLOG";
            LOGENTRY = new LOGENTRYDataTable();
            Tables.Add(LOGENTRY);
        }

        internal LOGENTRYDataTable LOGENTRY { get; private set; }

        internal class LOGENTRYDataTable : DataTable
        {
            internal LOGENTRYDataTable() : base("LOGENTRY")
            {
                DataColumn id = Columns.Add("LOG_ID", typeof(string));
                Columns.Add("LOG_NAME", typeof(string));
                Columns.Add("LOG_DESC", typeof(string));
                PrimaryKey = new[] { id };
            }

            internal LOGENTRYRow NewLOGENTRYRow() { return (LOGENTRYRow)NewRow(); }
            internal void AddLOGENTRYRow(LOGENTRYRow row) { Rows.Add(row); }
            internal LOGENTRYRow FindByLOG_ID(string id) { return (LOGENTRYRow)Rows.Find(id); }
            protected override Type GetRowType() { return typeof(LOGENTRYRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new LOGENTRYRow(builder); }
        }

        internal class LOGENTRYRow : DataRow
        {
            internal LOGENTRYRow(DataRowBuilder builder) : base(builder) { }
            internal string LOG_ID { get { return (string)this["LOG_ID"]; } set { this["LOG_ID"] = value; } }
            internal string LOG_NAME { get { return this["LOG_NAME"] as string; } set { this["LOG_NAME"] = value; } }
            internal string LOG_DESC { get { return this["LOG_DESC"] as string; } set { this["LOG_DESC"] = value; } }
        }
    }
}
