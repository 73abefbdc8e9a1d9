namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// When the worklist refreshes the dictations a file operation touches.
    /// </summary>
    internal enum enDictationRefreshMode
    {
        REFRESH_ONE_BY_ONE = 0,
        REFRESH_AT_END = 1,
    }
}
