using Zentevik.GALNENIA.SpeechExec.DictController;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// A mail that told the author about his dictation: which dictation, its state, and the
    /// attachments that may be saved into the receiving folder.
    /// </summary>
    internal class AuthorMailNotifParam
    {
        internal string DictationName;
        internal enDictationState DictationState;
        internal bool SaveAttachmentsEnabled;
        internal string ReceivingPath;
        internal string[] Attachments;
    }
}
