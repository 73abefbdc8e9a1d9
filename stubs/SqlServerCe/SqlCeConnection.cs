// Stands in for System.Data.SqlServerCe.SqlCeConnection (SQL Server Compact 4.0): opens the
// database file named by "Data Source" with SQLite (Mono.Data.Sqlite).
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeConnection : IDisposable
    {
        internal readonly SqliteConnection Inner;

        public SqlCeConnection(string connectionString)
        {
            // Like SQL Server Compact, opening a missing file fails instead of creating it.
            var sqlCe = new DbConnectionStringBuilder { ConnectionString = connectionString };
            var sqlite = new SqliteConnectionStringBuilder
            {
                DataSource = (string)sqlCe["Data Source"],
                FailIfMissing = true
            };
            // SQL Server Compact lets one connection write while another one reads; SQLite does so
            // in write-ahead-log mode.
            Inner = new SqliteConnection(sqlite.ConnectionString + ";Journal Mode=WAL");
        }

        public void Open()
        {
            Inner.Open();
        }

        public void Close()
        {
            Inner.Close();
        }

        public SqlCeCommand CreateCommand()
        {
            return new SqlCeCommand(null, this);
        }

        public SqlCeTransaction BeginTransaction()
        {
            return new SqlCeTransaction(Inner.BeginTransaction());
        }

        public void Dispose()
        {
            Inner.Dispose();
        }
    }

    public class SqlCeTransaction : IDisposable
    {
        internal readonly SqliteTransaction Inner;

        internal SqlCeTransaction(SqliteTransaction inner)
        {
            Inner = inner;
        }

        public void Commit()
        {
            Inner.Commit();
        }

        public void Rollback()
        {
            Inner.Rollback();
        }

        public void Dispose()
        {
            // An uncommitted transaction is rolled back.
            Inner.Dispose();
        }
    }
}
