using System;
using System.Collections.Generic;

namespace Zentevik.GALNENIA.SpeechExec.Core.Extensions
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Runs the action for each item in turn.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (T item in items)
            {
                action(item);
            }
        }
    }
}
