namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    /// <summary>How dictations left in the LocalWork folder are moved to their folders.</summary>
    internal enum SynchronizationType
    {
        Normal,
        AskBeforeMovingDictations,
        AlwaysShowFolderChoosingDialog
    }
}
