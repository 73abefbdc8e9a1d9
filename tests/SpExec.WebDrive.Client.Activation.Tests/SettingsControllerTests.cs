/*
 * Runs WebDriveSettingsController against an in-process WebDriveServer on a free loopback port,
 * with the program's user data in a fresh temporary folder. The constructor points the broker
 * address at that server and registers a ConnectionManager in ObjectFactory, which the controller
 * and the wizard then share. Dispose removes those registrations, disposes the server and deletes
 * the folder. Each test first creates accounts and folders on the server, then signs in through
 * UpdateSettingsSilently and checks the stored settings, the folder roles and the connection
 * state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Windows.Threading;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.Activation.ViewModels;
using SpExec.WebDrive.Client.Controllers;
using SpExec.WebDrive.Client.WebDriveServer;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Core;
using Server = global::WebDriveServer.WebDriveServer;

namespace SpExec.WebDrive.Client.Activation.Tests
{
    /// <summary>The WebDrive settings of an account signed in at the server stand-in.</summary>
    public class SettingsControllerTests : IDisposable
    {
        private readonly Server _Server;
        /// <summary>
        /// A new GUID per instance keeps each test's user data apart; xUnit builds a fresh instance
        /// for every test, so the constructor and Dispose run around each one.
        /// </summary>
        private readonly string _Dir = Path.Combine(Path.GetTempPath(), "wds" + Guid.NewGuid().ToString("N"));

        public SettingsControllerTests()
        {
            // Set before any controller is built, so settings written during a test land in the
            // folder that Dispose deletes.
            SpeechExecEnvironment.I.UserDataDirectory = _Dir;
            // Binding port 0 lets the operating system pick a free port; the listener is stopped
            // right after its number is read so the server can take that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            _Server = new Server("http://localhost:" + port + "/");
            _Server.Start();
            // Without this the controller would contact the broker address configured outside the
            // test rather than this server.
            AzureController.BrokerServerAddress = _Server.Address;
            ObjectFactory.RegisterInstance(new ConnectionManager());
        }

        public void Dispose()
        {
            ObjectFactory.UnregisterInstance(typeof(ConnectionManager));
            // Only the change-account test registers a controller, and unregistering it by type
            // here keeps that registration out of the next test.
            ObjectFactory.UnregisterInstance(typeof(WebDriveSettingsController));
            _Server.Dispose();
            if (Directory.Exists(_Dir))
            {
                Directory.Delete(_Dir, true);
            }
        }

        [Fact]
        public void UpdateSettingsSilently_TakesOverTheAccountAndItsFoldersInTheirRoles()
        {
            int subscription = _Server.AddAccount("author@example.com", "secret", "Practice");
            Guid author = _Server.AddFolder(subscription, "Dictations", 1, 1, true);
            Guid typing = _Server.AddFolder(subscription, "Transcription", 0, 2, true);
            Guid archive = _Server.AddFolder(subscription, "Archive", 5, 3, true);
            var controller = new WebDriveSettingsController();

            // A rejected password surfaces as a fault from the server and also leaves the shared
            // connection marked offline, as the next assertion checks.
            Assert.Throws<FaultException<ErrorHandling.GenericFaultDetail>>(() => controller.UpdateSettingsSilently(0, "author@example.com", Encryption.I.EncryptString("wrong")));
            Assert.True(ObjectFactory.GetInstance<ConnectionManager>().IsOffline);

            controller.UpdateSettingsSilently(0, "author@example.com", Encryption.I.EncryptString("secret"));
            Assert.False(ObjectFactory.GetInstance<ConnectionManager>().IsOffline);
            Assert.True(controller.IsWebDriveEnabled);
            Assert.Equal(subscription, controller.Settings.APPSETTINGS.GetSettingValue("WebDrive_SubscriptionId", -1));
            Assert.Equal("Practice", controller.Settings.APPSETTINGS.GetSettingValue("WebDrive_SubscriptionName"));
            // One LIVEFOLDERS row per server folder, three here.
            Assert.Equal(3, controller.Settings.LIVEFOLDERS.Rows.Count);

            string local = ObjectFactory.GetInstance<WebDriveUtility>().GetLocalPathForWebfolderId(subscription, typing);
            // Only the Transcription folder has the typing role, so the dictionary holds its name
            // mapped to the local path that WebDriveUtility derives from the subscription and the
            // folder id.
            Assert.Equal(new Dictionary<string, string> { { "Transcription", local } }, controller.GetSELiveFoldersForType(WebDriveFolderTypes.Typing));
            Assert.Equal(WebDriveFolderTypes.Typing, controller.GetSELiveFolderTypeForFolderID(typing));
            Assert.Equal(WebDriveFolderTypes.Archive, controller.GetSELiveFolderTypeForFolderID(archive));
            Assert.Equal(WebDriveFolderTypes.Generic, controller.GetSELiveFolderTypeForFolderID(author));
            // A role that no folder has yields an empty path rather than null or an exception.
            Assert.Equal("", controller.GetSELiveFolderPath(WebDriveFolderTypes.Finished));

            // Selecting the Dictations folder alone turns its role from Generic into Finished, so
            // the selection flag takes part in the role lookup.
            foreach (var row in controller.Settings.LIVEFOLDERS)
            {
                row.IsSelected = row.FolderID == author;
            }
            Assert.Equal(WebDriveFolderTypes.Finished, controller.GetSELiveFolderTypeForFolderID(author));
            // The pending-folder setting is a dictionary entry per subscription; once it names the
            // folder, Pending wins over the Finished role the selection gave it, and the Suspended
            // lookup then returns that same folder's local path.
            controller.Settings.APPSETTINGS.SetSettingDictionary("WebDrive_TranscribePendingFolder", subscription, author);
            Assert.Equal(WebDriveFolderTypes.Pending, controller.GetSELiveFolderTypeForFolderID(author));
            Assert.Equal(ObjectFactory.GetInstance<WebDriveUtility>().GetLocalPathForWebfolderId(subscription, author), controller.GetSELiveFolderPath(WebDriveFolderTypes.Suspended));

            // Signing in again re-reads the account from the server, yet the role chosen locally
            // survives: the folder is still Pending.
            controller.UpdateSettingsSilently(0, "author@example.com", Encryption.I.EncryptString("secret"));
            Assert.Equal(WebDriveFolderTypes.Pending, controller.GetSELiveFolderTypeForFolderID(author));
        }

        // Settings applied (the settings dialog's OK) are read back by the controller of the next start.
        [Fact]
        public void AppliedSettingsAreReadBackAfterARestart()
        {
            int subscription = _Server.AddAccount("author@example.com", "secret", "Practice");
            Guid typing = _Server.AddFolder(subscription, "Transcription", 0, 2, true);
            _Server.AddFolder(subscription, "Archive", 5, 3, true);
            var controller = new WebDriveSettingsController();
            controller.UpdateSettingsSilently(0, "author@example.com", Encryption.I.EncryptString("secret"));
            // The settings dialog's OK: the edited copy is applied.
            var edited = new DSAPPSETTINGS();
            edited.Merge(controller.Settings);
            edited.LIVEFOLDERS.Single(f => f.FolderID == typing).IsSelected = true;
            controller.LoadSettings(edited);

            // A new ConnectionManager replaces the signed-in one, so the second controller starts
            // as after a fresh program start and must find the account and the selection in what
            // LoadSettings stored.
            ObjectFactory.RegisterInstance(new ConnectionManager());
            var restarted = new WebDriveSettingsController();
            Assert.True(restarted.IsWebDriveEnabled);
            Assert.Equal(subscription, restarted.Settings.APPSETTINGS.GetSettingValue("WebDrive_SubscriptionId", -1));
            Assert.Equal(new[] { typing }, restarted.Settings.LIVEFOLDERS.Where(f => f.IsSelected).Select(f => f.FolderID));
            // The subscription name comes from the server on Connect, which shows the stored
            // credentials still sign in.
            ObjectFactory.GetInstance<ConnectionManager>().Connect();
            Assert.Equal("Practice", ObjectFactory.GetInstance<ConnectionManager>().SubscriptionName);
        }

        // The settings' "change account": the wizard signs in (a mistyped password first), then
        // Cancel; the program's connection stays online as the account of the settings.
        [Fact]
        public void ChangeAccountThenCancel_LeavesTheConnection()
        {
            int subscription = _Server.AddAccount("author@example.com", "secret", "Practice");
            _Server.AddFolder(subscription, "Dictations", 1, 1, true);
            _Server.AddAccount("other@example.com", "other", "Elsewhere");
            var controller = new WebDriveSettingsController();
            // Registered so the wizard and the rest of the program see this controller as the one
            // of the settings.
            ObjectFactory.RegisterInstance(controller);
            controller.UpdateSettingsSilently(0, "author@example.com", Encryption.I.EncryptString("secret"));

            // The wizard starts from the current account and the encrypted password as stored in
            // the settings; disposing it at the end of the using block plays the part of Cancel.
            using (var wizard = new ConfigurationWizardVM(UserRole.Author, "author@example.com", controller.Settings.APPSETTINGS.GetSettingValue("WebDrive_AccountPassword"), Dispatcher.CurrentDispatcher))
            {
                Assert.Throws<FaultException<ErrorHandling.GenericFaultDetail>>(() => wizard.SignIn("other@example.com", "wrong"));
                Assert.True(wizard.SignIn("other@example.com", "other"));
                // The new account lives only in the wizard's own settings copy.
                Assert.Equal("other@example.com", wizard.WebDriveSettings.APPSETTINGS.GetSettingValue("WebDrive_AccountName"));
            }

            // After Cancel the shared connection and the controller still hold the first account,
            // and the folders listed through the connection are those of that account's
            // subscription.
            var connection = ObjectFactory.GetInstance<ConnectionManager>();
            Assert.False(connection.IsOffline);
            Assert.Equal("author@example.com", connection.AccountName);
            Assert.Equal("Dictations", connection.Client.GetFolders().Single().FolderName);
            Assert.Equal("author@example.com", controller.Settings.APPSETTINGS.GetSettingValue("WebDrive_AccountName"));
        }

        // The server stand-in reads the credentials from the pack of UserAccount: the account, its
        // password and this machine's device.
        [Fact]
        public void SignInSendsTheCredentialsAsUserAccountPacksThem()
        {
            // The password contains the semicolon that UserAccount uses to separate the packed
            // fields; UpdateSettingsSilently throws on rejected credentials, so finishing without
            // a fault shows the server matched the whole password.
            _Server.AddAccount("author@example.com", "se;cret", "Practice");
            new WebDriveSettingsController().UpdateSettingsSilently(0, "author@example.com", Encryption.I.EncryptString("se;cret"));
            // A UserAccount built with any values yields this machine's DeviceId, which must equal
            // the one the server recorded at sign-in.
            Assert.Equal(new UserAccount(0, "", "", UserRole.Author).DeviceId, _Server.GetAccount("author@example.com").DeviceId);
        }
    }
}
