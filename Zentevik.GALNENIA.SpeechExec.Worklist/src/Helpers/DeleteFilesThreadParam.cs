namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    /// <summary>
    /// What a deletion of dictation files on a worker thread is given.
    /// </summary>
    internal class DeleteFilesThreadParam : FileListOperationThreadParam
    {
        internal bool DeleteToRecycleBin { get; set; }
    }
}
