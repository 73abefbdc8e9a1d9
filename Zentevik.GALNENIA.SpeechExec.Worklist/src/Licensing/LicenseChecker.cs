using Zentevik.GALNENIA.SpeechExec.Common.Enums;
using Zentevik.GALNENIA.SpeechExec.UICommon.LicensingWizard.Data;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Licensing
{
    /// <summary>
    /// The licence logon of this session. Until the licensing wizard's logon succeeds it holds no
    /// licence type and no account, and the account texts are empty.
    /// </summary>
    internal class LicenseChecker
    {
        private readonly LoginResult _loginResult;

        private LicenseChecker(SpeechExecLicenseType licenseType, LoginResult loginResult)
        {
            LicenseType = licenseType;
            _loginResult = loginResult ?? new LoginResult();
        }

        internal static LicenseChecker I { get; private set; } = new LicenseChecker(SpeechExecLicenseType.None, null);

        /// <summary>Called after a successful logon with the licence type and the logon's account.</summary>
        internal static void Initialize(SpeechExecLicenseType licenseType, LoginResult loginResult)
        {
            Trace.LogEnter("LicenseChecker", "Initialize", "{0}", new object[] { licenseType });
            I = new LicenseChecker(licenseType, loginResult);
        }

        internal SpeechExecLicenseType LicenseType { get; private set; }

        internal string LoggedInSpeechLiveAccountID => _loginResult.SpeechLiveAccountID ?? "";

        internal string LoggedInSpeechLiveAccountName => _loginResult.SpeechLiveAccountName ?? "";

        internal string LoggedInUserEmail => _loginResult.UserEmail ?? "";
    }
}
