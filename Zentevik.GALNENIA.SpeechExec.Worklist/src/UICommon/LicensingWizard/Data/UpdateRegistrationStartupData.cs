using Zentevik.GALNENIA.SpeechExec.Common.UserSettings;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.LicensingWizard.Data
{
    /// <summary>What the licensing wizard starts with when it updates the registration data.</summary>
    public class UpdateRegistrationStartupData
    {
        public ProductName ProductName { get; set; }
        public string LoginEmail { get; set; }
        public string LoginPassword { get; set; }
        public ProxySettings ProxySettings { get; set; }
    }
}
