using System;
using System.Data;

namespace Zentevik.GALNENIA.SpeechExec.Internal
{
    /// <summary>
    /// Base of the hand-written typed tables: a table of the given name whose rows are TRow,
    /// made by the given row constructor.
    /// </summary>
    public abstract class TypedDataTable<TRow> : DataTable where TRow : DataRow
    {
        private readonly Func<DataRowBuilder, TRow> _newRow;

        protected TypedDataTable(string tableName, Func<DataRowBuilder, TRow> newRow) : base(tableName)
        {
            _newRow = newRow;
        }

        protected override Type GetRowType() => typeof(TRow);

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => _newRow(builder);
    }
}
