/*
 * Holds a dictation's properties as text in one case-insensitive dictionary. The dictionary is
 * loaded from the properties file beside the audio file at construction and written back only by
 * SaveDictationProperties. The typed properties and SetCustomProperty turn values into
 * invariant-culture text on write. Reads turn the text back through convert, using the configured
 * type of the identifier, else its built-in type, else text. A missing or unreadable value reads
 * as null through GetCustomProperty, and as 0, false, empty or DateTime.MinValue through the typed
 * getters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using Zentevik.GALNENIA.SpeechExec.Internal;
using Zentevik.GALNENIA.SpeechExec.Shared;

namespace Zentevik.GALNENIA.SpeechExec.DictController
{
    /// <summary>
    /// The properties of a dictation read from and written to its properties file
    /// ("&lt;audio file&gt;.xml"), typed by the dictation property configuration.
    /// </summary>
    public class DictationProperty : IDictationProperty
    {
        /// <summary>
        /// Appended to the dictation file name to name its properties file.
        /// </summary>
        public const string XML_EXTENSION = ".xml";

        /// <summary>
        /// The types of the properties every dictation carries (under the identifiers the
        /// dictation list columns use), for those the configuration does not define.
        /// </summary>
        private static readonly Dictionary<string, enBasicTypes> BuiltInTypes = new Dictionary<string, enBasicTypes>(StringComparer.OrdinalIgnoreCase)
        {
            { "Status", enBasicTypes.Int }, { "DictationType", enBasicTypes.Int }, { "Priority", enBasicTypes.Int },
            { "DictationLength", enBasicTypes.Int }, { "DictationPosition", enBasicTypes.Int }, { "TranscriptionPosition", enBasicTypes.Int },
            { "CorrectionPosition", enBasicTypes.Int }, { "RecognitionPosition", enBasicTypes.Int }, { "SELiveLastDictationErrorCode", enBasicTypes.Int }, { "NumberOfSpeakers", enBasicTypes.Int },
            { "Locked", enBasicTypes.Bool }, { "Encrypted", enBasicTypes.Bool }, { "IsSrDictation", enBasicTypes.Bool },
            { "AskForNotificationAttachments", enBasicTypes.Bool }, { "IsQueuedForRecognition", enBasicTypes.Bool },
            { "Author", enBasicTypes.String }, { "Worktype", enBasicTypes.String }, { "Transcriptionist", enBasicTypes.String },
            { "LastUserName", enBasicTypes.String }, { "DictationId", enBasicTypes.String }, { "MainDocumentFileName", enBasicTypes.String },
            { "SpecialInstructionFileName", enBasicTypes.String }, { "RecordedWith", enBasicTypes.String }, { "SRInformation", enBasicTypes.String }, { "CreationDateTime", enBasicTypes.DateTime }, { "LastModified", enBasicTypes.DateTime },
        };

        /// <summary>
        /// Keys compare ignoring case, so "author" and "Author" are one entry; values are text
        /// only, with dates in round-trip form and numbers and yes/no in invariant form.
        /// </summary>
        private readonly Dictionary<string, string> m_values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly DictationPropertyConfiguration m_configuration;

        /// <param name="dictationFileSpec">The audio file or its properties file.</param>
        /// <param name="configuration">Types the configured properties.</param>
        public DictationProperty(string dictationFileSpec, DictationPropertyConfiguration configuration)
        {
            // Without a configuration, every identifier is typed only through BuiltInTypes or as
            // text.
            m_configuration = configuration ?? new DictationPropertyConfiguration();
            // Accepts either file: "D1.dss.xml" and "D1.dss" both give DictationFileName "D1.dss"
            // and XMLFileName "D1.dss.xml"; the suffix check ignores case.
            DictationFileName = dictationFileSpec.EndsWith(XML_EXTENSION, StringComparison.OrdinalIgnoreCase)
                ? dictationFileSpec.Substring(0, dictationFileSpec.Length - XML_EXTENSION.Length)
                : dictationFileSpec;
            XMLFileName = DictationFileName + XML_EXTENSION;
            // Hands m_values to KeyValueXmlFile.load with the properties file name and the "ID"
            // attribute, the same attribute SaveDictationProperties passes when writing.
            KeyValueXmlFile.load(XMLFileName, "ID", m_values);
        }

        #region ---------------- Properties ----------------

        public string DictationFileName { get; }
        public string XMLFileName { get; }

        /// <summary>
        /// The state is stored as its number under "Status"; a missing value reads as 0 cast to
        /// enDictationState.
        /// </summary>
        public enDictationState State { get => (enDictationState)getInt("Status"); set => SetCustomProperty("Status", (int)value); }
        public string Author { get => getText("Author"); set => SetCustomProperty("Author", value); }
        public string Worktype { get => getText("Worktype"); set => SetCustomProperty("Worktype", value); }
        public string Transcriptionist { get => getText("Transcriptionist"); set => SetCustomProperty("Transcriptionist", value); }
        public string LastUserName { get => getText("LastUserName"); set => SetCustomProperty("LastUserName", value); }
        public string DictationId { get => getText("DictationId"); set => SetCustomProperty("DictationId", value); }
        public DictationType DictationType { get => (DictationType)getInt("DictationType"); set => SetCustomProperty("DictationType", (int)value); }
        public int Priority { get => getInt("Priority"); set => SetCustomProperty("Priority", value); }
        /// <summary>
        /// Written through Convert.ToString as "True" or "False"; Boolean.TryParse reads either
        /// case, and any other text reads as false.
        /// </summary>
        public bool Locked { get => getBool("Locked"); set => SetCustomProperty("Locked", value); }
        public bool Encrypted { get => getBool("Encrypted"); set => SetCustomProperty("Encrypted", value); }
        public bool IsSrDictation { get => getBool("IsSrDictation"); set => SetCustomProperty("IsSrDictation", value); }
        public string SRInformation { get => getText("SRInformation"); set => SetCustomProperty("SRInformation", value); }
        public int DictationLength { get => getInt("DictationLength"); set => SetCustomProperty("DictationLength", value); }
        /// <summary>
        /// Written in the "o" round-trip format and read with RoundtripKind, so the DateTimeKind
        /// survives a save; a missing value gives DateTime.MinValue.
        /// </summary>
        public DateTime CreationDateTime { get => getDate("CreationDateTime"); set => SetCustomProperty("CreationDateTime", value); }
        /// <summary>
        /// Kept under "LastModified", the key in the built-in type list, not under the property's
        /// own name.
        /// </summary>
        public DateTime LastModificationDateTime { get => getDate("LastModified"); set => SetCustomProperty("LastModified", value); }
        public int DictationPosition { get => getInt("DictationPosition"); set => SetCustomProperty("DictationPosition", value); }
        public int TranscriptionPosition { get => getInt("TranscriptionPosition"); set => SetCustomProperty("TranscriptionPosition", value); }
        public int CorrectionPosition { get => getInt("CorrectionPosition"); set => SetCustomProperty("CorrectionPosition", value); }
        public int RecognitionPosition { get => getInt("RecognitionPosition"); set => SetCustomProperty("RecognitionPosition", value); }
        public string MainDocumentFileName { get => getText("MainDocumentFileName"); set => SetCustomProperty("MainDocumentFileName", value); }
        public string SpecialInstructionFileName { get => getText("SpecialInstructionFileName"); set => SetCustomProperty("SpecialInstructionFileName", value); }
        public string RecordedWith { get => getText("RecordedWith"); set => SetCustomProperty("RecordedWith", value); }
        public bool AskForNotificationAttachments { get => getBool("AskForNotificationAttachments"); set => SetCustomProperty("AskForNotificationAttachments", value); }
        /// <summary>
        /// This and the other identifiers missing from BuiltInTypes are typed as text by
        /// GetCustomProperty unless the configuration defines them.
        /// </summary>
        public string NotificationReplyToAddresses { get => getText("NotificationReplyToAddresses"); set => SetCustomProperty("NotificationReplyToAddresses", value); }
        public int SELiveLastDictationErrorCode { get => getInt("SELiveLastDictationErrorCode"); set => SetCustomProperty("SELiveLastDictationErrorCode", value); }
        public string SELiveLastDictationErrorText { get => getText("SELiveLastDictationErrorText"); set => SetCustomProperty("SELiveLastDictationErrorText", value); }
        /// <summary>
        /// Stored as its number; a number with no matching member is cast through unchanged.
        /// </summary>
        public NumberOfSpeakers NumberOfSpeakers { get => (NumberOfSpeakers)getInt("NumberOfSpeakers"); set => SetCustomProperty("NumberOfSpeakers", (int)value); }
        public DictationPropertyConfiguration Configuration => m_configuration;
        public string SELiveSpeechRecLanguageCode6Char { get => getText("SELiveSpeechRecLanguageCode6Char"); set => SetCustomProperty("SELiveSpeechRecLanguageCode6Char", value); }

        /// <summary>Stored as the names separated by "|".</summary>
        public string[] AttachedDocuments
        {
            // Empty entries are dropped: "a.doc||b.doc" gives two names, and a missing value gives
            // an empty array. A name that itself contains "|" comes back split in two.
            get => getText("AttachedDocuments").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            // A null array is stored as the empty string.
            set => SetCustomProperty("AttachedDocuments", String.Join("|", value ?? new string[0]));
        }

        /// <summary>Stored as the numbers separated by ",".</summary>
        public int[] SendNotifications
        {
            // "3,,7" gives {3, 7}; an entry that is not an invariant integer makes Int32.Parse
            // throw FormatException.
            get => getText("SendNotifications").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => Int32.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            set => SetCustomProperty("SendNotifications", String.Join(",", (value ?? new int[0]).Select(i => i.ToString(CultureInfo.InvariantCulture))));
        }

        #endregion

        #region ---------------- Methods ----------------

        /// <summary>
        /// The value comes back converted to its configured or built-in type.
        /// </summary>
        public void GetCustomProperty(string propertyIdentifier, ref object value)
        {
            GetCustomProperty(propertyIdentifier, true, ref value);
        }

        public void GetCustomProperty(string propertyIdentifier, bool bTyped, ref object value)
        {
            string text;
            if (!m_values.TryGetValue(propertyIdentifier, out text))
            {
                // A missing identifier gives null, as does a stored value that convert cannot
                // read, so null does not tell the two apart.
                value = null;
                return;
            }
            // An untyped read gives the stored text unchanged.
            value = bTyped ? convert(text, typeOf(propertyIdentifier)) : text;
        }

        /// <summary>
        /// Changes only the in-memory value; nothing reaches the file until SaveDictationProperties
        /// runs.
        /// </summary>
        public void SetCustomProperty(string propertyIdentifier, object value)
        {
            string text;
            if (value == null)
            {
                // Null is stored as the empty string, so the identifier then exists, but typed
                // reads of Int, Bool or DateTime give null.
                text = "";
            }
            else if (value is DateTime)
            {
                // Round-trip format, so the RoundtripKind parse in convert gives back the same
                // instant and kind.
                text = ((DateTime)value).ToString("o", CultureInfo.InvariantCulture);
            }
            else
            {
                // Invariant culture keeps numbers readable by convert in any user culture. An enum
                // value passed boxed is stored by its name, so an Int read of it gives null; the
                // typed setters cast to int first for this reason.
                text = Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            m_values[propertyIdentifier] = text;
        }

        /// <summary>
        /// Both modes write all values: the file holds every property of the dictation.
        /// </summary>
        public void SaveDictationProperties(enPropertySaveMode mode)
        {
            SaveDictationProperties();
        }

        public void SaveDictationProperties()
        {
            // Writes all entries of m_values, including any set to empty text.
            KeyValueXmlFile.save(XMLFileName, "DictationProperties", "Property", "ID", m_values);
        }

        /// <summary>
        /// The configured type of the property, else its built-in type, else text.
        /// </summary>
        public static enBasicTypes typeOf(string propertyIdentifier, DictationPropertyConfiguration configuration)
        {
            // The configuration is checked first, so configuring a built-in identifier such as
            // "Priority" as String makes typed reads return text. The configuration must not be
            // null; the instance overload passes the one fixed in the constructor.
            DictationPropertyInformation info = configuration[propertyIdentifier];
            if (info != null)
            {
                return info.Type;
            }
            enBasicTypes type;
            // With an empty configuration, "Locked" gives Bool and "NotificationReplyToAddresses"
            // gives String.
            return BuiltInTypes.TryGetValue(propertyIdentifier, out type) ? type : enBasicTypes.String;
        }

        /// <summary>
        /// The identifiers of the built-in properties.
        /// </summary>
        public static IEnumerable<string> BuiltInPropertyIdentifiers => BuiltInTypes.Keys;

        /// <summary>
        /// The identifiers of the properties this dictation holds.
        /// </summary>
        public IEnumerable<string> PropertyIdentifiers => m_values.Keys;

        private enBasicTypes typeOf(string propertyIdentifier) => typeOf(propertyIdentifier, m_configuration);

        /// <summary>
        /// Numbers and enum values as int, yes/no as bool, dates as DateTime, the rest (also the
        /// multi-enum value list) as text; an empty or unreadable value gives null.
        /// </summary>
        public static object convert(string text, enBasicTypes type)
        {
            switch (type)
            {
                case enBasicTypes.Int:
                case enBasicTypes.ENUM:
                    int number;
                    // NumberStyles.Integer allows surrounding spaces and a sign, so " -5 " gives
                    // -5, while "4.5", "" and values beyond the range of int give null; ENUM
                    // values are stored as numbers and parse the same way.
                    return Int32.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) ? (object)number : null;
                case enBasicTypes.Bool:
                    bool flag;
                    // Accepts "True" or "false" in any case; "1" or "yes" give null.
                    return Boolean.TryParse(text, out flag) ? (object)flag : null;
                case enBasicTypes.DateTime:
                    DateTime date;
                    // RoundtripKind keeps the kind that the "o" format wrote.
                    return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out date) ? (object)date : null;
                default:
                    // String, MULTIENUM and the other types return the text as it is, even when
                    // empty.
                    return text;
            }
        }

        private string getText(string propertyIdentifier)
        {
            string text;
            // A missing identifier reads as empty text, which each typed getter then turns into
            // its default.
            return m_values.TryGetValue(propertyIdentifier, out text) ? text : "";
        }

        /// <summary>
        /// convert gives a boxed int or null, so the cast to int? falls back to 0 for a missing or
        /// unreadable value.
        /// </summary>
        private int getInt(string propertyIdentifier) => (int?)convert(getText(propertyIdentifier), enBasicTypes.Int) ?? 0;

        private bool getBool(string propertyIdentifier) => (bool?)convert(getText(propertyIdentifier), enBasicTypes.Bool) ?? false;

        /// <summary>
        /// A missing or unreadable date gives DateTime.MinValue.
        /// </summary>
        private DateTime getDate(string propertyIdentifier) => (DateTime?)convert(getText(propertyIdentifier), enBasicTypes.DateTime) ?? DateTime.MinValue;

        #endregion
    }
}
