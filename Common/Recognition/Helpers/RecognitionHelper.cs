using System;
using SpeechRecognitionEngine;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Helpers
{
    /// <summary>
    /// Opening the recognition engine for online recognition, correction and playback, and what
    /// the windows of online recognition show.
    /// </summary>
    public static class RecognitionHelper
    {
        /// <summary>What the engine is opened for.</summary>
        public enum InitializingFor
        {
            None,
            Record,
            PlayingDictation,
        }

        /// <summary>The recognition engine's audio settings.</summary>
        public static EngineAudio SmAudio
        {
            get { return RecognitionEngine.Instance.Audio; }
        }

        public static bool IsOnlineRecognitionVisible { get; set; }

        public static bool IsRecognitionCorrectionVisible { get; set; }

        /// <summary>The last error of opening the engine; null after success.</summary>
        public static Exception LastException { get; set; }

        public static string ErrorLocalizedMessage
        {
            get { return LastException == null ? null : LastException.Message; }
        }

        public static bool InitializeDragonWithProgress(DragonProfile profile, InitializingFor initializingFor)
        {
            throw new NotImplementedException("W16: online recognition is not joined yet.");
        }

        public static void InitializeOfflineWithProgress()
        {
            throw new NotImplementedException("W16: the offline engine start with progress is not joined yet.");
        }

        public static void OpenDraFileWithProgress(string draFilePath)
        {
            throw new NotImplementedException("W16: correction of recognised dictations is not joined yet.");
        }

        public static bool DoesDictationHaveSpokenInstruction(string dictationFilePath)
        {
            throw new NotImplementedException("W16: spoken instruction separation is not joined yet.");
        }

        public static void SeparateSpokenInstructionsAsSpecialInstruction(SpokenInstructionSeparationEventArgs args, string tempDictationFilePath, string tempSpokenInstructionFilePath)
        {
            throw new NotImplementedException("W16: spoken instruction separation is not joined yet.");
        }
    }
}
