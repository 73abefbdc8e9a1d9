namespace Zentevik.GALNENIA.SpeechExec.DictController
{
    /// <summary>
    /// Rules on dictation states.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// Someone records, transcribes or corrects the dictation right now.
        /// </summary>
        public static bool isDictationInProgress(enDictationState state)
        {
            return state == enDictationState.EditInProgress || state == enDictationState.InProgress
                || state == enDictationState.SR_TRANSCRIBE || state == enDictationState.EditInProgressDra;
        }
    }
}
