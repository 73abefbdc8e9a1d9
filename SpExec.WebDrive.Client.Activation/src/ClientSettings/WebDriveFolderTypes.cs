namespace SpExec.WebDrive.Client.Activation.ClientSettings
{
    /// <summary>
    /// The roles a cloud folder plays for the Worklist (which local folder it stands for).
    /// </summary>
    public enum WebDriveFolderTypes
    {
        Generic,
        Pending,
        Typing,
        Suspended,
        Finished,
        Archive,
    }
}
