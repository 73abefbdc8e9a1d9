using System;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition
{
    /// <summary>
    /// The queue asks its host to split the spoken instructions off a dictation before it is
    /// recognised; the host answers with the separated temp files.
    /// </summary>
    public class SpokenInstructionSeparationEventArgs : EventArgs
    {
        public SpokenInstructionSeparationEventArgs(string dictationFilePath)
        {
            DictationFilePath = dictationFilePath;
        }

        public string DictationFilePath { get; private set; }

        /// <summary>Set when nothing but spoken instructions was in the dictation.</summary>
        public bool IsDictationLengthNullAfterSeparation { get; set; }

        public string TempDictationFilePath { get; set; }

        public string TempSpokenInstructionFilePath { get; set; }
    }
}
