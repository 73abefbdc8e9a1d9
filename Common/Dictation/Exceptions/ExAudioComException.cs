using System;

namespace Zentevik.GALNENIA.SpeechExec.Dictation.Exceptions
{
    /// <summary>
    /// The audio device layer or the codec failed.
    /// </summary>
    public class ExAudioComException : Exception
    {
        public ExAudioComException(string message, Exception innerException = null) : base(message, innerException)
        {
        }
    }
}
