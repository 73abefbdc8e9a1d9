namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition
{
    /// <summary>
    /// The state of a dictation in the offline recognition queue. The progress drawing names the
    /// moving states differently; those names share the values.
    /// </summary>
    public enum OfflineRecognitionState
    {
        Queued = 0,
        Converting = 1,
        Recognizing = 2,
        Finished = 3,
        Rejected = 4,
        Canceling = 5,
        Synchronizing = 6,
        Pending = Queued,
        Transferring = Synchronizing,
        Cancelling = Canceling,
        SigInProgress = Recognizing,
    }

    /// <summary>
    /// The state of the offline recognition queue as a whole. The Worklist names the running and
    /// the end states differently; those names share the values.
    /// </summary>
    public enum OfflineRecognitionQueueState
    {
        Ready,
        Processing,
        Idle,
        FinishedWithError,
        Aborting,
        Aborted,
        DragonCrashed,
        DragonNotFound,
        DragonInUse,
        Active = Processing,
        ActiveWithErrors = FinishedWithError,
        StoppedUser = Idle,
        StoppedAborted = Aborted,
        StoppedUnknown = DragonCrashed,
        StoppedNoDragon = DragonNotFound,
    }

    /// <summary>
    /// What a stop request does with the dictation being recognized; Cancel means no stop.
    /// </summary>
    public enum OfflineRecognitionQueueStopType
    {
        Cancel,
        Abort,
        Wait,
    }

    /// <summary>
    /// The queue views items are removed from.
    /// </summary>
    public enum OfflineRecognitionView
    {
        Active,
        Finished,
        Rejected,
    }
}
