using Zentevik.GALNENIA.SpeechExec.Dictation.Licensing.DongleLicensing;

namespace Zentevik.GALNENIA.SpeechExec.Dictation.Licensing
{
    /// <summary>
    /// The dictation's enterprise licensing: licences taken from a smart key.
    /// </summary>
    public class LicenseController
    {
        public DongleLicenseManager DongleLicenseManager { get; } = new DongleLicenseManager();
    }
}
