namespace Zentevik.GALNENIA.SpeechExec.Recognition.Enums
{
    /// <summary>
    /// State of the recognition engine as its callers see it.
    /// </summary>
    public enum RecognitionState
    {
        Unavailable,
        Play,
    }
}
