namespace SpExec.WebDrive.Client.ViewModels.SingleDictationOperations
{
    /// <summary>Whether a document is attached to a cloud dictation or detached from it.</summary>
    public enum DocumentOperationType
    {
        Attach,
        Detach,
    }
}
