using Zentevik.GALNENIA.SpeechExec.DictController;

namespace Zentevik.GALNENIA.SpeechExec.Global.Data
{
    /// <summary>
    /// A dictation known by its audio file, with the author it is adapted for.
    /// </summary>
    public class DictationFile : DictationProperty
    {
        public DictationFile(string dictationFileName, string author) : base(dictationFileName, null)
        {
            if (author != null)
            {
                Author = author;
            }
        }

        public override string ToString() => System.IO.Path.GetFileName(DictationFileName);
    }
}
