using System;
using System.ComponentModel;
using System.Reflection;

namespace Zentevik.GALNENIA.SpeechExec.Core.Attributes
{
    /// <summary>
    /// A description read from the static string property <c>resourceKey</c> of a strings class,
    /// so it follows the UI culture.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class LocalizableDescriptionAttribute : DescriptionAttribute
    {
        private readonly string _resourceKey;
        private readonly Type _resourceType;

        public LocalizableDescriptionAttribute(string resourceKey, Type resourceType)
        {
            _resourceKey = resourceKey;
            _resourceType = resourceType;
        }

        public override string Description
        {
            get
            {
                PropertyInfo property = _resourceType.GetProperty(_resourceKey, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                return property != null ? (string)property.GetValue(null, null) : _resourceKey;
            }
        }
    }
}
