namespace Zentevik.GALNENIA.SpeechExec.Dictcontroller.Common
{
    /// <summary>
    /// Where a dictation of the adaptation folder stands in the adaptation.
    /// </summary>
    public enum DictAdaptationState
    {
        /// <summary>Waiting for adaptation.</summary>
        Pending = 0,
        /// <summary>Taken by a running adaptation; rolled back to Pending when it is cancelled.</summary>
        InProgress = 1,
        /// <summary>Every requested adaptation is done.</summary>
        Adapted = 2,
    }
}
