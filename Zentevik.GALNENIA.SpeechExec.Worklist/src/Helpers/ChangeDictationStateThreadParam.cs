using Zentevik.GALNENIA.SpeechExec.DictController;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    /// <summary>
    /// What a change of the state of dictation files on a worker thread is given.
    /// </summary>
    internal class ChangeDictationStateThreadParam : FileListOperationThreadParam
    {
        internal enDictationState NewState { get; set; }

        /// <summary>Whether the playback position is set back to the start.</summary>
        internal bool ResetDictationPosition { get; set; }

        /// <summary>Whether the operation stops at the first cloud (SpeechDrive) error.</summary>
        internal bool ExitAtFirstSpeechDriveError { get; set; }
    }
}
