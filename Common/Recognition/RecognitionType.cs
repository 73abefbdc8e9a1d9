namespace Zentevik.GALNENIA.SpeechExec.Recognition
{
    /// <summary>
    /// The kind of recognition running. The callers name "none" both None and NONE.
    /// </summary>
    public enum RecognitionType
    {
        None = 0,
        NONE = 0,
        Local,
        Offline,
        SimplifiedSR,
    }
}
