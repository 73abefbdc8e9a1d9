using System;

namespace Zentevik.GALNENIA.SpeechExec.Shared.Exceptions
{
    /// <summary>
    /// A state the program does not expect.
    /// </summary>
    public class ExInternalError : Exception
    {
        public ExInternalError(string message) : base(message)
        {
        }
    }
}
