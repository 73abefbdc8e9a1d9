namespace SpExec.WebDrive.Client.ViewModels.SingleDictationOperations
{
    /// <summary>
    /// The step of recording or transcribing a cloud dictation that is synchronised. The names
    /// the Worklist's callers use for a step name it again: starting is the check-out, a target
    /// that is only fetched is the simple check-out, an offline cancel is the cancel and a file
    /// recording ends as a finish.
    /// </summary>
    public enum RecordOrTranscribeDictationType
    {
        Start,
        CheckOut = Start,
        SimpleCheckOut,
        NotInteresting = SimpleCheckOut,
        Finish,
        FILE_RECORDING = Finish,
        FinishWithNewName,
        Cancel,
        OfflineCancel = Cancel,
        OfflineCancelAndPlaceToWorkLocalFolder = Cancel,
        Delete,
    }
}
