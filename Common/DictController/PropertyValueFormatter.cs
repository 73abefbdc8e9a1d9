using System;
using System.Globalization;
using System.Linq;

namespace Zentevik.GALNENIA.SpeechExec.DictController
{
    /// <summary>
    /// The text of a property value as the user reads it: yes/no for flags, the local date and
    /// time, the text of an enum value.
    /// </summary>
    public class PropertyValueFormatter
    {
        private readonly string m_yes;
        private readonly string m_no;

        public PropertyValueFormatter(string yes, string no)
        {
            m_yes = yes;
            m_no = no;
        }

        public string Format(object value, IDictationPropertyInformation info)
        {
            if (value == null)
            {
                return "";
            }
            if (value is bool)
            {
                return (bool)value ? m_yes : m_no;
            }
            if (value is DateTime)
            {
                return ((DateTime)value).ToString("g", CultureInfo.CurrentCulture);
            }
            IEnumDescription description = value is int ? info?.EnumValues?.FirstOrDefault(e => e.Value == (int)value) : null;
            return description != null ? description.Identifier : Convert.ToString(value, CultureInfo.CurrentCulture);
        }
    }
}
