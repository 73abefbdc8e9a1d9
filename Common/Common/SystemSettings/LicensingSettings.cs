using System;
using Microsoft.Win32;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;

namespace Zentevik.GALNENIA.SpeechExec.Common.SystemSettings
{
    /// <summary>
    /// The licensing mode last used to log on, kept in the registry by its enum name so the next
    /// start offers the same mode. It records a choice only; it licenses nothing.
    /// </summary>
    public static class LicensingSettings
    {
        internal const string RegistryKeyPath = @"Software\Zentevik\GALNENIA\SpeechExec\Licensing";
        private const string StoredLicensingModeValue = "StoredLicensingMode";

        /// <summary>None when nothing or an unknown name is stored.</summary>
        public static SpeechExecLicenseType StoredLicensingMode
        {
            get
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryKeyPath))
                {
                    SpeechExecLicenseType mode;
                    string stored = key?.GetValue(StoredLicensingModeValue) as string;
                    return Enum.TryParse(stored, out mode) ? mode : SpeechExecLicenseType.None;
                }
            }
            set
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryKeyPath))
                {
                    key.SetValue(StoredLicensingModeValue, value.ToString());
                }
            }
        }
    }
}
