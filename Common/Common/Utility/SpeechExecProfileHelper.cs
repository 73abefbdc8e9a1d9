namespace Zentevik.GALNENIA.SpeechExec.Common.Utility
{
    /// <summary>
    /// Helpers around the user's program profile (the handlers name it by an alias only).
    /// </summary>
    public static class SpeechExecProfileHelper
    {
    }
}
