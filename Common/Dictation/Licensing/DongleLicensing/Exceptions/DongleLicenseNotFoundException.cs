namespace Zentevik.GALNENIA.SpeechExec.Dictation.Licensing.DongleLicensing.Exceptions
{
    /// <summary>The connected smart key holds no licence for the requested application.</summary>
    public class DongleLicenseNotFoundException : DongleBaseException
    {
        public DongleLicenseNotFoundException(string appName, string serialNumber)
            : base(string.Format("The smart key {0} holds no licence for {1}.", serialNumber, appName))
        {
        }
    }
}
