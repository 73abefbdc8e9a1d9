using System;
using SpExec.WebDrive.Client.WebDriveServer;
using Zentevik.GALNENIA.SpeechExec;

namespace SpExec.WebDrive.Client.Controllers
{
    /// <summary>
    /// Whether the client is connected to the cloud server, and the connection itself. It is
    /// offline until Connect signs the account in at the broker server's address.
    /// </summary>
    public class ConnectionManager
    {
        private string _credentials;

        public bool IsOffline { get; private set; } = true;

        public string AccountName { get; private set; }

        /// <summary>The subscription the account signed in to; -1 before.</summary>
        public int SubscriptionId { get; private set; } = -1;

        public string SubscriptionName { get; private set; }

        public bool IsSubscriptionSuspended { get; private set; }

        /// <summary>The service client of the signed-in account; null while offline.</summary>
        public WebDriveServiceClient Client { get; private set; }

        /// <summary>
        /// The account to sign in with, its credentials as the activation's UserAccount packs them
        /// (ToBase64); other credentials go offline first.
        /// </summary>
        public void SetAccount(string accountName, string credentials)
        {
            Trace.LogEnter("ConnectionManager", "SetAccount", "{0}", accountName);
            if (accountName != AccountName || credentials != _credentials)
            {
                Disconnect();
            }
            AccountName = accountName;
            _credentials = credentials;
        }

        /// <summary>
        /// Signs the account in unless it is online already. Throws what the server or the network
        /// answered when it cannot.
        /// </summary>
        public void Connect()
        {
            Trace.LogEnter("ConnectionManager", "Connect");
            if (!IsOffline)
            {
                return;
            }
            if (String.IsNullOrEmpty(AccountName) || String.IsNullOrEmpty(AzureController.BrokerServerAddress))
            {
                throw new InvalidOperationException(Properties.Resources.ErrorCouldNotConnectToSELiveServer);
            }
            var client = new WebDriveServiceClient(AzureController.BrokerServerAddress, _credentials);
            LoginResult login = client.Login();
            SubscriptionId = login.SubscriptionId;
            SubscriptionName = login.SubscriptionName;
            IsSubscriptionSuspended = login.IsSuspended;
            Client = client;
            IsOffline = false;
        }

        public void Disconnect()
        {
            Trace.LogEnter("ConnectionManager", "Disconnect");
            Client = null;
            IsOffline = true;
        }
    }
}
