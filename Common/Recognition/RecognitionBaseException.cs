using System;

namespace Zentevik.GALNENIA.SpeechExec.Recognition
{
    /// <summary>
    /// An error of the recognition engine, with the text to show the user.
    /// </summary>
    public class RecognitionBaseException : Exception
    {
        public RecognitionBaseException(string localizedMessage, Exception innerException = null)
            : base(localizedMessage, innerException)
        {
            LocalizedMessage = localizedMessage;
        }

        public string LocalizedMessage { get; private set; }
    }

    /// <summary>
    /// A call into the recognition engine failed.
    /// </summary>
    public class DragonCallException : RecognitionBaseException
    {
        public DragonCallException(string localizedMessage, Exception innerException = null)
            : base(localizedMessage, innerException)
        {
        }
    }
}
