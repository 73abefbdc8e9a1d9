namespace SpExec.WebDrive.Client
{
    /// <summary>
    /// How a failed log-in to the cloud is reported and whether the operation goes on.
    /// </summary>
    public enum ErrorHandlingType
    {
        Quiet,
        SilentErrorCallback,
        ReLogInAndContinue,
        ReLogInAndSkip,
        ShowAllMessagesAndKeepInWorkList,
    }
}
