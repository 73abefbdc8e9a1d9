using System;
using Zentevik.GALNENIA.SpeechExec.DictController;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    /// <summary>
    /// The rules of the dictation states for the document operations.
    /// </summary>
    internal static class DictationHelper
    {
        /// <summary>What detaching the document does to a dictation in the given state.</summary>
        internal static DocumentDetachOption GetDictationStateOptionForDocumentDetach(enDictationState state)
        {
            throw new NotImplementedException("W10: detach document");
        }
    }
}
