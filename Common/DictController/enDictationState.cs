namespace Zentevik.GALNENIA.SpeechExec.DictController
{
    /// <summary>
    /// The workflow state of a dictation. The parts of the program name the states in several
    /// styles (workflow names, file-header names, list names); names of one state share its value.
    /// </summary>
    public enum enDictationState
    {
        Undefined = 0,
        UNDEFINED = Undefined,
        NotDefined = Undefined,
        DICT_STATE_UNKNOWN = Undefined,
        UNKNOWN = Undefined,

        /// <summary>New, not yet recorded.</summary>
        Free = 1,

        /// <summary>The author records or edits it.</summary>
        EditInProgress = 2,
        DR_RECORDING = EditInProgress,
        aarAuthorRecording = EditInProgress,
        Recording = EditInProgress,
        RECORDING = EditInProgress,
        DictationStateDictating = EditInProgress,
        lrcLocalRecording = EditInProgress,

        /// <summary>The author suspended it.</summary>
        DR_SUSPEND = 3,
        aarAuthorSuspended = DR_SUSPEND,
        stateSuspended = DR_SUSPEND,

        /// <summary>The author ended editing without sending it on.</summary>
        EditEnded = 4,

        /// <summary>Finished by the author, waiting for transcription.</summary>
        Pending = 5,
        DR_FINISH = Pending,
        aarAuthorFinished = Pending,
        FOR_TRANSCRIPTION = Pending,
        AssignedToTypist = Pending,
        Ready = Pending,
        stateTranscribed = Pending,

        /// <summary>Being transcribed.</summary>
        InProgress = 6,
        EP_RECORDING = InProgress,
        atrTransRecording = InProgress,
        Transcribing = InProgress,

        /// <summary>Transcription suspended.</summary>
        EP_SUSPEND = 7,
        atrTransSuspended = EP_SUSPEND,

        /// <summary>Transcribed.</summary>
        Finished = 8,
        EP_FINISH = Finished,
        atdTransDeliv = Finished,
        TRANSCRIBED = Finished,
        TRANSCRIPTION_COMPLETED = Finished,

        /// <summary>Finished by the author and sent to speech recognition.</summary>
        DR_SR_FINISH = 9,
        SUBMITTED_TO_RECOGNIZER = DR_SR_FINISH,
        STATE_REQVR = DR_SR_FINISH,

        /// <summary>Recognized, ready for correction.</summary>
        Recognized = 10,
        RECOGNIZED = Recognized,
        ccnCorrectionInitiated = Recognized,
        READY_FOR_EDITING = Recognized,
        stateSRComplete = Recognized,

        /// <summary>To be corrected.</summary>
        Corrected = 11,
        FOR_CORRECTION = Corrected,

        /// <summary>Being corrected.</summary>
        SR_TRANSCRIBE = 12,
        ccnCorrecting = SR_TRANSCRIBE,

        /// <summary>Correction suspended.</summary>
        EP_SR_SUSPEND = 13,
        ccnCorrectionSuspended = EP_SR_SUSPEND,
        stateSRSuspended = EP_SR_SUSPEND,

        CorrectionFinished = 14,
        DictationStateProofingFinished = CorrectionFinished,

        PendingDra = 16,
        FinishedDra = 17,
        EditInProgressDra = 18,

        ADMIN_DELIVER = 19,
        stateReadyForDeliver = ADMIN_DELIVER,
        ADMIN_SR_DELIVER = 20,
        stateArchived = 21,

        stateError = 22,
        Invalid = stateError,
        DS_Invalid = stateError,

        DS_ReadyForQueueInbox = 23,
        DS_ReadyForQueueOutbox = 24,

        /// <summary>Requested from the transcription service.</summary>
        STATE_REQTS = 25,
        OnlineDictated = 26,
        Canceled = 27,
        Erased = 28,
        ctyStandardAuthor = 29,
    }
}
