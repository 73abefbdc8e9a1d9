using Zentevik.GALNENIA.SpeechExec.Shared;

namespace Zentevik.GALNENIA.SpeechExec.DictController
{
    /// <summary>
    /// The definition of one dictation property as the dictation property configuration holds it.
    /// </summary>
    public interface IDictationPropertyInformation
    {
        string PropertyIdentifier { get; }

        string DisplayName { get; }

        enBasicTypes Type { get; }

        /// <summary>
        /// True for a property the configuration adds; false for one every dictation carries.
        /// </summary>
        bool CustomProperty { get; }

        bool EditableByAuthor { get; }

        bool EditableByTranscriptionist { get; }

        bool RequiredByAuthor { get; }

        bool RequiredByTranscriptionist { get; }

        /// <summary>
        /// The values of an enum or multi-enum property; null for the other types.
        /// </summary>
        IEnumDescription[] EnumValues { get; }
    }
}
