/*
 * Holds a folder's dictation list as a DataSet with a single DICTATION table keyed by FILESPEC.
 * The table's constructor adds fixed file columns first. It then adds one column per built-in
 * property identifier, then one per property info from DictContWrapper, skipping any name already
 * present. DICTATIONRow gives typed access to the fixed columns, while property columns are read
 * by name through the row indexer. MergeNewData folds another list into this one by that key.
 */
using System;
using System.Data;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Internal;
using Zentevik.GALNENIA.SpeechExec.Shared;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// The dictation list: one DICTATION row per dictation of a folder, with the file columns and
    /// one column per dictation property (named by its identifier, typed by its type).
    /// </summary>
    public class DSFILELIST : DataSet
    {
        public DSFILELIST()
        {
            DataSetName = "DSFILELIST";
            // The DICTATION property finds this table by the name "DICTATION", so that name must
            // match the one passed to base in the table's constructor.
            Tables.Add(new DICTATIONDataTable());
        }

        public DICTATIONDataTable DICTATION
        {
            get { return (DICTATIONDataTable)Tables["DICTATION"]; }
        }

        /// <summary>
        /// Takes over the rows of the other list: new dictations are added, known ones replaced.
        /// </summary>
        public void MergeNewData(DSFILELIST newData)
        {
            // With preserveChanges false, an incoming row whose FILESPEC already exists overwrites
            // the existing values, and other incoming rows are added; rows missing from newData
            // are kept, not removed.
            Merge(newData, false);
        }

        public class DICTATIONDataTable : TypedDataTable<DICTATIONRow>
        {
            public DICTATIONDataTable() : base("DICTATION", builder => new DICTATIONRow(builder))
            {
                DataColumn fileSpec = Columns.Add("FILESPEC", typeof(string));
                Columns.Add("FILENAME", typeof(string));
                Columns.Add("FOLDER_ID", typeof(string));
                // Value-type columns get defaults so a new row holds false or 0 rather than
                // DBNull, which the row properties' (bool) and (int) casts could not read.
                Columns.Add("LOCKED", typeof(bool)).DefaultValue = false;
                Columns.Add("ENCRYPTED", typeof(bool)).DefaultValue = false;
                Columns.Add("DICTLENGTHSECONDS", typeof(int)).DefaultValue = 0;
                Columns.Add("INNER_ISURGENT", typeof(bool)).DefaultValue = false;
                Columns.Add("INNER_ISDELIVERY", typeof(bool)).DefaultValue = false;
                Columns.Add("INNER_LAST_USER", typeof(string));
                Columns.Add("UPLOAD_STATE", typeof(int)).DefaultValue = 0;
                Columns.Add("LOG_NAME", typeof(string));
                Columns.Add("LOG_DESC", typeof(string));
                // Built-ins come first, so when an identifier also appears in AllDictPropInfos,
                // the built-in type from typeOf decides the column type; an identifier equal to a
                // fixed column name keeps the fixed column.
                foreach (string propertyIdentifier in DictationProperty.BuiltInPropertyIdentifiers)
                {
                    addPropertyColumn(propertyIdentifier, DictationProperty.typeOf(propertyIdentifier, DictContWrapper.Configuration));
                }
                foreach (IDictationPropertyInformation info in DictContWrapper.AllDictPropInfos)
                {
                    addPropertyColumn(info.PropertyIdentifier, info.Type);
                }
                // Set after all columns exist; FILESPEC becomes unique and non-null, which
                // Rows.Find and Merge rely on to match rows.
                PrimaryKey = new DataColumn[] { fileSpec };
            }

            private void addPropertyColumn(string propertyIdentifier, enBasicTypes type)
            {
                // The first column added under a name wins; later types for that name are ignored.
                if (Columns.Contains(propertyIdentifier))
                {
                    return;
                }
                Type columnType;
                // Int and ENUM map to int, Bool to bool and DateTime to DateTime; every other
                // type, including any new enum member, becomes string.
                switch (type)
                {
                    case enBasicTypes.Int:
                    case enBasicTypes.ENUM:
                        columnType = typeof(int);
                        break;
                    case enBasicTypes.Bool:
                        columnType = typeof(bool);
                        break;
                    case enBasicTypes.DateTime:
                        columnType = typeof(DateTime);
                        break;
                    default:
                        columnType = typeof(string);
                        break;
                }
                // Strings default to ""; the others default to their type's default instance: 0,
                // false, or DateTime.MinValue.
                Columns.Add(propertyIdentifier, columnType).DefaultValue = columnType == typeof(string) ? (object)"" : Activator.CreateInstance(columnType);
            }

            public DICTATIONRow FindByFileSpec(string fileSpec)
            {
                // Returns null when no row has that FILESPEC.
                return (DICTATIONRow)Rows.Find(fileSpec);
            }

            public DICTATIONRow NewDICTATIONRow()
            {
                // The row carries the column defaults but is not yet in Rows, so it must be added
                // before FindByFileSpec can see it.
                return (DICTATIONRow)NewRow();
            }
        }

        public class DICTATIONRow : DataRow
        {
            internal DICTATIONRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string FILESPEC { get { return (string)this["FILESPEC"]; } set { this["FILESPEC"] = value; } }
            /// <summary>
            /// Direct cast: on a row where FILENAME is DBNull this throws InvalidCastException,
            /// unlike the "as string" getters below, which return null.
            /// </summary>
            public string FILENAME { get { return (string)this["FILENAME"]; } set { this["FILENAME"] = value; } }
            public string FOLDER_ID { get { return (string)this["FOLDER_ID"]; } set { this["FOLDER_ID"] = value; } }
            public bool LOCKED { get { return (bool)this["LOCKED"]; } set { this["LOCKED"] = value; } }
            public bool ENCRYPTED { get { return (bool)this["ENCRYPTED"]; } set { this["ENCRYPTED"] = value; } }
            public int DICTLENGTHSECONDS { get { return (int)this["DICTLENGTHSECONDS"]; } set { this["DICTLENGTHSECONDS"] = value; } }
            public bool INNER_ISURGENT { get { return (bool)this["INNER_ISURGENT"]; } set { this["INNER_ISURGENT"] = value; } }
            public bool INNER_ISDELIVERY { get { return (bool)this["INNER_ISDELIVERY"]; } set { this["INNER_ISDELIVERY"] = value; } }
            public string INNER_LAST_USER { get { return this["INNER_LAST_USER"] as string; } set { this["INNER_LAST_USER"] = value; } }
            public int UPLOAD_STATE { get { return (int)this["UPLOAD_STATE"]; } set { this["UPLOAD_STATE"] = value; } }
            public string LOG_NAME { get { return this["LOG_NAME"] as string; } set { this["LOG_NAME"] = value; } }
            public string LOG_DESC { get { return this["LOG_DESC"] as string; } set { this["LOG_DESC"] = value; } }
        }
    }
}
