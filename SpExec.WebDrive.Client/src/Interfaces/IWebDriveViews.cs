namespace SpExec.WebDrive.Client.Interfaces
{
    /// <summary>The views of the single cloud operations: what each operation asks of the Worklist.</summary>
    public interface IAttachDetachDocumentView : IWebDriveViewBase
    {
        bool AttachDocument(string dictationFilePath);

        void DetachDocument(string dictationFilePath);
    }

    public interface IChangeDictationStateView : IWebDriveViewBase
    {
        void SetDictationState(string dictationFilePath);
    }

    public interface IDeleteDictationView : IWebDriveViewBase
    {
        DequeueForDeleteResult DequeueDictation(string dictationFilePath);

        void DeleteDictation(string dictationFilePath);
    }

    public interface IEditDictationPropertiesView : IWebDriveViewBase
    {
        string[] OpenedDictations { get; set; }

        void SetDictationPropertiesReadOnly();
    }

    public interface IRecordOrTranscribeDictationView : IWebDriveViewBase
    {
        bool SimplePlayerRequested { get; set; }

        bool IsCheckOutStopped { get; set; }
    }

    public interface IRefreshFolderView : IWebDriveViewBase
    {
        string[] GetXmlFilesInFolder(string path);

        /// <summary>Whether the refresh is asked to stop (its progress form is aborting).</summary>
        bool IsAborting { get; }
    }

    /// <summary>What taking a dictation out of the upload queue before deleting it gave.</summary>
    public enum DequeueForDeleteResult
    {
        DictNotInQueue,
        DictDequeued,
        DequeueError,
    }
}
