using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Xml.Serialization;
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
        public GridFilter[] Filters { get; set; } = new GridFilter[0];

        public string DefaultFilterGuid { get; set; }

        public GridFilter QuickFilter { get; set; } = new GridFilter { Guid = "" };

        public GridFilter DefaultFilter
        {
            get { return GetFilterByGuid(DefaultFilterGuid); }
        }

        /// <summary>The saved filter, or the quick filter, of the guid; null if none.</summary>
        public GridFilter GetFilterByGuid(string guid)
        {
            if (guid != null && QuickFilter.Guid == guid) return QuickFilter;
            return Array.Find(Filters, f => f.Guid == guid);
        }

        /// <summary>Saves the filter (replacing the saved one of its guid) and makes it the default.</summary>
        public void AddOrUpdateUserFilter(GridFilter filter)
        {
            int index = Array.FindIndex(Filters, f => f.Guid == filter.Guid);
            if (index >= 0) Filters[index] = filter;
            else Filters = Filters.Concat(new[] { filter }).ToArray();
            DefaultFilterGuid = filter.Guid;
        }

        /// <summary>The list as XML in Base64, as the filters setting keeps it.</summary>
        public string ToBase64()
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(Serialize(this)));
        }

        /// <summary>The list kept by <see cref="ToBase64"/> (an empty list for an empty value).</summary>
        public static FilterList FromBase64(string value)
        {
            return string.IsNullOrEmpty(value) ? new FilterList() : Deserialize<FilterList>(Encoding.UTF8.GetString(Convert.FromBase64String(value)));
        }

        public static string Serialize<T>(T value)
        {
            using (StringWriter writer = new StringWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(writer, value);
                return writer.ToString();
            }
        }

        public static T Deserialize<T>(string xml)
        {
            using (StringReader reader = new StringReader(xml))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }

        /// <summary>Makes the filter the applied quick filter.</summary>
        public void ApplyQuickFilter(GridFilter filter)
        {
            QuickFilter = filter;
            DefaultFilterGuid = filter.Guid;
        }
    }
}
