using System.Globalization;

namespace Zentevik.GALNENIA.SpeechExec.Common.Utility
{
    public static class NumberHelper
    {
        /// <summary>
        /// The number as file names and settings keep it, whatever the user's culture.
        /// </summary>
        public static string intToInnerString(int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
