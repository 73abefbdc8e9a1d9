using SpExec.WebDrive.Client.Activation.ClientSettings;
using Zentevik.GALNENIA.SpeechExec.Core;

namespace SpExec.WebDrive.Client.Activation.ClientState
{
    /// <summary>
    /// The state of the cloud client as a whole.
    /// </summary>
    public enum AggregatedClientState
    {
        NotConfigured,
        ClientStateStandalone,
        Unregistered,
        Registered,
        ValidSpeechLiveCredentialsAvailable,
        ValidDragonCredentialsAvailable,
        Disconnected,
        Offline,
        Online,
        WebDriveActive,
    }

    /// <summary>
    /// Tells the state of the cloud client from its settings: no settings - not configured;
    /// the cloud switched off - standalone; switched on - offline until a connection to the
    /// server is made.
    /// </summary>
    public class ClientStateController
    {
        public event System.Action<ClientStateChangedEventArgs> AggregatedClientStateChanged;

        public AggregatedClientState ClientState
        {
            get
            {
                var settingsController = ObjectFactory.GetInstance<WebDriveSettingsController>();
                if (settingsController.Settings == null)
                {
                    return AggregatedClientState.NotConfigured;
                }
                return settingsController.IsWebDriveEnabled ? AggregatedClientState.Offline : AggregatedClientState.ClientStateStandalone;
            }
        }
    }

    /// <summary>The state the cloud client changed to.</summary>
    public class ClientStateChangedEventArgs : System.EventArgs
    {
        public ClientStateChangedEventArgs(AggregatedClientState clientState)
        {
            ClientState = clientState;
        }

        public AggregatedClientState ClientState { get; private set; }
    }
}
