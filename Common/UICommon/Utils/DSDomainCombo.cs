/*
 * Holds the items of a domain combo in one DataTable whose rows each carry an int value, an
 * optional text and an int text type. The constructor creates and registers the table; callers
 * reach it through T_DomainCombo and enumerate it row by row.
 */
using System;
using System.Collections;
using System.Data;
using Zentevik.GALNENIA.SpeechExec.Internal;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Utils
{
    /// <summary>
    /// Typed DataSet of DomainCombo items: value, optional text and unit type per row.
    /// </summary>
    public class DSDomainCombo : DataSet
    {
        public DSDomainCombo()
        {
            DataSetName = "DSDomainCombo";
            T_DomainCombo = new T_DomainComboDataTable();
            Tables.Add(T_DomainCombo);
        }

        public T_DomainComboDataTable T_DomainCombo { get; private set; }

        public class T_DomainComboDataTable : TypedDataTable<T_DomainComboRow>, IEnumerable
        {
            public T_DomainComboDataTable() : base("T_DomainCombo", builder => new T_DomainComboRow(builder))
            {
                Columns.Add("C_ItemValue", typeof(int));
                Columns.Add("C_ItemTextValue", typeof(string));
                Columns.Add("C_ItemTextType", typeof(int));
            }

            public IEnumerator GetEnumerator()
            {
                // Yields the entries of Rows, typed only as object to the caller.
                return Rows.GetEnumerator();
            }
        }

        public class T_DomainComboRow : DataRow
        {
            internal T_DomainComboRow(DataRowBuilder builder) : base(builder)
            {
            }

            public int C_ItemValue { get { return (int)this["C_ItemValue"]; } }

            /// <summary>
            /// Returned as object, not string, so a row without text gives DBNull.Value instead of
            /// failing a cast.
            /// </summary>
            public object C_ItemTextValue { get { return this["C_ItemTextValue"]; } }

            public int C_ItemTextType { get { return (int)this["C_ItemTextType"]; } }
        }
    }
}
