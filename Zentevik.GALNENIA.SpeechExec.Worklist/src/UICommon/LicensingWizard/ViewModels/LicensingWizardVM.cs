using System;
using SpExec.Core.UI.Wpf.Windows;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;
using Zentevik.GALNENIA.SpeechExec.Common.UserSettings;
using Zentevik.GALNENIA.SpeechExec.UICommon.LicensingWizard.Data;
using Zentevik.GALNENIA.SpeechExec.UICommon.LicensingWizard.Enums;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.LicensingWizard.ViewModels
{
    /// <summary>
    /// The licensing wizard's view model: its start data, what the user chose, and the callbacks
    /// through which the program does the licensing work.
    /// </summary>
    public class LicensingWizardVM
    {
        public LicensingWizardVM(LicensingWizardStartupData startupData)
        {
            StartupData = startupData;
            ProductKey = startupData.ProductKey;
            LoginPageVM = new LoginPageVM(startupData);
        }

        public LicensingWizardStartupData StartupData { get; }

        public LoginPageVM LoginPageVM { get; }

        public LicensingOperationType OperationType { get; set; }

        public string ProductKey { get; set; }

        public Func<string, ProductName, ProductKeyValidationResult> ValidateProductKey { get; set; }
        public Action ActivateTrialLicense { get; set; }
        public Func<string, string> CreateActivationRequest { get; set; }
        public Action<SpeechExecLicenseType, LoginResult> AfterLogin { get; set; }
        public Func<string> CreateSpeechLiveAccount { get; set; }
        public Action ResetPassword { get; set; }
        public Func<WndBase, bool, ProxySettings> ShowProxySettings { get; set; }
        public Func<bool> ObtainProxyServerUsage { get; set; }
        public Action ReinitializeAzureController { get; set; }
    }

    /// <summary>The logon page: licence type, e-mail, password and automatic logon.</summary>
    public class LoginPageVM
    {
        public LoginPageVM(LicensingWizardStartupData startupData)
        {
            SelectedLicenseType = startupData.LicenseType;
            EmailAddress = new LoginField { Value = startupData.LoginEmail };
            Password = new LoginField { Value = startupData.LoginPassword };
            AutoLogin = startupData.IsAutoLoginEnabled;
        }

        public SpeechExecLicenseType SelectedLicenseType { get; set; }
        public LoginField EmailAddress { get; }
        public LoginField Password { get; }
        public bool AutoLogin { get; set; }
    }

    /// <summary>An input field of the logon page.</summary>
    public class LoginField
    {
        public string Value { get; set; }
    }
}
