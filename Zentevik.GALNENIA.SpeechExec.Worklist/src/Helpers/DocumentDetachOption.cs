using Zentevik.GALNENIA.SpeechExec.DictController;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    /// <summary>
    /// What detaching the document of a dictation does: the state the dictation goes to (with the
    /// warning to show before) and whether it stops being a speech recognition dictation.
    /// </summary>
    internal class DocumentDetachOption : DictationStateOption
    {
        internal DocumentDetachOption(enDictationState destinationState, string warningMessage, bool removeIsSrDictation)
            : base(destinationState, warningMessage)
        {
            RemoveIsSrDictation = removeIsSrDictation;
        }

        internal enDictationState DestinationState => State;

        internal bool RemoveIsSrDictation { get; private set; }
    }
}
