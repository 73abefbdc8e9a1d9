using System;

namespace Zentevik.GALNENIA.SpeechExec.Core.Exceptions
{
    /// <summary>
    /// An error whose message is already in the user's language and is shown as it is.
    /// </summary>
    public class SpeechExecLocalizedException : Exception
    {
        public SpeechExecLocalizedException(string localizedMessage) : base(localizedMessage)
        {
            LocalizedMessage = localizedMessage;
        }

        public SpeechExecLocalizedException(string localizedMessage, Exception innerException) : base(localizedMessage, innerException)
        {
            LocalizedMessage = localizedMessage;
        }

        /// <summary>An error with a message for the log and another for the user.</summary>
        protected SpeechExecLocalizedException(string message, string localizedMessage) : base(message)
        {
            LocalizedMessage = localizedMessage;
        }

        public string LocalizedMessage { get; }
    }
}
