using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.Controllers;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Core;
using Server = global::WebDriveServer.WebDriveServer;

namespace SpExec.WebDrive.Client.Activation.Tests
{
    /// <summary>W17: the WebDrive settings of an account signed in at the server stand-in.</summary>
    public class SettingsControllerTests : IDisposable
    {
        private readonly Server _Server;

        public SettingsControllerTests()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            _Server = new Server("http://localhost:" + port + "/");
            _Server.Start();
            AzureController.BrokerServerAddress = _Server.Address;
            ObjectFactory.RegisterInstance(new ConnectionManager());
        }

        public void Dispose()
        {
            ObjectFactory.UnregisterInstance(typeof(ConnectionManager));
            _Server.Dispose();
        }

        [Fact]
        public void W17_UpdateSettingsSilently_TakesOverTheAccountAndItsFoldersInTheirRoles()
        {
            int subscription = _Server.AddAccount("author@example.com", "secret", "Practice");
            Guid author = _Server.AddFolder(subscription, "Dictations", 1, 1, true);
            Guid typing = _Server.AddFolder(subscription, "Transcription", 0, 2, true);
            Guid archive = _Server.AddFolder(subscription, "Archive", 5, 3, true);
            var controller = new WebDriveSettingsController();

            Assert.Throws<FaultException<ErrorHandling.GenericFaultDetail>>(() => controller.UpdateSettingsSilently(0, "author@example.com", Encryption.I.EncryptString("wrong")));
            Assert.True(ObjectFactory.GetInstance<ConnectionManager>().IsOffline);

            controller.UpdateSettingsSilently(0, "author@example.com", Encryption.I.EncryptString("secret"));
            Assert.False(ObjectFactory.GetInstance<ConnectionManager>().IsOffline);
            Assert.True(controller.IsWebDriveEnabled);
            Assert.Equal(subscription, controller.Settings.APPSETTINGS.GetSettingValue("WebDrive_SubscriptionId", -1));
            Assert.Equal("Practice", controller.Settings.APPSETTINGS.GetSettingValue("WebDrive_SubscriptionName"));
            Assert.Equal(3, controller.Settings.LIVEFOLDERS.Rows.Count);

            string local = ObjectFactory.GetInstance<WebDriveUtility>().GetLocalPathForWebfolderId(subscription, typing);
            Assert.Equal(new Dictionary<string, string> { { "Transcription", local } }, controller.GetSELiveFoldersForType(WebDriveFolderTypes.Typing));
            Assert.Equal(WebDriveFolderTypes.Typing, controller.GetSELiveFolderTypeForFolderID(typing));
            Assert.Equal(WebDriveFolderTypes.Archive, controller.GetSELiveFolderTypeForFolderID(archive));
            Assert.Equal(WebDriveFolderTypes.Generic, controller.GetSELiveFolderTypeForFolderID(author));
            Assert.Equal("", controller.GetSELiveFolderPath(WebDriveFolderTypes.Finished));

            foreach (var row in controller.Settings.LIVEFOLDERS)
            {
                row.IsSelected = row.FolderID == author;
            }
            Assert.Equal(WebDriveFolderTypes.Finished, controller.GetSELiveFolderTypeForFolderID(author));
            controller.Settings.APPSETTINGS.SetSettingDictionary("WebDrive_TranscribePendingFolder", subscription, author);
            Assert.Equal(WebDriveFolderTypes.Pending, controller.GetSELiveFolderTypeForFolderID(author));
            Assert.Equal(ObjectFactory.GetInstance<WebDriveUtility>().GetLocalPathForWebfolderId(subscription, author), controller.GetSELiveFolderPath(WebDriveFolderTypes.Suspended));

            controller.UpdateSettingsSilently(0, "author@example.com", Encryption.I.EncryptString("secret"));
            Assert.Equal(WebDriveFolderTypes.Pending, controller.GetSELiveFolderTypeForFolderID(author));
        }
    }
}
