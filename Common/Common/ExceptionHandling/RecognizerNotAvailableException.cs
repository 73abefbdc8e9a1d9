using System;

namespace Zentevik.GALNENIA.SpeechExec.Common.ExceptionHandling
{
    /// <summary>
    /// The speech recognizer stopped responding while an operation used it.
    /// </summary>
    public class RecognizerNotAvailableException : Exception
    {
        public RecognizerNotAvailableException(string message, Exception inner) : base(message, inner) { }
    }
}
