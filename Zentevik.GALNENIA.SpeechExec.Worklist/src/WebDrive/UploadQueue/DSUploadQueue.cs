using System;
using System.Data;
using Zentevik.GALNENIA.SpeechExec.Internal;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.UploadQueue
{
    /// <summary>
    /// The rows of the upload queue as the upload queue pane lists them.
    /// </summary>
    public class DSUploadQueue : DataSet
    {
        public DSUploadQueue()
        {
            DataSetName = "DSUploadQueue";
            Tables.Add(new UploadQueueDataTable());
        }

        /// <summary>
        /// The name must match the one UploadQueueDataTable passes to its base, or this lookup
        /// finds no table.
        /// </summary>
        public UploadQueueDataTable UploadQueue => (UploadQueueDataTable)Tables["UploadQueue"];

        public class UploadQueueDataTable : TypedDataTable<UploadQueueRow>
        {
            public UploadQueueDataTable() : base("UploadQueue", builder => new UploadQueueRow(builder))
            {
                // The column names must match the strings the UploadQueueRow accessors index by.
                Columns.Add("DictationId", typeof(Guid));
                Columns.Add("State", typeof(int));
                Columns.Add("Filename", typeof(string));
                Columns.Add("Hierarchy", typeof(string));
                Columns.Add("WebFolderId", typeof(Guid));
            }
        }

        public class UploadQueueRow : DataRow
        {
            internal UploadQueueRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// The Guid and int casts throw on DBNull, so these columns must be set before they are
            /// read. Filename and Hierarchy give null instead.
            /// </summary>
            public Guid DictationId { get => (Guid)this["DictationId"]; set => this["DictationId"] = value; }

            public int State { get => (int)this["State"]; set => this["State"] = value; }

            public string Filename { get => this["Filename"] as string; set => this["Filename"] = value; }

            public string Hierarchy { get => this["Hierarchy"] as string; set => this["Hierarchy"] = value; }

            public Guid WebFolderId { get => (Guid)this["WebFolderId"]; set => this["WebFolderId"] = value; }
        }
    }
}
