using System;
using SpExec.WebDrive.Client.Interfaces;
using SpExec.WebDrive.Client.WebDriveServer;

namespace SpExec.WebDrive.Client.ViewModels
{
    /// <summary>
    /// Brings a cloud folder's local copy up to date with the server.
    /// </summary>
    public class RefreshFolderVM
    {
        private readonly IRefreshFolderView _view;

        public RefreshFolderVM(IRefreshFolderView view)
        {
            _view = view;
        }

        /// <summary>The account's folders that the background synchronisation refreshes.</summary>
        public WebDriveFolder[] GetFoldersForBackgroundSynchronization()
        {
            throw new NotImplementedException("W17: the cloud server connection is not joined yet.");
        }

        public RefreshFolderResultWithOperation RefreshFolder(WebDriveFolder folder, string folderName, int progressPercent)
        {
            throw new NotImplementedException("W17: the cloud server connection is not joined yet.");
        }
    }

    public enum RefreshFolderOperation
    {
        Completed,
        Interrupted,
    }

    /// <summary>What a folder refresh changed locally.</summary>
    public class RefreshFolderResult
    {
        public Guid FolderID { get; set; }

        public string[] DownloadedFiles { get; set; }

        public string[] DeletedFiles { get; set; }
    }

    public class RefreshFolderResultWithOperation
    {
        public RefreshFolderResult Result { get; set; }

        public RefreshFolderOperation Operation { get; set; }
    }
}
