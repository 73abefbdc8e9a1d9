namespace Zentevik.GALNENIA.SpeechExec.DPM.Enums
{
    /// <summary>
    /// Which dictations are downloaded from a SpeechAir recorder: all, or only those whose author
    /// matches the SpeechAir_DownloadFilterAuthorMatchValue setting.
    /// </summary>
    public enum enDownloadFilter
    {
        All = 0,
        AuthorMatch = 1,
    }
}
