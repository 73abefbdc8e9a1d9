namespace SpExec.WebDrive.Client.WebDriveServer
{
    /// <summary>
    /// The role a user signs in to the WebDrive server with.
    /// </summary>
    public enum UserRole
    {
        Author = 0,
        Secretary = 1,
        Dictator = 2,
    }
}
