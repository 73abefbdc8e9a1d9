// Stand-in for the connection layer of the portable recorders (DPM): no recorder driver exists
// on this machine. A recorder is a folder that holds its dictation files (its drive); it is
// connected through Attach (with its type) and disconnected through Detach, which raise the events.
using System.Collections.Generic;
using Zentevik.GALNENIA.SpeechExec.DPM.Enums;

namespace Zentevik.GALNENIA.SpeechExec.DPM
{
    /// <summary>
    /// Follows the portable recorders on the USB connection: which are connected, their type and
    /// drive, and their connect and disconnect events.
    /// </summary>
    public class DPMHandler
    {
        private readonly Dictionary<long, string> _connectedDrives = new Dictionary<long, string>();
        private readonly Dictionary<long, enDpmDeviceType> _connectedTypes = new Dictionary<long, enDpmDeviceType>();

        public event DeviceReadyEvent DeviceReady;

        public event DeviceDisconnectedEvent DeviceDisconnected;

        /// <summary>Number of recorders connected now.</summary>
        public int ConnectedDeviceCount
        {
            get { return _connectedDrives.Count; }
        }

        /// <summary>The drive letter of the only connected recorder; empty otherwise.</summary>
        public string DriveLetter
        {
            get { return _connectedDrives.Count == 1 ? new List<string>(_connectedDrives.Values)[0] : ""; }
        }

        /// <summary>The type of the only connected recorder; Unknown otherwise.</summary>
        public enDpmDeviceType DpmDeviceType
        {
            get { return _connectedTypes.Count == 1 ? new List<enDpmDeviceType>(_connectedTypes.Values)[0] : enDpmDeviceType.Unknown; }
        }

        public bool DPMDeviceTypeIsDPM3
        {
            get { return DpmDeviceType == enDpmDeviceType.DPM3; }
        }

        public void Attach(long id, string drive, enDpmDeviceType type = enDpmDeviceType.Unknown)
        {
            _connectedDrives[id] = drive;
            _connectedTypes[id] = type;
            DeviceReady?.Invoke(id);
        }

        public void Detach(long id)
        {
            _connectedTypes.Remove(id);
            if (_connectedDrives.Remove(id))
                DeviceDisconnected?.Invoke(id);
        }
    }
}
