using System;
using System.Windows.Forms;
using SpeechAirDevice;
using Zentevik.GALNENIA.SpeechExec.DPM.Enums;

namespace Zentevik.GALNENIA.SpeechExec.DPM
{
    /// <summary>
    /// Follows the SpeechAir recorder on the USB connection: whether one is connected, its model,
    /// the folder its dictations are in, and its connect and disconnect events.
    /// </summary>
    public class SpeechAirHandler
    {
        public event Action<SpeechAirDeviceInfo> DeviceConnected;

        public event Action DeviceDisconnected;

        public bool IsConnected
        {
            get { return UsbConnection.AttachedRecorder != null; }
        }

        public SpeechAirDeviceType ConnectedDeviceType
        {
            get { return IsConnected ? (SpeechAirDeviceType)UsbConnection.AttachedRecorder.DeviceType : SpeechAirDeviceType.Unknown; }
        }

        /// <summary>The recorder's dictation folder; empty while none is connected.</summary>
        public string ZentevikDictationRecorderDictationPath
        {
            get { return IsConnected ? UsbConnection.AttachedRecorder.DictationPath : string.Empty; }
        }

        public bool IsConfigurationAccessible
        {
            get { return IsConnected && UsbConnection.AttachedRecorder.ConfigurationAccessible; }
        }

        public void RegisterEventHandlers()
        {
            UsbConnection.RecorderAttached += OnRecorderAttached;
            UsbConnection.RecorderDetached += OnRecorderDetached;
        }

        public void Deinitialize()
        {
            UsbConnection.RecorderAttached -= OnRecorderAttached;
            UsbConnection.RecorderDetached -= OnRecorderDetached;
        }

        /// <summary>Raises DeviceConnected again for a recorder already connected.</summary>
        public void ForceDeviceConnectedEvent()
        {
            if (IsConnected)
            {
                OnRecorderAttached(UsbConnection.AttachedRecorder);
            }
        }

        /// <summary>
        /// Sets the connected recorder up for the author: once the user agrees, the recorder's new
        /// dictations carry the author's name.
        /// </summary>
        public void ShowWizard(SpeechAirDeviceType deviceType, string authorName, IWin32Window owner)
        {
            if (!IsConfigurationAccessible)
                return;
            if (MessageBox.Show(owner, deviceType + ": " + authorName, Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                UsbConnection.AttachedRecorder.AuthorName = authorName;
            }
        }

        private void OnRecorderAttached(SpeechAirDevice.Recorder recorder)
        {
            DeviceConnected?.Invoke(new SpeechAirDeviceInfo
            {
                LFH = recorder.LFH,
                SerialNumber = recorder.SerialNumber,
                FirmwareVersion = recorder.FirmwareVersion,
            });
        }

        private void OnRecorderDetached()
        {
            DeviceDisconnected?.Invoke();
        }
    }
}
