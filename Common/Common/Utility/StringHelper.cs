using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Zentevik.GALNENIA.SpeechExec.Common.Utility
{
    /// <summary>
    /// String checks and comparisons shared by the program's parts.
    /// </summary>
    public static class StringHelper
    {
        private static readonly Regex EmailRegex = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s.]+$", RegexOptions.CultureInvariant);

        /// <summary>True when the text is one address: local part, '@', and a domain with a dot.</summary>
        public static bool IsEmailFormat(string text)
        {
            return text != null && EmailRegex.IsMatch(text.Trim());
        }

        /// <summary>Compares two strings, ignoring case when asked; two nulls are equal.</summary>
        public static bool compare(this string first, string second, bool ignoreCase)
        {
            return string.Equals(first, second, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
        }

        /// <summary>Removes the characters a file name may not hold (or replaces them).</summary>
        public static string cleanFileNameString(string text, string replacement = "")
        {
            if (text == null)
            {
                return null;
            }
            foreach (char c in System.IO.Path.GetInvalidFileNameChars().Concat(new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }))
            {
                text = text.Replace(c.ToString(), replacement);
            }
            return text;
        }

        /// <summary>Adds the postfix to the text unless the text is empty.</summary>
        public static void addPostfixIfNotEmpty(ref string text, string postfix)
        {
            if (!string.IsNullOrEmpty(text))
            {
                text += postfix;
            }
        }

        /// <summary>
        /// The text as a portable recorder's database takes it: letters and digits only (others
        /// replaced), at most 20 characters.
        /// </summary>
        public static string getValidStringForDPM(string text, char replacement)
        {
            char[] chars = text.Select(c => c < 128 && char.IsLetterOrDigit(c) ? c : replacement).ToArray();
            return new string(chars, 0, Math.Min(chars.Length, 20));
        }
    }
}
