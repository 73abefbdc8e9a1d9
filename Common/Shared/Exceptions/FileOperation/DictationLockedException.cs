using Zentevik.GALNENIA.SpeechExec.Core.Exceptions;

namespace Zentevik.GALNENIA.SpeechExec.Shared.Exceptions.FileOperation
{
    /// <summary>
    /// An operation on a dictation that is locked for the current user; the second text is shown
    /// to the user.
    /// </summary>
    public class DictationLockedException : SpeechExecLocalizedException
    {
        public DictationLockedException(string message, string localizedMessage) : base(message, localizedMessage)
        {
        }
    }
}
