/*
 * Keeps one table's rows in memory as entities and records what changes, so a caller can query
 * them with LINQ, mark entities added or deleted, and write everything back later. The constructor
 * loads every row with its row id and a snapshot of its column values, and queries run in memory
 * over those loaded rows. A save calls SaveDeleted, SaveChanged and SaveAdded inside the caller's
 * transaction, and then AcceptChanges moves the pending entities into the loaded rows and retakes
 * every snapshot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace SpExec.WebDrive.LocalCache.Model {
    /// <summary>
    /// The rows of one table (named after the entity type, one column per scalar property) as
    /// tracked entities. Queries see the saved rows: added entities join them on save, and deleted
    /// ones stay visible until the save.
    /// </summary>
    public class ObjectSet<TEntity> : IQueryable<TEntity> where TEntity : class, new() {
        /// <summary>
        /// Only value-type, string and byte[] properties map to columns, so a property that holds
        /// another entity is neither read nor written.
        /// </summary>
        private static readonly PropertyInfo[] Columns = typeof(TEntity).GetProperties().Where(
            p => p.PropertyType.IsValueType || p.PropertyType == typeof(string) ||
                 p.PropertyType == typeof(byte[])).ToArray();

        private static readonly string TableName = typeof(TEntity).Name;

        private readonly SqlCeConnection _Connection;

        // Saved entities with their row id and the column values last read or written.
        private readonly Dictionary<TEntity, KeyValuePair<long, object[]>> _Saved =
            new Dictionary<TEntity, KeyValuePair<long, object[]>>();

        private readonly List<TEntity> _Rows = new List<TEntity>();

        private readonly List<TEntity> _Added = new List<TEntity>();

        private readonly List<TEntity> _Deleted = new List<TEntity>();

        /// <summary>
        /// SaveAdded fills this with the row id the database gave each inserted entity, and
        /// AcceptChanges reads it to track that entity as saved.
        /// </summary>
        private readonly Dictionary<TEntity, long> _InsertedRowIds = new Dictionary<TEntity, long>();

        private readonly IQueryable<TEntity> _Query;

        internal ObjectSet(SqlCeConnection connection) {
            _Connection = connection;
            // EnumerableQuery runs LINQ operators in memory over EnumerateRows, so queries on this
            // set see only the loaded rows and not pending additions.
            _Query = new EnumerableQuery<TEntity>(EnumerateRows());
            // The row id is selected first so that reader[0] below reads it, and every other
            // column is found by property name.
            var command = new SqlCeCommand("select rowid, * from " + TableName, connection);
            using (var reader = command.ExecuteReader()) {
                while (reader.Read()) {
                    var entity = new TEntity();
                    foreach (var column in Columns) {
                        var value = reader[column.Name];
                        // A database null leaves the property at its default value. A nullable
                        // property is converted to its underlying type, so a stored 5 for an int?
                        // property is set as the int 5.
                        if (value != DBNull.Value) {
                            var type = Nullable.GetUnderlyingType(column.PropertyType) ??
                                       column.PropertyType;
                            column.SetValue(entity, Convert.ChangeType(value, type));
                        }
                    }
                    _Rows.Add(entity);
                    // SaveChanged compares against the snapshot taken here to find entities that
                    // were edited.
                    _Saved[entity] = new KeyValuePair<long, object[]>(
                        Convert.ToInt64(reader[0]), GetValues(entity));
                }
            }
        }

        internal IEnumerable<TEntity> Deleted {
            // Returns a copy, so a caller may call DeleteObject while looping over it.
            get { return _Deleted.ToArray(); }
        }

        private IEnumerable<TEntity> EnumerateRows() {
            // Each enumeration copies the list when it starts, so AcceptChanges can add or remove
            // rows during a loop without breaking it.
            foreach (var row in _Rows.ToArray()) {
                yield return row;
            }
        }

        private static object[] GetValues(TEntity entity) {
            return Columns.Select(c => c.GetValue(entity)).ToArray();
        }

        public void AddObject(TEntity entity) {
            if (!_Added.Contains(entity)) {
                _Added.Add(entity);
            }
        }

        public void DeleteObject(TEntity entity) {
            // An entity that was added but not yet saved is simply dropped. An entity that was
            // never loaded or saved throws, and deleting the same entity twice keeps only one
            // entry.
            if (_Added.Remove(entity)) {
                return;
            }
            if (!_Saved.ContainsKey(entity)) {
                throw new InvalidOperationException(
                    "The object cannot be deleted because it was not found in the context.");
            }
            if (!_Deleted.Contains(entity)) {
                _Deleted.Add(entity);
            }
        }

        private SqlCeCommand CreateCommand(string text, SqlCeTransaction transaction,
            TEntity entity, long? rowId) {
            // Each column becomes a parameter named after its property, matching the @Name
            // placeholders that the save methods build. A null entity or a null row id adds no
            // parameters.
            var command = new SqlCeCommand(text, _Connection) { Transaction = transaction };
            if (entity != null) {
                foreach (var column in Columns) {
                    command.Parameters.Add(new SqlCeParameter("@" + column.Name, column.GetValue(entity)));
                }
            }
            if (rowId != null) {
                command.Parameters.Add(new SqlCeParameter("@rowid", rowId.Value));
            }
            return command;
        }

        internal int SaveDeleted(SqlCeTransaction transaction) {
            foreach (var entity in _Deleted) {
                CreateCommand("delete from " + TableName + " where rowid = @rowid", transaction,
                    null, _Saved[entity].Key).ExecuteNonQuery();
            }
            return _Deleted.Count;
        }

        internal int SaveChanged(SqlCeTransaction transaction) {
            var text = "update " + TableName + " set " +
                String.Join(", ", Columns.Select(c => c.Name + " = @" + c.Name)) +
                " where rowid = @rowid";
            int count = 0;
            foreach (var saved in _Saved) {
                var values = GetValues(saved.Key);
                // Deleted entities are skipped, and structural equality compares byte arrays
                // element by element. For example, saved values {5, "a"} and current values {5,
                // "b"} differ at index 1, so one update runs and count becomes 1.
                if (!_Deleted.Contains(saved.Key) && Enumerable.Range(0, values.Length).Any(i =>
                        !StructuralComparisons.StructuralEqualityComparer.Equals(
                            values[i], saved.Value.Value[i]))) {
                    CreateCommand(text, transaction, saved.Key, saved.Value.Key).ExecuteNonQuery();
                    count++;
                }
            }
            return count;
        }

        internal int SaveAdded(SqlCeTransaction transaction) {
            var text = "insert into " + TableName + " (" +
                String.Join(", ", Columns.Select(c => c.Name)) + ") values (" +
                String.Join(", ", Columns.Select(c => "@" + c.Name)) + ")";
            // The map is cleared for each save so it holds only this save's inserts. Each insert
            // is followed at once by reading the new row id on the same transaction.
            _InsertedRowIds.Clear();
            foreach (var entity in _Added) {
                CreateCommand(text, transaction, entity, null).ExecuteNonQuery();
                _InsertedRowIds[entity] = Convert.ToInt64(CreateCommand(
                    "select last_insert_rowid()", transaction, null, null).ExecuteScalar());
            }
            return _Added.Count;
        }

        /// <summary>
        /// After a committed save: deleted rows leave the set, added ones join it, and every row's
        /// current values become its saved values.
        /// </summary>
        internal void AcceptChanges() {
            foreach (var entity in _Deleted) {
                _Saved.Remove(entity);
                _Rows.Remove(entity);
            }
            foreach (var entity in _Added) {
                // SaveAdded must have run in this same save, or the row id lookup throws. The null
                // values stored here are replaced by the snapshot loop below.
                _Saved[entity] = new KeyValuePair<long, object[]>(_InsertedRowIds[entity], null);
                _Rows.Add(entity);
            }
            // Every remaining entity's current values become its new baseline, so the next
            // SaveChanged sees no change until the entity is edited again.
            foreach (var entity in _Saved.Keys.ToArray()) {
                _Saved[entity] = new KeyValuePair<long, object[]>(_Saved[entity].Key, GetValues(entity));
            }
            _Deleted.Clear();
            _Added.Clear();
        }

        public IEnumerator<TEntity> GetEnumerator() {
            return EnumerateRows().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        public Type ElementType {
            get { return typeof(TEntity); }
        }

        /// <summary>
        /// Expression and Provider come from the in-memory query, so IQueryable operators such as
        /// FirstOrDefault with a predicate are evaluated over the loaded rows.
        /// </summary>
        public Expression Expression {
            get { return _Query.Expression; }
        }

        public IQueryProvider Provider {
            get { return _Query.Provider; }
        }
    }
}
