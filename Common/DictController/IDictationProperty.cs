using System;

namespace Zentevik.GALNENIA.SpeechExec.DictController
{
    /// <summary>
    /// The properties of one dictation, kept in the ".xml" file beside its audio file. Every
    /// property, also the configured custom ones, is reachable by its identifier.
    /// </summary>
    public interface IDictationProperty
    {
        /// <summary>Full path of the audio file.</summary>
        string DictationFileName { get; }

        /// <summary>Full path of the properties file.</summary>
        string XMLFileName { get; }

        enDictationState State { get; set; }
        string Author { get; set; }
        string Worktype { get; set; }
        string Transcriptionist { get; set; }
        string LastUserName { get; set; }
        string DictationId { get; set; }
        DictationType DictationType { get; set; }
        int Priority { get; set; }
        bool Locked { get; set; }
        bool Encrypted { get; set; }
        bool IsSrDictation { get; set; }
        string SRInformation { get; set; }

        /// <summary>Length of the audio in milliseconds.</summary>
        int DictationLength { get; set; }

        DateTime CreationDateTime { get; set; }
        DateTime LastModificationDateTime { get; set; }
        int DictationPosition { get; set; }
        int TranscriptionPosition { get; set; }
        int CorrectionPosition { get; set; }
        int RecognitionPosition { get; set; }
        string MainDocumentFileName { get; set; }
        string SpecialInstructionFileName { get; set; }
        string RecordedWith { get; set; }
        string[] AttachedDocuments { get; set; }
        int[] SendNotifications { get; set; }
        bool AskForNotificationAttachments { get; set; }
        string NotificationReplyToAddresses { get; set; }
        int SELiveLastDictationErrorCode { get; set; }
        string SELiveLastDictationErrorText { get; set; }
        NumberOfSpeakers NumberOfSpeakers { get; set; }
        string SELiveSpeechRecLanguageCode6Char { get; set; }
        /// <summary>The configured properties (types, who must fill them).</summary>
        DictationPropertyConfiguration Configuration { get; }

        /// <summary>
        /// The value as its configured type (number, yes/no, date, text); null when not set.
        /// </summary>
        void GetCustomProperty(string propertyIdentifier, ref object value);

        /// <summary>
        /// As above when <paramref name="bTyped"/> is set, else the stored text.
        /// </summary>
        void GetCustomProperty(string propertyIdentifier, bool bTyped, ref object value);

        void SetCustomProperty(string propertyIdentifier, object value);

        /// <summary>
        /// Writes the properties to the dictation's properties file.
        /// </summary>
        void SaveDictationProperties();

        void SaveDictationProperties(enPropertySaveMode mode);
    }
}
