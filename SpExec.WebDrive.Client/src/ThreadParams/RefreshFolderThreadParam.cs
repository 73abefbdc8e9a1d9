namespace SpExec.WebDrive.Client.ThreadParams
{
    /// <summary>
    /// What a refresh of cloud folders is given: the folders (null for all of the user's
    /// folders), whether their subfolders are refreshed too, and whether errors are shown.
    /// </summary>
    public class RefreshFolderThreadParam : WebDriveThreadParamBase
    {
        public RefreshFolderThreadParam(string[] folderPaths, bool includeSubfolders, bool showErrors)
        {
            FolderPaths = folderPaths;
            IncludeSubfolders = includeSubfolders;
            ShowErrors = showErrors;
        }

        public string[] FolderPaths { get; private set; }

        public bool IncludeSubfolders { get; private set; }

        public bool ShowErrors { get; private set; }
    }
}
