namespace Zentevik.GALNENIA.SpeechExec.DictController
{
    /// <summary>
    /// Checks on dictation files beyond reading and writing them.
    /// </summary>
    public interface IDictationFileManagerExtension
    {
        /// <summary>Whether the DSS/DS2 file was made by one of the maker's own devices or programs.</summary>
        bool IsZentevikDssFile(string fileSpec);
    }
}
