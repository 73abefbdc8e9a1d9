/*
 * A settable form of the property definition that IDictationPropertyInformation exposes read-only,
 * so configuration code can build and change definitions.
 */
using Zentevik.GALNENIA.SpeechExec.Shared;

namespace Zentevik.GALNENIA.SpeechExec.DictController
{
    /// <summary>
    /// An editable dictation property definition of the dictation property configuration.
    /// </summary>
    public class DictationPropertyInformation : IDictationPropertyInformation
    {
        public string PropertyIdentifier { get; set; }

        public string DisplayName { get; set; }

        public enBasicTypes Type { get; set; }

        public bool CustomProperty { get; set; }

        public bool EditableByAuthor { get; set; }

        public bool EditableByTranscriptionist { get; set; }

        public bool RequiredByAuthor { get; set; }

        public bool RequiredByTranscriptionist { get; set; }

        public IEnumDescription[] EnumValues { get; set; }

        /// <summary>
        /// Lists and combo boxes that show objects through ToString display the property's
        /// DisplayName.
        /// </summary>
        public override string ToString() => DisplayName;
    }
}
