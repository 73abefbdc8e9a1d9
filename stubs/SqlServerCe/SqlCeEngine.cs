// Stands in for System.Data.SqlServerCe.SqlCeEngine and SqlCeConnectionStringBuilder (SQL Server
// Compact 4.0). Files of this stand-in are SQLite databases, which are always in the current
// format: Upgrade reads the file header and, like SQL Server Compact on a 4.0 file, refuses to
// upgrade a file that is already current; any other file is refused as a format it cannot read.
using System.Data.Common;
using System.IO;
using System.Text;

namespace System.Data.SqlServerCe
{
    public class SqlCeEngine : IDisposable
    {
        private const string CurrentFormatHeader = "SQLite format 3\0";

        private readonly string _DataSource;

        public SqlCeEngine(string connectionString)
        {
            _DataSource = (string)new DbConnectionStringBuilder { ConnectionString = connectionString }["Data Source"];
        }

        public void Upgrade()
        {
            var header = new byte[CurrentFormatHeader.Length];
            int read;
            using (var stream = File.OpenRead(_DataSource))
            {
                read = stream.Read(header, 0, header.Length);
            }
            if (read == header.Length && Encoding.ASCII.GetString(header) == CurrentFormatHeader)
            {
                throw new InvalidOperationException("The database is already in the current format: " + _DataSource);
            }
            throw new NotSupportedException("The file is not a database of a format that can be upgraded: " + _DataSource);
        }

        public void Dispose()
        {
        }
    }

    public class SqlCeConnectionStringBuilder : DbConnectionStringBuilder
    {
        public string DataSource
        {
            get { return (string)this["Data Source"]; }
            set { this["Data Source"] = value; }
        }
    }
}
