namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Enums
{
    /// <summary>
    /// Cursor position in the online recognition window (the Worklist names it only).
    /// </summary>
    public enum RecognitionPosition
    {
    }
}
