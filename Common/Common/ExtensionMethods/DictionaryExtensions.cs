using System.Collections.Generic;
using System.Linq;

namespace Zentevik.GALNENIA.SpeechExec.Common.ExtensionMethods
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// All items of all array values, in key order.
        /// </summary>
        public static T[] GetArrayValues<TKey, T>(this Dictionary<TKey, T[]> dictionary)
        {
            return dictionary.Values.Where(v => v != null).SelectMany(v => v).ToArray();
        }
    }
}
