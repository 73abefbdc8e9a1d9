/*
 * Defines the in-memory tables that the log tool's grids bind to: one for top-level components and
 * one for their sub-components, tied to a parent by component name. Each table is built in code
 * and gives every column a default, so a fresh row already holds "" or false. Each row class reads
 * and writes its columns through typed properties by column name.
 */
using System;
using System.Data;
using Zentevik.GALNENIA.SpeechExec.Internal;

namespace SpeechExecLogTool.DataSets
{
    /// <summary>
    /// Typed DataSet of the log tool: T_Components (top-level components) and T_SubComponents
    /// (their children, linked by C_ParentComponentName). Unset columns hold "" or false.
    /// </summary>
    internal class DSLogTool : DataSet
    {
        internal DSLogTool()
        {
            DataSetName = "DSLogTool";
            Tables.Add(T_Components = new T_ComponentsDataTable());
            Tables.Add(T_SubComponents = new T_SubComponentsDataTable());
        }

        internal T_ComponentsDataTable T_Components { get; }

        internal T_SubComponentsDataTable T_SubComponents { get; }

        private static DataColumn AddColumn(DataTable table, string sName, Type type, object defaultValue)
        {
            // DataColumnCollection.Add throws if the table already has a column with that name.
            DataColumn column = table.Columns.Add(sName, type);
            // With a default set, NewRow fills the column, so the typed getters' casts find a
            // string or a bool instead of DBNull.
            column.DefaultValue = defaultValue;
            return column;
        }

        internal class T_ComponentsDataTable : TypedDataTable<T_ComponentsRow>
        {
            /// <summary>
            /// The lambda builds a T_ComponentsRow from a DataRowBuilder, and the cast in
            /// NewT_ComponentsRow relies on rows being created this way.
            /// </summary>
            internal T_ComponentsDataTable() : base("T_Components", builder => new T_ComponentsRow(builder))
            {
                AddColumn(this, "C_ComponentName", typeof(string), "");
                AddColumn(this, "C_LogLevel", typeof(string), "");
                AddColumn(this, "C_LogFilePath", typeof(string), "");
            }

            internal T_ComponentsRow NewT_ComponentsRow() { return (T_ComponentsRow)NewRow(); }

            internal void AddT_ComponentsRow(T_ComponentsRow row) { Rows.Add(row); }
        }

        internal class T_SubComponentsDataTable : TypedDataTable<T_SubComponentsRow>
        {
            internal T_SubComponentsDataTable() : base("T_SubComponents", builder => new T_SubComponentsRow(builder))
            {
                // Holds the C_ComponentName of the owning row in T_Components.
                AddColumn(this, "C_ParentComponentName", typeof(string), "");
                AddColumn(this, "C_ComponentName", typeof(string), "");
                AddColumn(this, "C_LogLevel", typeof(string), "");
                // Marks a sub-component whose level may not be changed; the main form makes such
                // rows read-only.
                AddColumn(this, "C_Locked", typeof(bool), false);
                AddColumn(this, "C_LogFilePath", typeof(string), "");
            }

            internal T_SubComponentsRow NewT_SubComponentsRow() { return (T_SubComponentsRow)NewRow(); }

            internal void AddT_SubComponentsRow(T_SubComponentsRow row) { Rows.Add(row); }
        }

        internal class T_ComponentsRow : DataRow
        {
            internal T_ComponentsRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// Each property indexes the row by column name, so renaming a column in the table
            /// constructor breaks the matching property at run time.
            /// </summary>
            internal string C_ComponentName { get { return (string)this["C_ComponentName"]; } set { this["C_ComponentName"] = value; } }

            internal string C_LogLevel { get { return (string)this["C_LogLevel"]; } set { this["C_LogLevel"] = value; } }

            internal string C_LogFilePath { get { return (string)this["C_LogFilePath"]; } set { this["C_LogFilePath"] = value; } }
        }

        internal class T_SubComponentsRow : DataRow
        {
            internal T_SubComponentsRow(DataRowBuilder builder) : base(builder) { }

            internal string C_ParentComponentName { get { return (string)this["C_ParentComponentName"]; } set { this["C_ParentComponentName"] = value; } }

            internal string C_ComponentName { get { return (string)this["C_ComponentName"]; } set { this["C_ComponentName"] = value; } }

            internal string C_LogLevel { get { return (string)this["C_LogLevel"]; } set { this["C_LogLevel"] = value; } }

            internal bool C_Locked { get { return (bool)this["C_Locked"]; } set { this["C_Locked"] = value; } }

            internal string C_LogFilePath { get { return (string)this["C_LogFilePath"]; } set { this["C_LogFilePath"] = value; } }
        }
    }
}
