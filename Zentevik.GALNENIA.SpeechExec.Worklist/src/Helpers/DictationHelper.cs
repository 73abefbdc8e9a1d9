using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    /// <summary>
    /// The rules of the dictation states for the document operations.
    /// </summary>
    internal static class DictationHelper
    {
        /// <summary>
        /// What detaching the document does to a dictation in the given state: a transcribed
        /// dictation goes back to be transcribed, a recognized (or corrected) one loses its
        /// recognition and goes back to be transcribed too, both after a warning; any other state
        /// stays.
        /// </summary>
        internal static DocumentDetachOption GetDictationStateOptionForDocumentDetach(enDictationState state)
        {
            switch (state)
            {
                case enDictationState.Finished:
                case enDictationState.ADMIN_DELIVER:
                    return new DocumentDetachOption(enDictationState.Pending, WLStrings.MESSAGE_WARNING_DETACH_DOCUMENT_RESETS_TRANSCRIPTION, false);
                case enDictationState.Recognized:
                case enDictationState.Corrected:
                case enDictationState.SR_TRANSCRIBE:
                case enDictationState.EP_SR_SUSPEND:
                case enDictationState.CorrectionFinished:
                case enDictationState.ADMIN_SR_DELIVER:
                    return new DocumentDetachOption(enDictationState.Pending, WLStrings.MESSAGE_WARNING_DETACH_DOCUMENT_RESETS_RECOGNITION, true);
                default:
                    return new DocumentDetachOption(state, null, false);
            }
        }
    }
}
