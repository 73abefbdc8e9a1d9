// Stands in for System.Data.SqlServerCe.SqlCeCommand, SqlCeParameter and
// SqlCeParameterCollection (SQL Server Compact 4.0): runs the command text with SQLite
// (Mono.Data.Sqlite), binding the parameters by name.
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeCommand : IDisposable
    {
        private readonly SqlCeConnection _Connection;

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            CommandText = commandText;
            _Connection = connection;
            Parameters = new SqlCeParameterCollection();
        }

        public string CommandText { get; set; }

        public SqlCeParameterCollection Parameters { get; private set; }

        public SqlCeTransaction Transaction { get; set; }

        private SqliteCommand CreateInnerCommand()
        {
            var command = new SqliteCommand(CommandText, _Connection.Inner);
            if (Transaction != null)
            {
                command.Transaction = Transaction.Inner;
            }
            foreach (var parameter in Parameters)
            {
                command.Parameters.Add(new SqliteParameter(parameter.ParameterName, parameter.Value ?? DBNull.Value));
            }
            return command;
        }

        public DbDataReader ExecuteReader()
        {
            return ExecuteReader(CommandBehavior.Default);
        }

        /// <summary>
        /// Returns the SQLite reader typed as DbDataReader, where the real SqlCeCommand returns a
        /// SqlCeDataReader.
        /// </summary>
        public DbDataReader ExecuteReader(CommandBehavior behavior)
        {
            return CreateInnerCommand().ExecuteReader(behavior);
        }

        public int ExecuteNonQuery()
        {
            using (var command = CreateInnerCommand())
            {
                return command.ExecuteNonQuery();
            }
        }

        public object ExecuteScalar()
        {
            using (var command = CreateInnerCommand())
            {
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// Empty in this stub; the real SqlCeCommand's Dispose releases its resources.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class SqlCeParameter
    {
        public SqlCeParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }

        public string ParameterName { get; set; }

        public object Value { get; set; }
    }

    public class SqlCeParameterCollection : List<SqlCeParameter>
    {
    }
}
