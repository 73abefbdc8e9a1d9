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
    
        /// <summary>
        /// The dictation can go to the transcription service or the cloud recognition: it holds
        /// recorded audio and nobody has locked it.
        /// </summary>
        public static bool IsDictationEligibleForTSOrSpeechLiveSR(IDictationProperty dp)
        {
            return !dp.Locked && dp.DictationLength > 0;
        }

        /// <summary>
        /// The state lets the dictation go to the transcription service or the cloud
        /// recognition: it is recorded, nobody works on it and it serves no profile adaptation.
        /// </summary>
        public static bool IsDictationEligibleForTSOrSpeechLiveSRByState(enDictationState state)
        {
            return state != enDictationState.Undefined && state != enDictationState.Free
                && !isDictationInProgress(state) && !isAdaptationDictation(state);
        }
}
}
