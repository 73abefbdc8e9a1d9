namespace Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement
{
    /// <summary>
    /// The kind of folder in which a dictation was created, changed or deleted.
    /// </summary>
    internal enum ModifiedDictationFolderType
    {
        Other = 0,
        TranPendingFolder = 1,
        TypistTray = 2,
    }
}
