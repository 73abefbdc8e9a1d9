namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.Workflow
{
    /// <summary>The window a dictation opens in, or why none opens.</summary>
    internal enum WorkflowAction
    {
        None,
        None_CannotFile,
        None_DictationUsedBySomeoneElse,
        Locked,
        Recorder,
        Player,
        PlayerLimited,
        SimplePlayer,
        OnlineRecognizer,
        CorrectionWindow,
    }
}
