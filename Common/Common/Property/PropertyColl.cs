using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace Zentevik.GALNENIA.SpeechExec.Common.Property
{
    /// <summary>
    /// The properties a property list shows, in their order.
    /// </summary>
    public class PropertyColl : List<Property>
    {
        /// <summary>
        /// A copy ordered by the place of each property's identifier in the order list (properties
        /// not in it last, keeping their order).
        /// </summary>
        public PropertyColl getAsOrderedCollection(PropertyCollectionSortType sortType, StringCollection order)
        {
            List<string> ids = order.Cast<string>().ToList();
            IEnumerable<Property> sorted = this.OrderBy(p => ids.Contains(p.UniqueID) ? ids.IndexOf(p.UniqueID) : int.MaxValue);
            PropertyColl result = new PropertyColl();
            result.AddRange(sortType == PropertyCollectionSortType.PriorityDescending ? sorted.Reverse() : sorted);
            return result;
        }
    }
}
