namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Helpers
{
    /// <summary>
    /// The tabs of the recognition queue panel.
    /// </summary>
    public enum RecognitionView
    {
        None,
        Active,
        Finished,
        Rejected,
        Adaptation,
    }
}
