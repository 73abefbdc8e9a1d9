namespace Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.UploadQueue
{
    /// <summary>
    /// State of a dictation in the upload queue (stored as an int in the queue rows).
    /// </summary>
    public enum UploadState
    {
        Waiting,
        Uploading,
        Uploaded,
        InConflict,
        NotUploadedAndExistsOnServer,
    }

    /// <summary>
    /// What taking a dictation out of the upload queue gave.
    /// </summary>
    public enum DequeueResult
    {
        NotInQueue,
        Dequeued,
        CannotDequeueIsUploading,
        CannotDequeueIsUploaded,
        CannotDequeueIsInConflictState,
        ExistsOnServer,
    }

    /// <summary>
    /// Whether the user is warned before a running upload is cancelled, and which answer is the
    /// default.
    /// </summary>
    public enum UploadQueueCancelOption
    {
        DoNotShowWarning,
        ShowWarningWithYesAsDefault,
        ShowWarningWithNoAsDefault,
    }
}
