using System;

namespace SpExec.WebDrive.Client.WebDriveServer
{
    /// <summary>
    /// A folder of the cloud account as the server lists it.
    /// </summary>
    public class WebDriveFolder
    {
        public Guid FolderId { get; set; }

        public string FolderName { get; set; }

        public FolderType FolderType { get; set; }

        /// <summary>The folder's type for the signed-in user (a FolderTypeId value).</summary>
        public int FolderTypeForCurrentUser { get; set; }

        public bool IsOwnedByCurrentUser { get; set; }

        public string GetFriendlyName()
        {
            return FolderName;
        }
    }

    /// <summary>
    /// The kinds of cloud folders.
    /// </summary>
    public enum FolderType
    {
        WebDrive,
        WebDriveNewTranscription,
        WebDriveProcessor,
        SharedTranscription,
        SharedWrittenReports,
        Archive,
    }
}
