namespace Zentevik.GALNENIA.SpeechExec.Recognition.Enums
{
    /// <summary>
    /// Why a dictation was not taken into the offline recognition queue.
    /// </summary>
    public enum RejectionCode
    {
        REJECTION_DICTATION_NOT_FOUND = 1,
        REJECTION_DICTATION_ALREADY_QUEUED = 2,
        REJECTION_DICTATION_IS_LOCKED = 3,
    }
}
