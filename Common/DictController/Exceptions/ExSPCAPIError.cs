using System;

namespace Zentevik.GALNENIA.SpeechExec.DictController.Exceptions
{
    /// <summary>
    /// An error the dictation file library reports, with its result code.
    /// </summary>
    public class ExSPCAPIError : Exception
    {
        public ExSPCAPIError(string message, int hResult) : base(message)
        {
            HResult = hResult;
        }
    }
}
