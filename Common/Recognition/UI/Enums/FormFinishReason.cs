namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Enums
{
    /// <summary>
    /// How the online recognition window was closed.
    /// </summary>
    public enum FormFinishReason
    {
        Abort,
        Cancel,
        AudioExtract,
        PathChanged,
    }
}
