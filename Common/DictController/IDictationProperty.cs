namespace Zentevik.GALNENIA.SpeechExec.DictController
{
    /// <summary>
    /// The properties of a dictation.
    /// </summary>
    public interface IDictationProperty
    {
        /// <summary>
        /// Full path of the dictation's audio file.
        /// </summary>
        string DictationFileName { get; }

        string Author { get; }
    }
}
