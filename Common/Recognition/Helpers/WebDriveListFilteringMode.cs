namespace Zentevik.GALNENIA.SpeechExec.Recognition.Helpers
{
    /// <summary>
    /// Which downloaded cloud dictations go to the speech recognition queue: all, or those that
    /// match the queue filter.
    /// </summary>
    public enum WebDriveListFilteringMode
    {
        ALL = 0,
        FILTERED = 1,
    }
}
