namespace Zentevik.GALNENIA.SpeechExec.Recognition.Enums
{
    /// <summary>
    /// The document a recognised dictation gets.
    /// </summary>
    public enum RecognizedDocumentFormat
    {
        SPEECH_EXEC = 0,
    }
}
