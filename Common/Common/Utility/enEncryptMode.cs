namespace Zentevik.GALNENIA.SpeechExec.Common.Utility
{
    /// <summary>
    /// How a dictation is encrypted: encrypt as it is, or convert first; the codec's encryption
    /// formats name the target format.
    /// </summary>
    public enum enEncryptMode
    {
        Encrypt = 0,
        Convert = 1,
        DMENC_FORMAT_WAV = 2,
        DMENC_FORMAT_DS2 = 3,
    }
}
