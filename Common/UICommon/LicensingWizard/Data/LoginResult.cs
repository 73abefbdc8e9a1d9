namespace Zentevik.GALNENIA.SpeechExec.UICommon.LicensingWizard.Data
{
    /// <summary>
    /// The account that a successful licence logon in the licensing wizard returned.
    /// </summary>
    public class LoginResult
    {
        public string SpeechLiveAccountID { get; set; }
        public string SpeechLiveAccountName { get; set; }
        public string UserEmail { get; set; }
    }
}
