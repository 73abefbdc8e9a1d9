using Zentevik.GALNENIA.SpeechExec.DictController;

namespace Zentevik.GALNENIA.SpeechExec.Global.Data
{
    /// <summary>
    /// A dictation known by its audio file and author.
    /// </summary>
    public class DictationFile : IDictationProperty
    {
        public DictationFile(string dictationFileName, string author)
        {
            DictationFileName = dictationFileName;
            Author = author;
        }

        public string DictationFileName { get; private set; }

        public string Author { get; private set; }

        public override string ToString() => System.IO.Path.GetFileName(DictationFileName);
    }
}
