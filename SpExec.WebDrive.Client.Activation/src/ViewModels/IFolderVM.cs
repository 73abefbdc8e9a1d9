namespace SpExec.WebDrive.Client.Activation.ViewModels
{
    /// <summary>
    /// A folder as the settings pages list it.
    /// </summary>
    public interface IFolderVM
    {
        string FolderTypeName { get; }

        string FriendlyName { get; }
    }
}
