using System;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    /// <summary>Brings archived dictations back, and takes over (or recalls) dictations of others.</summary>
    internal static class DictUnarchiveHelper
    {
        internal static void UnarchiveDictation() { throw new NotImplementedException("W10: unarchive a dictation"); }

        internal static void TakeOverDictation(bool bRecallFromTranscription) { throw new NotImplementedException("W10: take over a dictation"); }
    }
}
