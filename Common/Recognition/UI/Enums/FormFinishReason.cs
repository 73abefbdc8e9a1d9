namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Enums
{
    /// <summary>
    /// How a recognition, correction or recorder window was closed. The workflow files name the
    /// same outcomes differently; those names share one value.
    /// </summary>
    public enum FormFinishReason
    {
        UNKNOWN = 0,
        NoChoice = UNKNOWN,
        FinishAsFinished = 1,
        FinishedWithSuccess = FinishAsFinished,
        HIDDEN = FinishAsFinished,
        CloseAsSuspended = 2,
        SUSPENDED = CloseAsSuspended,
        Canceled = 3,
        Cancel = Canceled,
        CLOSED = Canceled,
        EditingError = 4,
        PROBLEM = EditingError,
        FinishAsUndefined = 5,
        Abort = 6,
        AudioExtract = 7,
        PathChanged = 8,
    }
}
