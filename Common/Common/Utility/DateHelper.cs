using System;
using System.Globalization;

namespace Zentevik.GALNENIA.SpeechExec.Common.Utility
{
    /// <summary>
    /// Dates as the settings store them (one culture-independent text) and as the user reads them.
    /// </summary>
    public static class DateHelper
    {
        /// <summary>
        /// The short date pattern of the user's culture.
        /// </summary>
        public static string SystemShortDateFormat
        {
            get { return CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern; }
        }

        public static string dateTimeToInnerString(DateTime value)
        {
            return value.ToString("o", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The stored date; an empty or unreadable text gives the empty date.
        /// </summary>
        public static DateTime innerDateTimeStringToDateTime(string value)
        {
            DateTime result;
            return DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out result) ? result : DateTime.MinValue;
        }

        public static bool isEmptyDate(DateTime value)
        {
            return value == DateTime.MinValue;
        }

        public static string dateTimeToDisplayedDateTimeString(DateTime value)
        {
            return value.ToString("g", CultureInfo.CurrentCulture);
        }
    }
}
