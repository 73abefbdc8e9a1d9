using System;
using System.Windows.Threading;
using Zentevik.GALNENIA.SpeechExec;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.WebDriveServer;

namespace SpExec.WebDrive.Client.Activation.ViewModels
{
    /// <summary>
    /// The WebDrive configuration wizard: it starts from a role and the stored credentials and,
    /// once an account is signed in, holds that account's settings in WebDriveSettings (null
    /// until then).
    /// </summary>
    public class ConfigurationWizardVM : IDisposable
    {
        public ConfigurationWizardVM(UserRole userRole, string userName, string encryptedPassword, Dispatcher dispatcher)
        {
            Trace.LogEnter("ConfigurationWizardVM", "ConfigurationWizardVM");
            UserRole = userRole;
            UserName = userName;
            EncryptedPassword = encryptedPassword;
            Dispatcher = dispatcher;
        }

        /// <summary>Asked before the wizard signs in another user; false keeps the current one.</summary>
        public event Func<bool> PreviewChangingUser;

        /// <summary>Asks the host for the cloud account ID of the user logged in to the licence.</summary>
        public event Func<string> GetLoggedInUsersAccountID;

        public UserRole UserRole { get; private set; }

        public string UserName { get; private set; }

        public string EncryptedPassword { get; private set; }

        public Dispatcher Dispatcher { get; private set; }

        public DSAPPSETTINGS WebDriveSettings { get; private set; }

        public bool IsAccountSuspended { get; private set; }

        public void Dispose()
        {
            Trace.LogEnter("ConfigurationWizardVM", "Dispose");
            PreviewChangingUser = null;
            GetLoggedInUsersAccountID = null;
        }
    }
}
