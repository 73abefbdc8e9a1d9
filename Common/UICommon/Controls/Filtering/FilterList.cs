using System.Collections.Generic;
using Zentevik.GALNENIA.SpeechExec.UICommon.Filtering;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Filtering
{
    /// <summary>How far an administrator locked the filters.</summary>
    public enum FilterLockType
    {
        None,
        Off = None,
        Full,
        All
    }

    /// <summary>
    /// The user's saved filters, the default one among them, and the quick filter that is
    /// applied without being saved.
    /// </summary>
    public class FilterList
    {
        public List<GridFilter> Filters { get; } = new List<GridFilter>();

        public string DefaultFilterGuid { get; set; }

        public GridFilter QuickFilter { get; private set; } = new GridFilter { Guid = "" };

        public GridFilter DefaultFilter
        {
            get { return GetFilterByGuid(DefaultFilterGuid); }
        }

        /// <summary>The saved filter, or the quick filter, of the guid; null if none.</summary>
        public GridFilter GetFilterByGuid(string guid)
        {
            if (guid != null && QuickFilter.Guid == guid) return QuickFilter;
            return Filters.Find(f => f.Guid == guid);
        }

        /// <summary>Saves the filter (replacing the saved one of its guid) and makes it the default.</summary>
        public void AddOrUpdateUserFilter(GridFilter filter)
        {
            int index = Filters.FindIndex(f => f.Guid == filter.Guid);
            if (index >= 0) Filters[index] = filter;
            else Filters.Add(filter);
            DefaultFilterGuid = filter.Guid;
        }

        /// <summary>Makes the filter the applied quick filter.</summary>
        public void ApplyQuickFilter(GridFilter filter)
        {
            QuickFilter = filter;
            DefaultFilterGuid = filter.Guid;
        }
    }
}
