/*
 * Holds the progress of an adaptation run as two linked DataTables. MainOperation has one row per
 * item, keyed by ID; SubOperation rows point to their item through ParentID. The constructor adds
 * both tables and a relation between them, which also creates a foreign key constraint: a sub row
 * whose ParentID matches no main row is refused while constraints are enforced. A main row's state
 * is not stored. It is derived from its child rows on each read. DSAdaptationProgressLogic adds
 * and updates rows through these typed row classes.
 */
using System;
using System.Data;
using System.Linq;
using Zentevik.GALNENIA.SpeechExec.Internal;
using Zentevik.GALNENIA.SpeechExec.Recognition.Adaptation.Enums;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition.Data
{
    /// <summary>
    /// The steps of an adaptation run: one main row per item (dictation or profile) with its
    /// sub-operations under it.
    /// </summary>
    public class DSAdaptationProgress : DataSet
    {
        public DSAdaptationProgress()
        {
            MainOperation = new MainOperationDataTable();
            SubOperation = new SubOperationDataTable();
            Tables.Add(MainOperation);
            Tables.Add(SubOperation);
            // This is the first child relation of MainOperation, and OperationState reaches it by
            // index 0. Another relation added to MainOperation before it would change what that
            // index points at.
            Relations.Add("FK_MainOperation_SubOperation", MainOperation.IDColumn, SubOperation.ParentIDColumn);
        }

        public MainOperationDataTable MainOperation { get; private set; }

        public SubOperationDataTable SubOperation { get; private set; }

        public class MainOperationDataTable : TypedDataTable<MainOperationRow>
        {
            public MainOperationDataTable() : base("MainOperation", builder => new MainOperationRow(builder))
            {
                IDColumn = Columns.Add("ID", typeof(int));
                DescriptionColumn = Columns.Add("Description", typeof(string));
                // The primary key makes ID unique and lets Rows.Find(id) in
                // DSAdaptationProgressLogic look a main row up by its ID.
                PrimaryKey = new[] { IDColumn };
            }

            public DataColumn IDColumn { get; private set; }
            public DataColumn DescriptionColumn { get; private set; }
        }

        public class SubOperationDataTable : TypedDataTable<SubOperationRow>
        {
            public SubOperationDataTable() : base("SubOperation", builder => new SubOperationRow(builder))
            {
                ParentIDColumn = Columns.Add("ParentID", typeof(int));
                // Operation type and state are stored as int; the row properties return int and
                // callers cast to the enums.
                OperationTypeColumn = Columns.Add("OperationType", typeof(int));
                OperationStateColumn = Columns.Add("OperationState", typeof(int));
                DescriptionColumn = Columns.Add("Description", typeof(string));
            }

            public DataColumn ParentIDColumn { get; private set; }
            public DataColumn OperationTypeColumn { get; private set; }
            public DataColumn OperationStateColumn { get; private set; }
            public DataColumn DescriptionColumn { get; private set; }
        }

        public class MainOperationRow : DataRow
        {
            internal MainOperationRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// A direct cast, so reading ID before it is set (DBNull) throws. Description uses "as"
            /// and gives null instead.
            /// </summary>
            public int ID { get => (int)this["ID"]; set => this["ID"] = value; }
            public string Description { get => this["Description"] as string; set => this["Description"] = value; }

            /// <summary>
            /// The state of the item from its sub-operations: failed or cancelled when one is,
            /// running while one runs, else succeeded.
            /// </summary>
            public AdaptationOperationState OperationState
            {
                get
                {
                    // Each read walks the children again. The order of the array sets priority:
                    // Failed before UserCanceled before Running. Example: children {Succeeded,
                    // Running, Failed} give Failed; {Succeeded, Running} give Running; no children
                    // give Succeeded. Any state other than the three listed counts as succeeded.
                    var states = GetChildRows(Table.ChildRelations[0]).Cast<SubOperationRow>().Select(r => (AdaptationOperationState)r.OperationState).ToList();
                    foreach (AdaptationOperationState s in new[] { AdaptationOperationState.Failed, AdaptationOperationState.UserCanceled, AdaptationOperationState.Running })
                    {
                        if (states.Contains(s)) return s;
                    }
                    return AdaptationOperationState.Succeeded;
                }
            }
        }

        public class SubOperationRow : DataRow
        {
            internal SubOperationRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// Holds the ID of the main row this sub row belongs to; the relation checks it against
            /// MainOperation.ID.
            /// </summary>
            public int ParentID { get => (int)this["ParentID"]; set => this["ParentID"] = value; }
            public int OperationType { get => (int)this["OperationType"]; set => this["OperationType"] = value; }
            public int OperationState { get => (int)this["OperationState"]; set => this["OperationState"] = value; }
            public string Description { get => this["Description"] as string; set => this["Description"] = value; }
        }
    }
}
