/*
 * Wraps the device library's list of connected devices in a single instance reached through I.
 * Counting sorts devices by type through IsOfType. Identity and range state are looked up by list
 * position, and settings and button mappings by device id. Button mappings are written straight
 * through the library, while settings go through a SpeechMikeDeviceConfiguration and its upload.
 * Button events from the library are turned into the program's event enum before ButtonPressed is
 * raised, and barcode subscriptions are passed on to the library's own event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SpeechMikeDevice;
using Zentevik.GALNENIA.SpeechExec.AudioManager.Enums;

namespace Zentevik.GALNENIA.SpeechExec.AudioManager
{
    /// <summary>
    /// Access to the connected hand microphones and foot controls: counts them by type, reads
    /// their identity, settings and button mappings and writes them back.
    /// </summary>
    public class SpeechMikeManager
    {
        /// <summary>
        /// Built when the class is first used, so the library's button handler is attached only
        /// once per process.
        /// </summary>
        private static readonly SpeechMikeManager _instance = new SpeechMikeManager();

        public static SpeechMikeManager I
        {
            get { return _instance; }
        }

        private SpeechMikeManager()
        {
            // The library's event name is parsed into the enum by name, and a name with no member
            // makes Enum.Parse throw inside the handler. The sender's FootControl flag tells
            // subscribers whether a pedal was pressed.
            ConnectedDevices.ButtonEventRaised += (deviceId, evt) =>
                ButtonPressed?.Invoke((SpeechMikeConfigurationEvent)Enum.Parse(typeof(SpeechMikeConfigurationEvent), evt), ConnectedDevices.Get(deviceId).FootControl);
        }

        /// <summary>A button or pedal was pressed: the event it is set to, and whether a foot control sent it.</summary>
        public event Action<SpeechMikeConfigurationEvent, bool> ButtonPressed;

        /// <summary>
        /// Undefined, None, Any and SpeechOne fall to the default and match hand microphones only.
        /// Wireless and Cable split the microphones by connection, and SpeechMikeInputDevice
        /// matches every device. With one wireless microphone and one foot control, Any counts 1
        /// and SpeechMikeInputDevice counts 2.
        /// </summary>
        private static bool IsOfType(Device device, SpeechMikeDeviceType devType)
        {
            switch (devType)
            {
                case SpeechMikeDeviceType.SpeechMikeInputDevice:
                    return true;
                case SpeechMikeDeviceType.FootControl:
                    return device.FootControl;
                case SpeechMikeDeviceType.Wireless:
                    return !device.FootControl && device.Wireless;
                case SpeechMikeDeviceType.Cable:
                    return !device.FootControl && !device.Wireless;
                default:
                    return !device.FootControl;
            }
        }

        public int GetNumberOfDevices(SpeechMikeDeviceType devType)
        {
            return ConnectedDevices.All.Count(d => IsOfType(d, devType));
        }

        /// <summary>The identity of the device at a position among all connected devices, or null.</summary>
        public SpeechMikeDeviceInfo GetDeviceInfo(int index)
        {
            Device device = ConnectedDevices.GetAt(index);
            if (device == null)
                return null;

            return new SpeechMikeDeviceInfo
            {
                LFHNumber = device.LFHNumber,
                InstanceID = device.InstanceId,
                FirmwareVersion = device.FirmwareVersion,
                FirmwareVersionMajor = device.FirmwareVersionMajor,
                FirmwareVersionMinor = device.FirmwareVersionMinor,
                SerialNumber = device.SerialNumber,
                SerialNumberEncrypted = device.SerialNumberEncrypted
            };
        }

        /// <summary>
        /// Only a wireless device can be out of range, and a position with no device gives false.
        /// </summary>
        public bool IsOutOfRange(int index)
        {
            Device device = ConnectedDevices.GetAt(index);
            return device != null && device.Wireless && device.OutOfRange;
        }

        /// <summary>
        /// Each call builds a new object that reads the device's settings afresh, so two objects
        /// for one device do not share changes.
        /// </summary>
        public SpeechMikeDeviceConfiguration GetDeviceConfiguration(int deviceId)
        {
            return new SpeechMikeDeviceConfiguration(deviceId);
        }

        /// <summary>
        /// A button with no stored event reads as None. Any other stored name is parsed, and a name
        /// with no matching member throws.
        /// </summary>
        public SpeechMikeConfigurationEvent GetButtonEvent(int deviceId, SpeechMikeButton button)
        {
            string evt = ConnectedDevices.ReadButtonEvent(deviceId, button.ToString());
            return evt == null ? SpeechMikeConfigurationEvent.None : (SpeechMikeConfigurationEvent)Enum.Parse(typeof(SpeechMikeConfigurationEvent), evt);
        }

        /// <summary>
        /// The button and the event are written by their enum member names, the same names
        /// GetButtonEvent parses.
        /// </summary>
        public void SetButtonEvent(int deviceId, SpeechMikeButton button, SpeechMikeConfigurationEvent e)
        {
            ConnectedDevices.WriteButtonEvent(deviceId, button.ToString(), e.ToString());
        }

        public void EnableBarcodeTriggerForButton(int deviceId, SpeechMikeButton button, bool enable)
        {
            ConnectedDevices.WriteBarcodeTrigger(deviceId, button.ToString(), enable);
        }

        /// <summary>A barcode read by a device's scanner (device id, barcode).</summary>
        public event Action<int, string> BarcodeScanned
        {
            // Handlers go straight onto the library's event, so the library calls them, not this
            // object.
            add { ConnectedDevices.BarcodeRead += value; }
            remove { ConnectedDevices.BarcodeRead -= value; }
        }
    }
}
