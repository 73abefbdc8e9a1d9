using System;
using System.Windows.Threading;
using Zentevik.GALNENIA.SpeechExec;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.WebDriveServer;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Core;

namespace SpExec.WebDrive.Client.Activation.ViewModels
{
    /// <summary>
    /// The WebDrive configuration wizard: it starts from a role and the stored credentials and,
    /// once an account is signed in (SignIn), holds that account's settings in WebDriveSettings
    /// (null until then).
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

        /// <summary>
        /// Signs the account in (asking first when it replaces the account signed in so far) and
        /// takes over its settings: the cloud switched on, its subscription and folders. Errors of
        /// the server or the network are thrown to the window.
        /// </summary>
        public bool SignIn(string email, string password)
        {
            Trace.LogEnter("ConfigurationWizardVM", "SignIn", "{0}", email);
            var settingsController = ObjectFactory.GetInstance<WebDriveSettingsController>();
            string currentUser = settingsController.Settings == null ? "" : settingsController.Settings.APPSETTINGS.GetSettingValue("WebDrive_AccountName");
            if (currentUser != "" && !String.Equals(currentUser, email, StringComparison.OrdinalIgnoreCase)
                && PreviewChangingUser != null && !PreviewChangingUser())
            {
                return false;
            }
            // The wizard's own controller and connection: the settings and the connection in use
            // stay until the settings the wizard made are applied.
            var connection = new Controllers.ConnectionManager();
            var wizardSettingsController = new WebDriveSettingsController(connection);
            wizardSettingsController.UpdateSettingsSilently(-1, email, Encryption.I.EncryptString(password));
            WebDriveSettings = wizardSettingsController.Settings;
            IsAccountSuspended = connection.IsSubscriptionSuspended;
            return true;
        }

        public void Dispose()
        {
            Trace.LogEnter("ConfigurationWizardVM", "Dispose");
            PreviewChangingUser = null;
            GetLoggedInUsersAccountID = null;
        }
    }
}
