using System.Linq;
using SpeechMikeDevice;
using Zentevik.GALNENIA.SpeechExec.AudioManager.Enums;
using Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    /// <summary>
    /// The Worklist's way to the hand microphone and foot control configuration (the device
    /// configuration wizard): the wizards, the connected device's data, the foot control's pedal
    /// style and the connected devices that no wizard supports.
    /// </summary>
    internal sealed class SpeechMike2ConfigHelper
    {
        private static SpeechMike2ConfigHelper s_instance;

        internal static SpeechMike2ConfigHelper I => s_instance ?? (s_instance = new SpeechMike2ConfigHelper());

        private readonly DCWizard m_Wizard = new DCWizard();

        private SpeechMike2ConfigHelper()
        {
        }

        internal enFootControlPedalStyle FootControlPedalStyle => m_Wizard.GetFootControlPedalStyle();

        /// <summary>Name, firmware and serial number of the connected hand microphone, "" when there is none.</summary>
        internal string ConnectedSpeechMikeInfo
        {
            get
            {
                DeviceInfo info;
                m_Wizard.GetDeviceInfo(out info);
                return info?.DeviceName == null ? "" : info.DeviceName + ", " + info.FirmwareVersion + ", " + info.SerialNumber;
            }
        }

        internal void showFootControlDeviceConfigWizard(bool openedFromNewUserWizard)
        {
            Trace.LogEnter("SpeechMike2ConfigHelper", "showFootControlDeviceConfigWizard", "{0}", openedFromNewUserWizard);
            m_Wizard.ShowWizard(FormManager.I?.TopMostForm, SpeechMikeDeviceType.FootControl, openedFromNewUserWizard);
        }

        internal void showSpeechMikeDeviceConfigWizard(SpeechMikeDeviceType deviceType)
        {
            Trace.LogEnter("SpeechMike2ConfigHelper", "showSpeechMikeDeviceConfigWizard", "{0}", deviceType);
            m_Wizard.ShowWizard(FormManager.I?.TopMostForm, deviceType);
        }

        /// <summary>The model numbers of connected devices that are neither a hand microphone nor a foot control.</summary>
        internal int[] GetUnsupportedDevices()
        {
            return ConnectedDevices.All.Select(d => d.LFHNumber)
                .Where(lfh => !m_Wizard.IsSpeechMikeDevice(lfh) && !m_Wizard.IsFootControlDevice(lfh)).ToArray();
        }

        internal void ShowUnsupportedDeviceWarningIfNeeded(int[] unsupportedDevices)
        {
            if (unsupportedDevices.Length != 0)
            {
                FormManager.MsgBox(string.Format(WLStrings.MESSAGE_WARNING_UNSUPPORTED_DEVICES, string.Join(", ", unsupportedDevices.Select(lfh => "LFH" + lfh))),
                    WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
        }
    }
}
