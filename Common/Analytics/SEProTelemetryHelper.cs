/*
 * Builds the dictation data that usage events carry. GetTelemetryArguments fills an
 * SEProTelemetryArguments from a dictation's path, length and flags, and the string constants name
 * the events that carry it.
 */
using System.IO;

namespace Zentevik.GALNENIA.SpeechExec.Analytics
{
    /// <summary>Event names and the dictation data that the usage events carry.</summary>
    public static class SEProTelemetryHelper
    {
        public const string SEProTelemetryEvent_TranscriptionFinished = "TranscriptionFinished";
        public const string SEProTelemetryEvent_DeviceConnected = "DeviceConnected";

        /// <summary>
        /// The extension keeps its dot, so "C:\d\a.dss" gives ".dss", and a path without an
        /// extension gives an empty string. For a speech recognition dictation, the recognizer
        /// edition and version both read "unknown"; for any other dictation they are empty.
        /// </summary>
        public static SEProTelemetryArguments GetTelemetryArguments(string dictationPath, int dictationLength, bool isEncrypted, bool isSrDictation)
        {
            return new SEProTelemetryArguments
            {
                FileExtension = Path.GetExtension(dictationPath),
                DictationLength = dictationLength,
                IsEncrypted = isEncrypted,
                DragonNaturallySpeakingEdition = isSrDictation ? SEProTelemetryArguments.Unknown : "",
                DragonNaturallySpeakingVersion = isSrDictation ? SEProTelemetryArguments.Unknown : "",
            };
        }
    }

    /// <summary>The dictation data of a usage event.</summary>
    public class SEProTelemetryArguments
    {
        /// <summary>
        /// Written into the recognizer edition and version when those are not known.
        /// </summary>
        internal const string Unknown = "unknown";

        public string FileExtension { get; set; }
        public int DictationLength { get; set; }
        public bool IsEncrypted { get; set; }
        public string DragonNaturallySpeakingEdition { get; set; }
        public string DragonNaturallySpeakingVersion { get; set; }
    }

    public enum SEProTelemetryDictationType
    {
        ClassicRecording,
        SRDragonNaturallySpeaking,
        DragonOfflineSR,
    }
}
