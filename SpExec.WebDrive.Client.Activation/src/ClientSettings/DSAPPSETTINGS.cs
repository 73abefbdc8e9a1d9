/*
 * Holds the WebDrive settings in three tables: APPSETTINGS maps a unique NAME to a text VALUE,
 * LIVEFOLDERS lists cloud folders per subscription with a selection flag, and FOLDERS lists local
 * folders with a selection flag. The constructor creates and registers the tables, and the
 * properties find them again by table name. Each table overrides its row factory, so rows it
 * creates, by NewRow or by copying the table, are of its typed row class.
 */
using System;
using System.Data;
using SpExec.WebDrive.Client.Activation.ViewModels;

namespace SpExec.WebDrive.Client.Activation.ClientSettings
{
    /// <summary>
    /// The WebDrive settings: named values (APPSETTINGS), the account's cloud folders
    /// (LIVEFOLDERS) and the local folders (FOLDERS).
    /// </summary>
    public class DSAPPSETTINGS : DataSet
    {
        public DSAPPSETTINGS()
        {
            DataSetName = "DSAPPSETTINGS";
            // The properties below look tables up by these names, so each TableName set in a table
            // constructor must match its property's string.
            Tables.Add(new APPSETTINGSDataTable());
            Tables.Add(new LIVEFOLDERSDataTable());
            Tables.Add(new FOLDERSDataTable());
        }

        public APPSETTINGSDataTable APPSETTINGS => (APPSETTINGSDataTable)Tables["APPSETTINGS"];

        public LIVEFOLDERSDataTable LIVEFOLDERS => (LIVEFOLDERSDataTable)Tables["LIVEFOLDERS"];

        public FOLDERSDataTable FOLDERS => (FOLDERSDataTable)Tables["FOLDERS"];

        public class APPSETTINGSDataTable : TypedTableBase<APPSETTINGSRow>
        {
            public APPSETTINGSDataTable()
            {
                TableName = "APPSETTINGS";
                DataColumn name = Columns.Add("NAME", typeof(string));
                Columns.Add("VALUE", typeof(string));
                // Rows.Find needs this key; it also makes NAME unique and non-null, so adding a
                // second row with an existing name throws a ConstraintException.
                PrimaryKey = new[] { name };
            }

            /// <summary>
            /// Returns null when no row has the name; AppSettingsExtensions treats that as not
            /// stored and falls back to the default or adds a new row.
            /// </summary>
            public APPSETTINGSRow FindByNAME(string name) => (APPSETTINGSRow)Rows.Find(name);

            protected override DataTable CreateInstance() => new APPSETTINGSDataTable();

            /// <summary>
            /// Rows.Find and NewRow hand out rows made here, so the casts to APPSETTINGSRow in
            /// FindByNAME and in callers hold.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new APPSETTINGSRow(builder);

            protected override Type GetRowType() => typeof(APPSETTINGSRow);
        }

        public class APPSETTINGSRow : DataRow
        {
            internal APPSETTINGSRow(DataRowBuilder builder) : base(builder) { }

            public string NAME { get => (string)this["NAME"]; set => this["NAME"] = value; }

            /// <summary>
            /// as string turns DBNull into null, which GetSettingValue reads as no stored value and
            /// answers with the default.
            /// </summary>
            public string VALUE { get => this["VALUE"] as string; set => this["VALUE"] = value; }
        }

        public class LIVEFOLDERSDataTable : TypedTableBase<LIVEFOLDERSRow>
        {
            public LIVEFOLDERSDataTable()
            {
                TableName = "LIVEFOLDERS";
                // There is no primary key here: the same FolderID may appear twice, and lookups
                // such as FirstOrDefault take the first match.
                Columns.Add("SubscriptionID", typeof(int));
                Columns.Add("FolderID", typeof(Guid));
                Columns.Add("FolderName", typeof(string));
                Columns.Add("FolderTypeForCurrentUser", typeof(int));
                Columns.Add("IsOwnedByCurrentUser", typeof(bool));
                Columns.Add("IsSelected", typeof(bool));
            }

            /// <summary>
            /// The new row stays detached until AddLIVEFOLDERSRow puts it into Rows;
            /// UpdateSettingsSilently sets every column in between.
            /// </summary>
            public LIVEFOLDERSRow NewLIVEFOLDERSRow() => (LIVEFOLDERSRow)NewRow();

            public void AddLIVEFOLDERSRow(LIVEFOLDERSRow row) => Rows.Add(row);

            protected override DataTable CreateInstance() => new LIVEFOLDERSDataTable();

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new LIVEFOLDERSRow(builder);

            protected override Type GetRowType() => typeof(LIVEFOLDERSRow);
        }

        public class LIVEFOLDERSRow : DataRow
        {
            internal LIVEFOLDERSRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// These are unboxing casts: reading a column that still holds DBNull throws
            /// InvalidCastException, so rows need these set before they are read.
            /// </summary>
            public int SubscriptionID { get => (int)this["SubscriptionID"]; set => this["SubscriptionID"] = value; }

            public Guid FolderID { get => (Guid)this["FolderID"]; set => this["FolderID"] = value; }

            public string FolderName { get => this["FolderName"] as string; set => this["FolderName"] = value; }

            public int FolderTypeForCurrentUser { get => (int)this["FolderTypeForCurrentUser"]; set => this["FolderTypeForCurrentUser"] = value; }

            public bool IsOwnedByCurrentUser { get => (bool)this["IsOwnedByCurrentUser"]; set => this["IsOwnedByCurrentUser"] = value; }

            /// <summary>
            /// DBNull reads as false, so a row whose selection was never set counts as not
            /// selected.
            /// </summary>
            public bool IsSelected { get => this["IsSelected"] as bool? ?? false; set => this["IsSelected"] = value; }
        }

        public class FOLDERSDataTable : TypedTableBase<FOLDERSRow>
        {
            public FOLDERSDataTable()
            {
                TableName = "FOLDERS";
                Columns.Add("ID", typeof(int));
                Columns.Add("NAME", typeof(string));
                Columns.Add("IsSelected", typeof(bool));
            }

            protected override DataTable CreateInstance() => new FOLDERSDataTable();

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new FOLDERSRow(builder);

            protected override Type GetRowType() => typeof(FOLDERSRow);
        }

        public class FOLDERSRow : DataRow
        {
            internal FOLDERSRow(DataRowBuilder builder) : base(builder) { }

            public int ID { get => (int)this["ID"]; set => this["ID"] = value; }

            public string NAME { get => this["NAME"] as string; set => this["NAME"] = value; }

            public bool IsSelected { get => this["IsSelected"] as bool? ?? false; set => this["IsSelected"] = value; }

            /// <summary>Takes over the edits made in the page's view model of this folder.</summary>
            public void SetFromFolderVM(TodoFolderVM folder)
            {
                // Only the selection is copied; ID and NAME keep their values.
                IsSelected = folder.IsSelected;
            }
        }
    }
}
