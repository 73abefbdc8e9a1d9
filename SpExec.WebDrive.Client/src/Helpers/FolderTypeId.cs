namespace SpExec.WebDrive.Client.Helpers
{
    /// <summary>
    /// The type a WebDrive folder has for the signed-in user.
    /// </summary>
    public enum FolderTypeId
    {
        Author = 1,
        Transcriptionist = 2,
        Archive = 3,
    }
}
