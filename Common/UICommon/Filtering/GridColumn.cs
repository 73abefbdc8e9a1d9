using System.Collections.Generic;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Filtering
{
    /// <summary>A column the user can filter by: its key, caption and kind of values.</summary>
    public class GridColumn
    {
        public GridColumn(string uniqueID, string caption)
        {
            UniqueID = uniqueID;
            Caption = caption;
        }

        public string UniqueID { get; private set; }

        public string Caption { get; private set; }

        public enGridColumnDataTypes Datatype { get; set; }

        /// <summary>The values the column's filter offers to pick from (null: free input).</summary>
        public Zentevik.GALNENIA.SpeechExec.Common.Property.EnumValueCollection EnumValues { get; set; }

        public override string ToString()
        {
            return Caption;
        }
    }

    /// <summary>The filterable columns; looked up by key (null for an unknown key).</summary>
    public class GridColumnCollection : List<GridColumn>
    {
        public GridColumn this[string uniqueID]
        {
            get { return Find(c => c.UniqueID == uniqueID); }
        }
    }
}
