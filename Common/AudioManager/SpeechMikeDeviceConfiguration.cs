/*
 * Holds one device's settings as a table of names and numbers, read from the device when the
 * object is built. The typed properties read and write entries of that table, and
 * UploadConfiguration sends the whole table back. Nothing reaches the device until
 * UploadConfiguration is called.
 */
using System.Collections.Generic;
using SpeechMikeDevice;
using Zentevik.GALNENIA.SpeechExec.AudioManager.Enums;

namespace Zentevik.GALNENIA.SpeechExec.AudioManager
{
    /// <summary>
    /// The settings of one device, read from it when the object is made. Setting a property only
    /// changes this object; UploadConfiguration writes all of them to the device.
    /// </summary>
    public class SpeechMikeDeviceConfiguration
    {
        private readonly int _deviceId;
        private readonly Dictionary<string, int> _values;

        internal SpeechMikeDeviceConfiguration(int deviceId)
        {
            _deviceId = deviceId;
            _values = ConnectedDevices.ReadSettings(deviceId);
        }

        /// <summary>
        /// A setting missing from the table reads as 0. A bool property then reads false, and an
        /// enum property reads its member 0, such as Slow, Keyboard or Nothing.
        /// </summary>
        private int Get(string name)
        {
            int value;
            return _values.TryGetValue(name, out value) ? value : 0;
        }

        /// <summary>
        /// Adds the name when it is missing, so a later upload also writes settings the device did
        /// not report.
        /// </summary>
        private void Set(string name, int value)
        {
            _values[name] = value;
        }

        /// <summary>
        /// Bool settings are stored as 1 or 0, and any non-zero stored value reads as true.
        /// </summary>
        public bool ScrollWheel { get { return Get("ScrollWheel") != 0; } set { Set("ScrollWheel", value ? 1 : 0); } }
        public bool ScrollWheelVolume { get { return Get("ScrollWheelVolume") != 0; } set { Set("ScrollWheelVolume", value ? 1 : 0); } }
        public bool Trackball { get { return Get("Trackball") != 0; } set { Set("Trackball", value ? 1 : 0); } }
        public bool SwitchClicks { get { return Get("SwitchClicks") != 0; } set { Set("SwitchClicks", value ? 1 : 0); } }
        public bool LowPowerMode { get { return Get("LowPowerMode") != 0; } set { Set("LowPowerMode", value ? 1 : 0); } }
        public bool Lock { get { return Get("Lock") != 0; } set { Set("Lock", value ? 1 : 0); } }
        public bool DynamicTrackball { get { return Get("DynamicTrackball") != 0; } set { Set("DynamicTrackball", value ? 1 : 0); } }
        public bool Haptical { get { return Get("Haptical") != 0; } set { Set("Haptical", value ? 1 : 0); } }
        public bool AcousticalWarning { get { return Get("AcousticalWarning") != 0; } set { Set("AcousticalWarning", value ? 1 : 0); } }
        public int PickAndDrop { get { return Get("PickAndDrop"); } set { Set("PickAndDrop", value); } }
        public int SleepModeTime { get { return Get("SleepModeTime"); } set { Set("SleepModeTime", value); } }
        public int SwitchOffTime { get { return Get("SwitchOffTime"); } set { Set("SwitchOffTime", value); } }
        public int OORDisconnectTimeoutSec { get { return Get("OORDisconnectTimeoutSec"); } set { Set("OORDisconnectTimeoutSec", value); } }
        /// <summary>
        /// Enum settings are stored as the member's number. A stored number with no matching member
        /// is cast as it is, not rejected.
        /// </summary>
        public SpeechMikeTrackballSpeed TrackballSpeed { get { return (SpeechMikeTrackballSpeed)Get("TrackballSpeed"); } set { Set("TrackballSpeed", (int)value); } }
        public SpeechMikeBarcodeMode BarcodeMode { get { return (SpeechMikeBarcodeMode)Get("BarcodeMode"); } set { Set("BarcodeMode", (int)value); } }
        public SpeechMikeMotionControl MotionControl { get { return (SpeechMikeMotionControl)Get("MotionControl"); } set { Set("MotionControl", (int)value); } }

        public void UploadConfiguration()
        {
            // Writes every entry, changed or not, including those read at construction.
            ConnectedDevices.WriteSettings(_deviceId, _values);
        }
    }
}
