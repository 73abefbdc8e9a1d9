namespace Zentevik.GALNENIA.SpeechExec.Dictation.Licensing.DongleLicensing
{
    /// <summary>
    /// The licences a smart key can hold; the value is the key's licence slot.
    /// </summary>
    public enum DongleLicenseId
    {
        None = 0,
        DictateLicense = 1,
        ProTranscribeLicense = 2,
        SERecorderLicense = 3
    }
}
