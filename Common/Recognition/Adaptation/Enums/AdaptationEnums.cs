using System;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Adaptation.Enums
{
    /// <summary>
    /// How an adaptation run ended.
    /// </summary>
    public enum AdaptationFinishReason
    {
        Completed = 0,
        UserCanceled = 1,
        Failed = 2,
        DragonCrashed = 3,
    }

    /// <summary>
    /// The adaptations a dictation asks for (flags: 3 asks for both). The Worklist's scheduling
    /// names the two adaptations VocabularyExtension and AcousticAdaptation.
    /// </summary>
    [Flags]
    public enum AdaptationMode
    {
        None = 0,
        AdaptationVocabularyExtension = 1,
        VocabularyExtension = AdaptationVocabularyExtension,
        AdaptationAcoustic = 2,
        AcousticAdaptation = AdaptationAcoustic,
    }

    /// <summary>
    /// The state of one step of an adaptation run.
    /// </summary>
    public enum AdaptationOperationState
    {
        Running = 0,
        Succeeded = 1,
        Failed = 2,
        UserCanceled = 3,
    }

    /// <summary>
    /// The steps of an adaptation run.
    /// </summary>
    public enum AdaptationOperation
    {
        CollectingUnknownWords = 0,
        PerformingModificationsOnDragonProfile = 1,
        AcousticAdaptation = 2,
    }

    /// <summary>
    /// What a progress window follows.
    /// </summary>
    public enum AdaptationProgressType
    {
        HotkeydCollect = 0,
        VocabularyExtension = 1,
        AcousticAdaptation = 2,
    }
}
