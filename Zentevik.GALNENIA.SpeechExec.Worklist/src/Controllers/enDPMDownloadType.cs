namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// The device dictations are downloaded from.
    /// </summary>
    internal enum enDPMDownloadType
    {
        FromDPM = 0,
        FromSpeechAir = 1,
    }
}
