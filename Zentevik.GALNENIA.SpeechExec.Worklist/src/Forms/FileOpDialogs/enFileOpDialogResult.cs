namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FileOpDialogs
{
    /// <summary>
    /// The answer to "overwrite the existing dictation?"; YES_ALL and YES_TO_ALL are one answer.
    /// </summary>
    internal enum enFileOpDialogResult
    {
        NONE = 0,
        YES = 1,
        YES_ALL = 2,
        YES_TO_ALL = YES_ALL,
        NO = 3,
        NO_ALL = 4,
        CANCEL = 5,
    }
}
