using System;
using System.ComponentModel;
using System.Reflection;

namespace Zentevik.GALNENIA.SpeechExec.Core.Attributes
{
    /// <summary>
    /// Reads the (localizable) description of an enum value.
    /// </summary>
    public static class LocalizableDescriptionExtensions
    {
        /// <summary>The description of the value's field; the value's name when it has none.</summary>
        public static string GetLocalizedDescriptionForField(this Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            DescriptionAttribute attribute = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return attribute != null ? attribute.Description : value.ToString();
        }
    }
}
