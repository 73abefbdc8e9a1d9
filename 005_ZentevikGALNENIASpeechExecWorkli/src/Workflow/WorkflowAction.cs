namespace Zentevik.GALNENIA.SpeechExec.Worklist.Workflow
{
    /// <summary>
    /// What opening a dictation leads to: which window, or why none opens.
    /// </summary>
    internal enum WorkflowAction
    {
        None = 0,
        None_DictationUsedBySomeoneElse = 1,
        None_CannotFile = 2,
        Locked = 3,
        Recorder = 4,
        Player = 5,
        PlayerLimited = 6,
        SimplePlayer = 7,
        OnlineRecognizer = 8,
        CorrectionWindow = 9,
    }
}
