/*
 * Holds an error list as a DataSet with one LOGENTRY table keyed by the string LOG_ID, plus name
 * and description columns. A row is made with NewLOGENTRYRow, filled in, then added with
 * AddLOGENTRYRow, after which FindByLOG_ID finds it by key.
 */
using System.Data;
using Zentevik.GALNENIA.SpeechExec.Internal;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// The rows of an error list: key, name and description of each entry.
    /// </summary>
    public class DSLOG : DataSet
    {
        public DSLOG()
        {
            DataSetName = "DSLOG";
            Tables.Add(new LOGENTRYDataTable());
        }

        public LOGENTRYDataTable LOGENTRY
        {
            get { return (LOGENTRYDataTable)Tables["LOGENTRY"]; }
        }

        public class LOGENTRYDataTable : TypedDataTable<LOGENTRYRow>
        {
            public LOGENTRYDataTable() : base("LOGENTRY", builder => new LOGENTRYRow(builder))
            {
                DataColumn id = Columns.Add("LOG_ID", typeof(string));
                Columns.Add("LOG_NAME", typeof(string));
                Columns.Add("LOG_DESC", typeof(string));
                // As primary key, LOG_ID must be unique and non-null among added rows.
                PrimaryKey = new DataColumn[] { id };
            }

            public LOGENTRYRow FindByLOG_ID(string id)
            {
                return (LOGENTRYRow)Rows.Find(id);
            }

            public LOGENTRYRow NewLOGENTRYRow()
            {
                return (LOGENTRYRow)NewRow();
            }

            public void AddLOGENTRYRow(LOGENTRYRow row)
            {
                // Throws when another row already has this LOG_ID or when LOG_ID is unset.
                Rows.Add(row);
            }
        }

        public class LOGENTRYRow : DataRow
        {
            internal LOGENTRYRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string LOG_ID { get { return (string)this["LOG_ID"]; } set { this["LOG_ID"] = value; } }
            /// <summary>
            /// Returns null rather than throwing when the column holds DBNull.
            /// </summary>
            public string LOG_NAME { get { return this["LOG_NAME"] as string; } set { this["LOG_NAME"] = value; } }
            public string LOG_DESC { get { return this["LOG_DESC"] as string; } set { this["LOG_DESC"] = value; } }
        }
    }
}
