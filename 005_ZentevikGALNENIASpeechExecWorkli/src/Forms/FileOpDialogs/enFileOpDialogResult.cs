namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FileOpDialogs
{
    /// <summary>The answer to a file operation question (overwrite, ...).</summary>
    internal enum enFileOpDialogResult
    {
        NONE,
        YES,
        NO,
        YES_ALL,
        YES_TO_ALL = YES_ALL,
        NO_ALL,
        CANCEL
    }
}
