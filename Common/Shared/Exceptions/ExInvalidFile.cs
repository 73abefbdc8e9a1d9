using System;

namespace Zentevik.GALNENIA.SpeechExec.Shared.Exceptions
{
    /// <summary>
    /// A file of a kind the operation does not accept (e.g. a document type a dictation cannot hold).
    /// </summary>
    public class ExInvalidFile : Exception
    {
        public ExInvalidFile(string message) : base(message)
        {
        }
    }
}
