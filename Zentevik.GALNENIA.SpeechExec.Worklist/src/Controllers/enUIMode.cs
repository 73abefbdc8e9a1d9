namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// How the player/recorder window shows: full (standard) or compact.
    /// </summary>
    internal enum enUIMode
    {
        STANDARD_MODE = 0,
        COMPACT_MODE = 1,
    }
}
