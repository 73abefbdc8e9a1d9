namespace Zentevik.GALNENIA.SpeechExec.Shared
{
    /// <summary>
    /// The format a dictation is recorded in: DSS standard play or DSS quality play.
    /// </summary>
    public enum enAudioFormat
    {
        DSS_SP = 0,
        DSS_QP = 1,
    }
}
