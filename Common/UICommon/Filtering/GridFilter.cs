/*
 * Holds a filter as a guid, a name, a logical operator and an array of criteria, and renders it as
 * a DataView row filter by wrapping each criterion's expression in parentheses and joining them
 * with AND or OR. GridFilterManager builds filters and replaces a null criteria array with an
 * empty one. CriteriaEventArgs carries a criterion control for the CriteriaEventHandler delegate.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Filtering
{
    /// <summary>A named filter: criteria joined by AND or OR.</summary>
    [Serializable]
    public class GridFilter
    {
        public string Guid { get; set; }

        public string Name { get; set; }

        public FilterLogicalOperatorEnum LogicalOperator { get; set; }

        public GridFilterItem[] FilterItems { get; set; } = new GridFilterItem[0];

        /// <summary>The filter as a DataView row filter expression ("" without criteria).</summary>
        public string ToFilterString()
        {
            string joiner = LogicalOperator == FilterLogicalOperatorEnum.AND ? " AND " : " OR ";
            // Parentheses keep each criterion whole under the joiner: two items give "([A] = 'x')
            // OR ([B] > 3)", and no items give an empty string.
            return string.Join(joiner, FilterItems.Select(i => "(" + i.ToFilterString() + ")"));
        }
    }

    /// <summary>Creates filters.</summary>
    public static class GridFilterManager
    {
        public static GridFilter createGridFilter(FilterLogicalOperatorEnum logicalOperator, GridFilterItem[] items, string name, string guid)
        {
            return new GridFilter
            {
                LogicalOperator = logicalOperator,
                FilterItems = items ?? new GridFilterItem[0],
                Name = name,
                Guid = guid
            };
        }
    }

    public class CriteriaEventArgs : EventArgs
    {
        public CriteriaEventArgs(object criteria)
        {
            Criteria = criteria;
        }

        /// <summary>The criterion control that was added or removed.</summary>
        public object Criteria { get; private set; }
    }

    public delegate void CriteriaEventHandler(object sender, CriteriaEventArgs e);
}
