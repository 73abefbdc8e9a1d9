using Microsoft.Win32;

namespace SpExec.WebDrive.Client.Controllers
{
    /// <summary>
    /// The client's hold on the cloud service: the address of its broker server, which the
    /// connection and account creation talk to. Unless it is set, it is read (and kept) from the
    /// setting BrokerServerAddress of the WebDrive registry key (HKCU\Software\SpeechExec\WebDrive).
    /// </summary>
    public static class AzureController
    {
        private static string _brokerServerAddress;

        public static string BrokerServerAddress
        {
            get
            {
                if (_brokerServerAddress == null)
                {
                    using (var key = Registry.CurrentUser.OpenSubKey(@"Software\SpeechExec\WebDrive"))
                    {
                        _brokerServerAddress = key == null ? null : key.GetValue("BrokerServerAddress") as string;
                    }
                }
                return _brokerServerAddress;
            }
            set { _brokerServerAddress = value; }
        }
    }
}
