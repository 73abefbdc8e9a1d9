using System.IO;

namespace Zentevik.GALNENIA.SpeechExec.Shared.Exceptions
{
    /// <summary>
    /// A dictation file (or its properties) is missing.
    /// </summary>
    public class ExFileNotFound : FileNotFoundException
    {
        public ExFileNotFound(string message, string fileName) : base(message, fileName)
        {
        }
    }
}
