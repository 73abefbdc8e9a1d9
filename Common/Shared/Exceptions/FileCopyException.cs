using Zentevik.GALNENIA.SpeechExec.Core.Exceptions;

namespace Zentevik.GALNENIA.SpeechExec.Shared.Exceptions
{
    /// <summary>
    /// A dictation could not be copied; carries the technical and the user's message.
    /// </summary>
    public class FileCopyException : SpeechExecLocalizedException
    {
        public FileCopyException(string message, string localizedMessage) : base(localizedMessage)
        {
            TechnicalMessage = message;
        }

        public string TechnicalMessage { get; }
    }
}
