/*
 * Builds, for one dictation, a map from each built-in and configured property identifier to the
 * text a user reads. One shared instance formats through a replaceable PropertyValueFormatter,
 * which gives "True"/"False" for flags until Initialize supplies other words.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zentevik.GALNENIA.SpeechExec.DictController
{
    /// <summary>
    /// The texts of all properties of a dictation (built-in and configured), keyed by property
    /// identifier, for templates and the recognition window.
    /// </summary>
    public class PropertyCollectionValueFormatter
    {
        public static PropertyCollectionValueFormatter I { get; } = new PropertyCollectionValueFormatter();

        private PropertyValueFormatter m_formatter = new PropertyValueFormatter(Boolean.TrueString, Boolean.FalseString);

        public void Initialize(PropertyValueFormatter formatter)
        {
            m_formatter = formatter;
        }

        public IDictionary<string, string> GetFormattedPropertyValues(DictationPropertyController controller, IDictationProperty dict)
        {
            DictationPropertyConfiguration configuration = controller.Configuration;
            Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string id in DictationProperty.BuiltInPropertyIdentifiers.Concat(configuration.Properties.Select(p => p.PropertyIdentifier)))
            {
                object value = null;
                // A typed read, so the formatter gets bools, dates and numbers rather than the
                // stored text.
                dict.GetCustomProperty(id, true, ref value);
                // The dictionary ignores case, so a configured identifier equal to a built-in one
                // overwrites that entry.
                values[id] = m_formatter.Format(value, configuration[id]);
            }
            return values;
        }
    }
}
