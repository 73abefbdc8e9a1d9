// Stand-in for the hand microphone / foot control devices and their driver. It holds the devices
// "connected" to this machine (model LFH number, firmware, serial number, wireless or foot control,
// in or out of radio range), each with its settings memory and its button mappings. Reads give
// what the device holds; uploads are kept by the device. A wireless device out of range refuses
// reads and writes, as the real radio link would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace SpeechMikeDevice
{
    public class Device
    {
        public int LFHNumber { get; set; }
        public int InstanceId { get; set; }
        public int FirmwareVersion { get; set; }
        public int FirmwareVersionMajor { get; set; }
        public int FirmwareVersionMinor { get; set; }
        public string SerialNumber { get; set; }
        public bool SerialNumberEncrypted { get; set; }
        public bool Wireless { get; set; }
        public bool FootControl { get; set; }
        public bool OutOfRange { get; set; }

        /// <summary>Settings memory: setting name to value.</summary>
        public Dictionary<string, int> Settings { get; } = new Dictionary<string, int>();

        /// <summary>Button mappings: button name to event name.</summary>
        public Dictionary<string, string> ButtonEvents { get; } = new Dictionary<string, string>();

        /// <summary>Buttons that trigger a barcode scan.</summary>
        public HashSet<string> BarcodeTriggerButtons { get; } = new HashSet<string>();

        /// <summary>Number of uploads the device has taken.</summary>
        public int UploadCount { get; internal set; }
    }

    public static class ConnectedDevices
    {
        // Error code of a call with an unknown device id (the code the wizard reports as an invalid device id).
        public const int ERROR_INVALID_DEVICE_ID = -2147221488;

        private static readonly List<Device> _devices = new List<Device>();
        private static int _nextInstanceId = 1;

        public static IList<Device> All
        {
            get { lock (_devices) return _devices.ToList(); }
        }

        /// <summary>Plugs a device in; it gets the next free instance id.</summary>
        public static Device Connect(Device device)
        {
            lock (_devices)
            {
                device.InstanceId = _nextInstanceId++;
                _devices.Add(device);
            }
            return device;
        }

        public static void Disconnect(Device device)
        {
            lock (_devices) _devices.Remove(device);
        }

        public static void DisconnectAll()
        {
            lock (_devices) _devices.Clear();
        }

        /// <summary>The device at a position in connection order, or null.</summary>
        public static Device GetAt(int index)
        {
            lock (_devices) return index >= 0 && index < _devices.Count ? _devices[index] : null;
        }

        /// <summary>The connected device with this instance id; an unknown id fails as the driver does.</summary>
        public static Device Get(int instanceId)
        {
            Device device;
            lock (_devices) device = _devices.FirstOrDefault(d => d.InstanceId == instanceId);
            if (device == null)
                throw new COMException("Invalid device id " + instanceId, ERROR_INVALID_DEVICE_ID);
            if (device.OutOfRange)
                throw new COMException("The wireless device is out of range.");
            return device;
        }

        public static Dictionary<string, int> ReadSettings(int instanceId)
        {
            return new Dictionary<string, int>(Get(instanceId).Settings);
        }

        public static void WriteSettings(int instanceId, IDictionary<string, int> settings)
        {
            Device device = Get(instanceId);
            foreach (KeyValuePair<string, int> setting in settings)
                device.Settings[setting.Key] = setting.Value;
            device.UploadCount++;
        }

        public static string ReadButtonEvent(int instanceId, string button)
        {
            string evt;
            return Get(instanceId).ButtonEvents.TryGetValue(button, out evt) ? evt : null;
        }

        public static void WriteButtonEvent(int instanceId, string button, string evt)
        {
            Get(instanceId).ButtonEvents[button] = evt;
        }

        public static void WriteBarcodeTrigger(int instanceId, string button, bool enable)
        {
            Device device = Get(instanceId);
            if (enable) device.BarcodeTriggerButtons.Add(button);
            else device.BarcodeTriggerButtons.Remove(button);
        }

        /// <summary>A device's button was pressed (device instance id, the event the button is set to).</summary>
        public static event Action<int, string> ButtonEventRaised;

        /// <summary>The user presses a button: the device sends the event the button is set to (nothing when unset).</summary>
        public static void PressButton(int instanceId, string button)
        {
            string evt = ReadButtonEvent(instanceId, button);
            if (evt != null)
                ButtonEventRaised?.Invoke(instanceId, evt);
        }

        /// <summary>A device's scanner read a barcode (device instance id, barcode).</summary>
        public static event Action<int, string> BarcodeRead;

        /// <summary>
        /// The user presses a button while the scanner sees a barcode: a button set to trigger
        /// the scan reads it, any other reads nothing.
        /// </summary>
        public static void PressBarcodeTrigger(int instanceId, string button, string barcode)
        {
            if (Get(instanceId).BarcodeTriggerButtons.Contains(button))
                BarcodeRead?.Invoke(instanceId, barcode);
        }
    }
}
