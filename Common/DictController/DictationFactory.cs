namespace Zentevik.GALNENIA.SpeechExec.DictController
{
    /// <summary>
    /// Makes the dictation object for a dictation file on disk.
    /// </summary>
    public static class DictationFactory
    {
        public static NativeDictation CreateDictation(string dictationFileSpec)
        {
            return new NativeDictation(dictationFileSpec);
        }
    }
}
