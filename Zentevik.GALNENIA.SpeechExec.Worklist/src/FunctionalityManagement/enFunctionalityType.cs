namespace Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement
{
    /// <summary>
    /// The kind of a functionality: a plain command, or one that steps an audio feature.
    /// </summary>
    internal enum enFunctionalityType
    {
        Standard = 0,
        Volume = 1,
        Speed = 2,
        Tone = 3,
        RecordingVolume = 4,
        AdaptivePlayback = 5,
    }
}
