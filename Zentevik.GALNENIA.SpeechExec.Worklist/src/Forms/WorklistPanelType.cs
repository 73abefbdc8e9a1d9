namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
    /// <summary>The dockable panes of the main window; a pane's key is the member's name.</summary>
    internal enum WorklistPanelType
    {
        FolderTree,
        DevicesTree,
        Filter,
        SpeechRecognition,
        UploadQueue
    }
}
