using System.Collections.Specialized;
using System.Linq;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Filtering
{
    /// <summary>Turns a filter into the row filter of the dictation list.</summary>
    public static class GridFilterStringFactory
    {
        /// <summary>
        /// The row filter expression of the filter's criteria on the columns offered; criteria on
        /// columns that are not offered are left out and their keys added to
        /// unmatchedSettingsColumns.
        /// </summary>
        public static string createGridFilterString(GridFilter filter, GridColumnCollection columns, ref StringCollection unmatchedSettingsColumns)
        {
            if (filter == null || filter.FilterItems == null) return "";
            if (unmatchedSettingsColumns == null) unmatchedSettingsColumns = new StringCollection();
            var matched = new System.Collections.Generic.List<GridFilterItem>();
            foreach (GridFilterItem item in filter.FilterItems)
            {
                GridColumn column = columns == null ? null : columns[item.UniqueID];
                if (column == null)
                {
                    unmatchedSettingsColumns.Add(item.UniqueID);
                    continue;
                }
                item.Datatype = column.Datatype;
                matched.Add(item);
            }
            string joiner = filter.LogicalOperator == FilterLogicalOperatorEnum.AND ? " AND " : " OR ";
            return string.Join(joiner, matched.Select(i => "(" + i.ToFilterString() + ")"));
        }
    }
}
