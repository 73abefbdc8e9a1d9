using System;
using System.IO;
using SpeechRecognitionEngine;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;
using Zentevik.GALNENIA.SpeechExec.Recognition.Models;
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

        /// <summary>Opens the engine with the profile; false (LastException tells why) when it cannot.</summary>
        public static bool InitializeDragonWithProgress(DragonProfile profile, InitializingFor initializingFor)
        {
            try
            {
                SingletonManager.DragonWrapper.Open(profile);
                LastException = null;
                return true;
            }
            catch (DragonCallException ex)
            {
                LastException = ex;
                return false;
            }
        }

        /// <summary>Opens the engine for offline recognition; throws when it does not respond.</summary>
        public static void InitializeOfflineWithProgress()
        {
            if (!RecognitionEngine.Instance.Ping())
            {
                throw new DragonCallException(Resources.RecognitionErrorStrings.DRAGON_CALL_RESET);
            }
            SingletonManager.DragonEnvironment.RecognitionType = RecognitionType.Offline;
        }

        /// <summary>Opens a .dra session in the engine (to play or extract it).</summary>
        public static void OpenDraFileWithProgress(string draFilePath)
        {
            if (!DragonInitializeMarker.IsInitialized || !File.Exists(draFilePath))
            {
                throw new DragonCallException(Resources.RecognitionErrorStrings.DRAGON_CAN_NOT_OPEN_USER_ERROR);
            }
            OnlineRecognizerModel.I.DraFilePath = draFilePath;
        }

        public static bool DoesDictationHaveSpokenInstruction(string dictationFilePath)
        {
            string dictation, instructions;
            RecognitionEngine.SplitSpokenInstructions(File.ReadAllText(dictationFilePath), out dictation, out instructions);
            return instructions.Length > 0;
        }

        /// <summary>Writes the dictation without its spoken instructions and the instructions to the temp files.</summary>
        public static void SeparateSpokenInstructionsAsSpecialInstruction(SpokenInstructionSeparationEventArgs args, string tempDictationFilePath, string tempSpokenInstructionFilePath)
        {
            string dictation, instructions;
            RecognitionEngine.SplitSpokenInstructions(File.ReadAllText(args.DictationFilePath), out dictation, out instructions);
            args.IsDictationLengthNullAfterSeparation = dictation.Length == 0;
            if (args.IsDictationLengthNullAfterSeparation)
            {
                return;
            }
            File.WriteAllText(tempDictationFilePath, dictation);
            File.WriteAllText(tempSpokenInstructionFilePath, instructions);
        }
    }
}
