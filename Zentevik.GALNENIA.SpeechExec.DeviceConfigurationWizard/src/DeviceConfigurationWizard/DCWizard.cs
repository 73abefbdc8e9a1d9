/*
 * Resets the single connected SpeechMike to the defaults held in an embedded typed dataset, opens
 * the configuration dialog, reads the device's identity for display, and reports a foot control's
 * pedal style. ResetDevice and ShowWizard first call CheckNumberOfDevices, which keeps counting
 * devices and offering Retry or Cancel until exactly one device of the requested type is present.
 * ResetDevice loads the embedded XML into the static DeviceConfiguration dataset and finds the row
 * for the device's LFH number. It then pushes the button mappings and settings through
 * SpeechMikeManager.I and uploads them. ShowWizard relays the dialog's hands-free and audio
 * reinitialisation requests to this class's own events.
 */
namespace Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard
{
    using System;
    using System.IO;
    using System.Data;
    using System.Windows.Forms;
    using System.Reflection;

    using AudioManager;
    using AudioManager.Enums;
    using Core;

    using global::SpeechExec.Core.UI.WinForms.Forms;
    using Resources;
    using global::SpeechExec.Core.WinAPI;
    using UICommon;
    using UICommon.Resources;

    /// <summary>
    /// Holds the display strings that GetDeviceInfo fills in. All three stay null when no connected
    /// device is reported.
    /// </summary>
    public class DeviceInfo
    {
        private string firmwareVersion;

        private string deviceName;

        private string serialNumber;

        public string FirmwareVersion
        {
            get { return firmwareVersion; }
            set { firmwareVersion = value; }
        }

        public string DeviceName
        {
            get { return deviceName; }
            set { deviceName = value; }
        }

        public string SerialNumber
        {
            get { return serialNumber; }
            set { serialNumber = value; }
        }

    }

    public class DCWizard
    {

        /// <summary>
        /// This field is static, so every DCWizard instance shares it. It is null until ResetDevice
        /// first runs, and each later ResetDevice call replaces it with a freshly loaded dataset.
        /// </summary>
        static DeviceConfigDS _DeviceConfiguration;

        /// <summary>
        /// Holds the dataset row matched to the connected device's LFH number. ResetDevice sets it
        /// and reads its child rows.
        /// </summary>
        DeviceConfigDS.DeviceRow _SelectedDevice;

        /// <summary>
        /// Raised through DCWizard_SetHandsFreeMode when the dialog asks. With no subscriber, the
        /// dialog receives false.
        /// </summary>
        public event Common.EventHandling.TemplatedDelegate<bool, bool> SetHandsFreeMode;

        public event Common.EventHandling.TemplatedEmptyDelegate<bool> GetHandsFreeMode;

        public event Common.EventHandling.VoidDelegate ReInitializeAudioControl;


        public DCWizard()
        {
        }

        /// <summary>
        /// Any non-Success result from the device count check or the device query is returned
        /// unchanged before anything is written. The result UnknownLFHNumber means either that no
        /// device info came back or that the embedded configuration has no row for that LFH number.
        /// Exceptions propagate to the caller.
        /// </summary>
        public enDevConfWizResult ResetDevice()
        {
            try
            {
                // This overload passes SpeechMikeDeviceType.None, so the generic no-device and
                // too-many-devices texts are shown with Retry/Cancel.
                enDevConfWizResult enDevConfWizResult = CheckNumberOfDevices(true);
                if (enDevConfWizResult != enDevConfWizResult.Success)
                {
                    return enDevConfWizResult;
                }

                Boolean hasProductRegistryValues = false;

                int deviceId = -1;
                int nLFHNumber = -1;

                var dcWizard = new SpeechMikeWizard();
                enDevConfWizResult = dcWizard.GetDeviceInfoShowErrors();
                if (enDevConfWizResult != enDevConfWizResult.Success)
                {
                    return enDevConfWizResult;
                }

                SpeechMikeDeviceInfo connectedDeviceInfo = dcWizard.ConnectedDeviceInfo;

                // When ConnectedDeviceInfo is null, the flag stays false and the method returns
                // UnknownLFHNumber below.
                if (connectedDeviceInfo != null)
                {
                    nLFHNumber = connectedDeviceInfo.LFHNumber;
                    deviceId = connectedDeviceInfo.InstanceID;

                    Convert.ToInt16(connectedDeviceInfo.FirmwareVersion);
                    hasProductRegistryValues = true;
                }

                if (hasProductRegistryValues == false)
                {
                    return enDevConfWizResult.UnknownLFHNumber;
                }

                // The new dataset must be assigned before ReadXml, because the DeviceConfiguration
                // property used on the next lines returns this field.
                _DeviceConfiguration = new DeviceConfigDS();

                //take device configuration from embedded resource
                Stream stream = Assembly.GetAssembly(typeof(DCWizard)).GetManifestResourceStream("Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard.DeviceConfiguration.config");
                // DeviceConfiguration is typed dataset.
                DeviceConfiguration.ReadXml(stream, XmlReadMode.IgnoreSchema);
                stream.Close();

                // The generated FindByLFH looks the row up by key and yields null when the dataset
                // has no row for that number.
                _SelectedDevice = DeviceConfiguration.Device.FindByLFH(nLFHNumber);
                if (_SelectedDevice == null)
                {
                    return enDevConfWizResult.UnknownLFHNumber;
                }

                // Under Terminal Services, button remapping is skipped entirely, but the device
                // settings further down are still applied.
                if (!ObjectFactory.GetInstance<WinApiFunctionality>(true).IsRunningInTerminalServices)
                {
                    foreach (DeviceConfigDS.ButtonConfigurationRow btnCfgRow in _SelectedDevice.GetButtonConfigurationRows())
                    {
                        // Enum.Parse throws when the ButtonId or EventId text names no enum
                        // member. That exception leaves ResetDevice instead of turning into a
                        // result code.
                        SpeechMikeButton button = (SpeechMikeButton)Enum.Parse(typeof(SpeechMikeButton), btnCfgRow.ButtonId);
                        SpeechMikeConfigurationEvent e = (SpeechMikeConfigurationEvent)Enum.Parse(typeof(SpeechMikeConfigurationEvent), btnCfgRow.EventId);
                        SpeechMikeManager.I.SetButtonEvent(deviceId, button, e);
                        SpeechMikeManager.I.EnableBarcodeTriggerForButton(deviceId, button, btnCfgRow.MapBarcode);
                    }
                }

                // Only the first DeviceConfiguration row is used. A device row without one makes
                // this indexer throw.
                DeviceConfigDS.DeviceConfigurationRow devCfgRow = _SelectedDevice.GetDeviceConfigurationRows()[0];

                SpeechMikeDeviceConfiguration devCfg = SpeechMikeManager.I.GetDeviceConfiguration(deviceId);
                if (devCfg == null)
                {
                    return enDevConfWizResult.Error;
                }

                devCfg.ScrollWheel = devCfgRow.EnableScrollWheel;
                devCfg.ScrollWheelVolume = devCfgRow.EnableScrollWheelVolumeControl;
                devCfg.Trackball = devCfgRow.EnableTrackball;
                devCfg.SwitchClicks = devCfgRow.EnableButtonClickSuppression;
                // The dataset stores standard power mode while the device stores low power mode,
                // so the flag is inverted: a StandardPowerMode of true gives a LowPowerMode of
                // false.
                devCfg.LowPowerMode = !devCfgRow.StandardPowerMode;
                devCfg.Lock = devCfgRow.LockDeviceSettings;

                // The stored number is cast straight to the enum, with no range check.
                devCfg.TrackballSpeed = (SpeechMikeTrackballSpeed)devCfgRow.TrackballSpeed;

                // If the dataset flag is true, the device uses HID barcode scanning; if it is
                // false, the device uses hot-key scanning.
                devCfg.BarcodeMode = (devCfgRow.BarcodeScanModeHIDEvent)
                    ? SpeechMikeBarcodeMode.HidBarcodeScan
                    : SpeechMikeBarcodeMode.HotKeyBarcodeScan;

                // The three family checks are independent, so a device matching more than one gets
                // PickAndDrop and DynamicTrackball written again. Every block copies the same row
                // fields, so the values match.
                if (dcWizard.IsAnyAirDevice)
                {
                    devCfg.DynamicTrackball = devCfgRow.EnableDynamicCursor;
                    devCfg.PickAndDrop = devCfgRow.PickAndDropDelay;
                    devCfg.Haptical = devCfgRow.EnableHapticalWarning;
                    devCfg.AcousticalWarning = devCfgRow.EnableAcousticWarning;
                    devCfg.SleepModeTime = devCfgRow.SleepModeTime;
                    devCfg.SwitchOffTime = devCfgRow.PowerOffTime;
                    devCfg.OORDisconnectTimeoutSec = devCfgRow.OORDisconnectTimeoutSec;
                }

                if (dcWizard.IsSpeechMike3Device)
                {
                    devCfg.PickAndDrop = devCfgRow.PickAndDropDelay;
                }

                if (dcWizard.IsSpeechMikePremiumDevice)
                {
                    devCfg.DynamicTrackball = devCfgRow.EnableDynamicCursor;
                    devCfg.PickAndDrop = devCfgRow.PickAndDropDelay;

                    // Motion control is also left unchanged under Terminal Services, just like the
                    // button mappings.
                    if (!ObjectFactory.GetInstance<WinApiFunctionality>(true).IsRunningInTerminalServices)
                    {
                        devCfg.MotionControl = (SpeechMikeMotionControl)devCfgRow.MicrophoneMotionControl;
                    }
                }

                // The settings assigned above are sent here in a single call, after every property
                // has been set.
                devCfg.UploadConfiguration();

                return enDevConfWizResult.Success;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Requires exactly one foot controller. Any other count throws a plain Exception at once,
        /// with no Retry message box.
        /// </summary>
        public enFootControlPedalStyle GetFootControlPedalStyle()
        {
            int footCtrlNumber = -1;
            footCtrlNumber = SpeechMikeManager.I.GetNumberOfDevices(SpeechMikeDeviceType.SpeechMikeFootController);
            if (footCtrlNumber < 1 || footCtrlNumber > 1)
            {
                throw new Exception();
            }

            // Throws PedalSettingsNotAvailableException before the wizard is created when no
            // enumerated input device has a supported LFH number.
            GetFirstFootControlDeviceInfo();

            var fcwizard = new FootControlWizard();
            fcwizard.GetDeviceSettings();

            return fcwizard.PedalStyle;
        }


        /// <summary>
        /// Walks the input devices by index, from 0 to count minus 1, and skips null entries. It
        /// returns the first device whose LFH number is one of the three listed. Manager errors are
        /// logged and rethrown; finding no match throws PedalSettingsNotAvailableException.
        /// </summary>
        private SpeechMikeDeviceInfo GetFirstFootControlDeviceInfo()
        {
            int nCount = -1;
            SpeechMikeDeviceInfo foundDeviceInfo = null;
            try
            {
                nCount = SpeechMikeManager.I.GetNumberOfDevices(SpeechMikeDeviceType.SpeechMikeInputDevice);
                for (int i = 0; i < nCount; i++)
                {
                    SpeechMikeDeviceInfo deviceInfo = SpeechMikeManager.I.GetDeviceInfo(i);
                    if (deviceInfo != null)
                    {
                        if (deviceInfo.LFHNumber == 6212 || deviceInfo.LFHNumber == 6220 || deviceInfo.LFHNumber == 2330)
                        {
                            foundDeviceInfo = deviceInfo;
                            break;
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                Trace.LogError("DCWizard.GetFirstFootControlDeviceInfo() failed!");
                Trace.LogError(ex);
                throw;
            }

            if(foundDeviceInfo == null)
            {
                throw new AudioManager.Exceptions.PedalSettingsNotAvailableException("The connected Foot Control device does not support pedal style changes.");
            }

            return foundDeviceInfo;
        }

        /// <summary>
        /// Shows the configuration dialog modally for one device of type devType and returns
        /// whatever result the dialog stored in retVal. Under Terminal Services a foot-control
        /// request is refused with an error box, and Error is returned before the devices are
        /// counted.
        /// </summary>
        public enDevConfWizResult ShowWizard(IWin32Window owner, SpeechMikeDeviceType devType, bool openedFromNewUserWizard = false)
        {
            try
            {
                if (ObjectFactory.GetInstance<WinApiFunctionality>(true).IsRunningInTerminalServices)
                {
                    if (devType == SpeechMikeDeviceType.SpeechMikeFootController)
                    {
                        MessageBox.Show(UICommonStrings.MESSAGE_ERROR_FOOTCONTROL_WIZARD_NOT_SUPPORTED_UNDER_CITRIX_TS, 
                            SpExec.Core.UI.Resources.Strings.ERROR_GENERIC_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return DeviceConfigurationWizard.enDevConfWizResult.Error;
                    }
                }

                enDevConfWizResult enDevConfWizResult = CheckNumberOfDevices(true, devType);
                if (enDevConfWizResult != enDevConfWizResult.Success)
                {
                    return enDevConfWizResult;
                }

                FrmDialogWizard frmDevConfWiz = new FrmDialogWizard(devType, openedFromNewUserWizard);
                {
                    frmDevConfWiz.StartPosition = FormStartPosition.CenterParent;
                }

                // Connects the dialog's requests to the relay methods below, which forward them to
                // subscribers of this instance.
                frmDevConfWiz.GetHandsFreeMode += DCWizard_GetHandsFreeMode;
                frmDevConfWiz.SetHandsFreeMode += DCWizard_SetHandsFreeMode;
                frmDevConfWiz.ReInitializeAudioControl += DCWizard_ReInitializeAudioControl;
            
                // ShowDialog blocks until the user closes the dialog, so retVal is read only after
                // the dialog has finished.
                frmDevConfWiz.ShowDialog(owner);

                return frmDevConfWiz.retVal;
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                throw;
            }
            catch (System.Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Does nothing when no one subscribes to ReInitializeAudioControl.
        /// </summary>
        private void DCWizard_ReInitializeAudioControl()
        {
            if (ReInitializeAudioControl != null)
                ReInitializeAudioControl();
        }

        private bool DCWizard_GetHandsFreeMode()
        {
            // The && short-circuits, so without a subscriber the event is not invoked and false is
            // returned.
            return GetHandsFreeMode != null && GetHandsFreeMode();
        }

        private bool DCWizard_SetHandsFreeMode(bool bHandsFreeMode)
        {
            return SetHandsFreeMode != null && SetHandsFreeMode(bHandsFreeMode);
        }

        /// <summary>
        /// SpeechMikeDeviceType.None selects the generic message texts in the overload below.
        /// </summary>
        private enDevConfWizResult CheckNumberOfDevices(bool RetryMessageBox)
        {
            return CheckNumberOfDevices(RetryMessageBox, SpeechMikeDeviceType.None);
        }

        /// <summary>
        /// Loops until the count is exactly 1. For example, with RetryMessageBox true and 0
        /// devices, a warning appears: Retry counts again and Cancel returns Cancelled. With 2
        /// devices, the too-many warning appears instead. With RetryMessageBox false, 0 returns
        /// NoDeviceConnected and 2 returns TooManyDevicesConnected, with no message box.
        /// </summary>
        public static enDevConfWizResult CheckNumberOfDevices(bool RetryMessageBox, SpeechMikeDeviceType devType)
        {
            const int EXACTLY_1_DEVICE_REQUIRED = 1;

            try
            {
                int nNoOfDevices = -1;

                do
                {
                    nNoOfDevices = SpeechMikeManager.I.GetNumberOfDevices(devType);

                    if (nNoOfDevices == 0)
                    {
                        if (!RetryMessageBox)
                        {
                            return enDevConfWizResult.NoDeviceConnected;
                        }

                        string msgBoxText;
                        // Any type other than None gets the foot-control wording, not only
                        // SpeechMikeFootController.
                        if (devType == SpeechMikeDeviceType.None)
                        {
                            msgBoxText = DevConfWizResources.ERR_MESSAGE_TEXT_NO_DEVICE;
                        }
                        else
                        {
                            msgBoxText = DevConfWizResources.ERR_MESSAGE_TEXT_NO_FOOTCONTROL_DEVICE;
                        }

                        if (MessageBox.Show(msgBoxText,
                            DevConfWizResources.ERR_MESSAGE_TITLE_NO_DEVICE,
                            MessageBoxButtons.RetryCancel,
                            MessageBoxIcon.Warning) == DialogResult.Cancel)
                        {
                            return enDevConfWizResult.Cancelled;
                        }
                    }

                    // After a Retry on zero devices, this test is false, and the while condition
                    // sends control back to count again.
                    if (nNoOfDevices > EXACTLY_1_DEVICE_REQUIRED)
                    {
                        if (!RetryMessageBox)
                        {
                            return enDevConfWizResult.TooManyDevicesConnected;
                        }

                        string msgBoxText;
                        if (devType == SpeechMikeDeviceType.None)
                        {
                            msgBoxText = DevConfWizResources.ERR_MESSAGE_TEXT_TOO_MUCH_DEVICES;
                        }
                        else
                        {
                            msgBoxText = DevConfWizResources.ERR_MESSAGE_TEXT_TOO_MUCH_FOOTCONTROL_DEVICES;
                        }

                        if (MessageBox.Show(msgBoxText,
                                            DevConfWizResources.ERR_MESSAGE_TITLE_TOO_MUCH_DEVICES,
                            MessageBoxButtons.RetryCancel,
                            MessageBoxIcon.Warning) == DialogResult.Cancel)
                        {
                            return enDevConfWizResult.Cancelled;
                        }

                    }
                }
                while (nNoOfDevices != EXACTLY_1_DEVICE_REQUIRED);

                return enDevConfWizResult.Success;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the shared dataset. It is null before the first ResetDevice call.
        /// </summary>
        public static DeviceConfigDS DeviceConfiguration
        {
            get
            {
                return _DeviceConfiguration;
            }
        }


        /// <summary>
        /// On success, DeviceData is always a new object, though its fields stay null when no
        /// connected device is reported. On an exception, DeviceData is set to null before the
        /// rethrow, because an out parameter must be assigned.
        /// </summary>
        public enDevConfWizResult GetDeviceInfo(out DeviceInfo DeviceData)
        {
            try
            {
                var dcWizard = new SpeechMikeWizard();
                dcWizard.GetDeviceInfo();

                DeviceData = new DeviceInfo();

                SpeechMikeDeviceInfo deviceInfo = dcWizard.ConnectedDeviceInfo;
                if (deviceInfo != null)
                {
                    if (dcWizard.IsAnyAirDevice)
                    {
                        // For Air devices, the major and minor fields are joined directly, for
                        // example 2 and 5 give "2.5".
                        DeviceData.FirmwareVersion = string.Format("{0}.{1}", deviceInfo.FirmwareVersionMajor, deviceInfo.FirmwareVersionMinor);
                    }
                    else
                    {
                        // Other devices encode the version as a 16-bit number. It is written as
                        // four lowercase hex digits and split two and two, so 258 becomes "0102"
                        // and then "01.02".
                        Int16 firmwareVersion = Convert.ToInt16(deviceInfo.FirmwareVersion);

                        string hexVersion = firmwareVersion.ToString("x4");
                        DeviceData.FirmwareVersion = string.Format("{0}.{1}", hexVersion.Substring(0, 2), hexVersion.Substring(2, 2));
                    }

                    // Premium Air devices get the prefix "SMP" and all others get "LFH". The
                    // number follows the prefix inside parentheses after the model name.
                    string MikeType = dcWizard.IsSpeechMikePremiumAirDevice ? "SMP" : "LFH";
                    DeviceData.DeviceName = dcWizard.GetSpeechMikeDeviceName(deviceInfo.LFHNumber) + " (" + MikeType + deviceInfo.LFHNumber + ")";
                    // When the serial number is flagged as encrypted, a resource text is shown in
                    // its place.
                    DeviceData.SerialNumber = deviceInfo.SerialNumberEncrypted ? DevConfWizResources.ENCRYPTED : deviceInfo.SerialNumber;
                }

                return enDevConfWizResult.Success;
            }
            catch
            {
                DeviceData = null;

                throw;
            }
        }

        /// <summary>
        /// Each call creates a new SpeechMikeWizard and delegates the LFH check to it.
        /// IsFootControlDevice does the same with FootControlWizard.
        /// </summary>
        public bool IsSpeechMikeDevice(int lfhNumber)
        {
            return new SpeechMikeWizard().IsSpeechMikeDevice(lfhNumber);
        }

        public bool IsFootControlDevice(int lfhNumber)
        {
            return new FootControlWizard().IsFootControlDevice(lfhNumber);
        }
    }
}
