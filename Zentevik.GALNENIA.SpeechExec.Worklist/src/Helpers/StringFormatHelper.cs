/*
 * Format replaces every "{key}" with its value, one key at a time in dictionary order, and a null
 * value becomes empty. The placeholder is escaped and each "$" doubled so the regex treats both
 * literally: "{cost}" with "5$" gives "5$".
 */
using System.Collections.Generic;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    /// <summary>
    /// Fills named placeholders ("{name}") of a text with the given values.
    /// </summary>
    internal class StringFormatHelper
    {
        internal string Format(string text, Dictionary<string, string> keyValuePairs, bool ignoreCase)
        {
            foreach (KeyValuePair<string, string> pair in keyValuePairs)
            {
                text = System.Text.RegularExpressions.Regex.Replace(text,
                    System.Text.RegularExpressions.Regex.Escape("{" + pair.Key + "}"),
                    (pair.Value ?? "").Replace("$", "$$"),
                    ignoreCase ? System.Text.RegularExpressions.RegexOptions.IgnoreCase : System.Text.RegularExpressions.RegexOptions.None);
            }
            return text;
        }
    }
}
