using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.Controllers;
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
    /// Tells the state of the cloud client from its settings and its connection: no settings -
    /// not configured; the cloud switched off - standalone; switched on - offline until a
    /// connection to the server is made, online once connected, and WebDrive active once the
    /// cloud folders were refreshed on that connection. Each change is told by
    /// AggregatedClientStateChanged when UpdateClientState finds it.
    /// </summary>
    public class ClientStateController
    {
        private AggregatedClientState? _lastState;
        private bool _foldersRefreshed;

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
                if (!settingsController.IsWebDriveEnabled)
                {
                    return AggregatedClientState.ClientStateStandalone;
                }
                if (ObjectFactory.GetInstance<ConnectionManager>().IsOffline)
                {
                    return AggregatedClientState.Offline;
                }
                return _foldersRefreshed ? AggregatedClientState.WebDriveActive : AggregatedClientState.Online;
            }
        }

        /// <summary>
        /// Takes in what changed (a refresh of the cloud folders that completed: true; one that
        /// failed or a changed account: false; nothing: null) and raises the event when the state
        /// differs from the one told last.
        /// </summary>
        public void UpdateClientState(bool? foldersRefreshed = null)
        {
            AggregatedClientState state;
            lock (this)
            {
                if (foldersRefreshed.HasValue)
                {
                    _foldersRefreshed = foldersRefreshed.Value;
                }
                state = ClientState;
                if (state != AggregatedClientState.Online && state != AggregatedClientState.WebDriveActive)
                {
                    // Without a connection the folders are refreshed anew after the next one.
                    _foldersRefreshed = false;
                }
                if (_lastState == state)
                {
                    return;
                }
                _lastState = state;
            }
            AggregatedClientStateChanged?.Invoke(new ClientStateChangedEventArgs(state));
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
