using System;
using SpExec.WebDrive.Client.WebDriveServer;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;

namespace SpExec.WebDrive.Client.Controllers
{
    /// <summary>
    /// Whether the client is connected to the cloud server, and the connection itself. It is
    /// offline until Connect signs the account in at the broker server's address.
    /// </summary>
    public class ConnectionManager
    {
        private string _encryptedPassword;

        public bool IsOffline { get; private set; } = true;

        public string AccountName { get; private set; }

        /// <summary>The subscription the account signed in to; -1 before.</summary>
        public int SubscriptionId { get; private set; } = -1;

        public string SubscriptionName { get; private set; }

        public bool IsSubscriptionSuspended { get; private set; }

        /// <summary>The service client of the signed-in account; null while offline.</summary>
        public WebDriveServiceClient Client { get; private set; }

        /// <summary>The account to sign in with (its password encrypted); another account goes offline first.</summary>
        public void SetAccount(string accountName, string encryptedPassword)
        {
            Trace.LogEnter("ConnectionManager", "SetAccount", "{0}", accountName);
            if (accountName != AccountName || Decrypt(encryptedPassword) != Decrypt(_encryptedPassword))
            {
                Disconnect();
            }
            AccountName = accountName;
            _encryptedPassword = encryptedPassword;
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
            var client = new WebDriveServiceClient(AzureController.BrokerServerAddress, AccountName,
                Decrypt(_encryptedPassword));
            LoginResult login = client.Login();
            SubscriptionId = login.SubscriptionId;
            SubscriptionName = login.SubscriptionName;
            IsSubscriptionSuspended = login.IsSuspended;
            Client = client;
            IsOffline = false;
        }

        private static string Decrypt(string encryptedPassword)
        {
            return String.IsNullOrEmpty(encryptedPassword) ? "" : Encryption.I.DecryptString(encryptedPassword);
        }

        public void Disconnect()
        {
            Trace.LogEnter("ConnectionManager", "Disconnect");
            Client = null;
            IsOffline = true;
        }
    }
}
