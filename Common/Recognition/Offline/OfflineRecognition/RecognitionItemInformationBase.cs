/*
 * Carries a refusal from Add: the path as given, a rejection code and a formatted message that
 * names the path.
 */
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition
{
    /// <summary>
    /// A dictation the queue did not take, with the reason.
    /// </summary>
    public class RecognitionItemInformationBase
    {
        /// <summary>
        /// Add returns an instance only when it refuses a dictation; a null result means the
        /// dictation was queued.
        /// </summary>
        public RecognitionItemInformationBase(string originalDictationPath, RejectionCode rejectionCode, string rejectionReason)
        {
            OriginalDictationPath = originalDictationPath;
            RejectionCode = rejectionCode;
            RejectionReason = rejectionReason;
        }

        public string OriginalDictationPath { get; private set; }

        public RejectionCode RejectionCode { get; private set; }

        public string RejectionReason { get; private set; }
    }
}
