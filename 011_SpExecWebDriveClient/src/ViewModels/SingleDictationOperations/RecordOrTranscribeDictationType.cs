namespace SpExec.WebDrive.Client.ViewModels.SingleDictationOperations
{
    /// <summary>
    /// The step of recording or transcribing a cloud dictation that is synchronised.
    /// </summary>
    public enum RecordOrTranscribeDictationType
    {
        NotInteresting,
        Start,
        CheckOut,
        SimpleCheckOut,
        Finish,
        FinishWithNewName,
        Cancel,
        OfflineCancel,
        OfflineCancelAndPlaceToWorkLocalFolder,
        Delete,
        FILE_RECORDING,
    }
}
