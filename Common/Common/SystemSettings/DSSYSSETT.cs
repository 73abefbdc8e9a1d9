/*
 * Builds a data set with a single FOLDERS table. Each row holds one folder's type, shown name and
 * path, all as text, and the table exposes its three columns through named accessors.
 */
using System.Data;

namespace Zentevik.GALNENIA.SpeechExec.Common.SystemSettings
{
    /// <summary>
    /// The system settings as tables: the FOLDERS table lists the folders with type, shown name
    /// and path.
    /// </summary>
    public class DSSYSSETT : DataSet
    {
        public DSSYSSETT()
        {
            DataSetName = "DSSYSSETT";
            Tables.Add(new FOLDERSDataTable());
        }

        public class FOLDERSDataTable : DataTable
        {
            public FOLDERSDataTable()
            {
                TableName = "FOLDERS";
                Columns.Add("TYPE", typeof(string));
                Columns.Add("DISPLAY_NAME", typeof(string));
                Columns.Add("PATH", typeof(string));
            }

            /// <summary>
            /// Each accessor finds its column by name on every call, so renaming a column in the
            /// constructor makes the accessor return null.
            /// </summary>
            public DataColumn TYPEColumn { get { return Columns["TYPE"]; } }
            public DataColumn DISPLAY_NAMEColumn { get { return Columns["DISPLAY_NAME"]; } }
            public DataColumn PATHColumn { get { return Columns["PATH"]; } }

            /// <summary>
            /// Clone and Copy of the table create the new table through this method, so copies stay
            /// FOLDERSDataTable.
            /// </summary>
            protected override DataTable CreateInstance()
            {
                return new FOLDERSDataTable();
            }
        }
    }
}
