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

        /// <summary>
        /// The dictation serves the adaptation of a recognition profile (one of the Dra states).
        /// </summary>
        public static bool isAdaptationDictation(enDictationState state)
        {
            return state == enDictationState.PendingDra || state == enDictationState.FinishedDra
                || state == enDictationState.EditInProgressDra;
        }
    }
}
