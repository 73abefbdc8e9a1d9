namespace Zentevik.GALNENIA.SpeechExec.Common.Enums
{
    /// <summary>
    /// The file types a dictation's audio can have: the dictation formats and the media formats
    /// of ExtensionConstants.MediaExtensions. The Worklist grid shows and filters them by name.
    /// </summary>
    public enum MediaExtension
    {
        dss = 0,
        ds2 = 1,
        dra = 2,
        wav = 3,
        mp3 = 4,
        wma = 5,
        m4a = 6,
        aac = 7,
    }
}
