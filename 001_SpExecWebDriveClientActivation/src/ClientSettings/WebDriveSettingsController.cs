using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace SpExec.WebDrive.Client.Activation.ClientSettings
{
    /// <summary>
    /// The WebDrive settings of this user (account, cloud folders, refresh) and what the Worklist
    /// asks of them. Settings stays null while no cloud account is configured.
    /// </summary>
    public class WebDriveSettingsController
    {
        private const string RegistryKeyPath = @"Software\SpeechExec\WebDrive";

        public DSAPPSETTINGS Settings { get; set; }

        public event Func<bool> ChangeAccountDialogDisplayed;

        public event Action ChangeAccountDialogClosed;

        /// <summary>Asked before the cloud is switched off; false keeps it on.</summary>
        public event Func<bool> PreviewSwitchingOffWebDrive;

        /// <summary>Asked before another cloud user signs in; false keeps the current one.</summary>
        public event Func<bool> PreviewChangingUser;

        /// <summary>Set by the settings dialog when the user asked for the recognition settings of the cloud.</summary>
        public bool OpenDragonAndSpeechLive { get; private set; }

        /// <summary>Takes over the settings the configuration wizard made.</summary>
        public void LoadSettings(DSAPPSETTINGS settings)
        {
            Settings = settings;
        }

        /// <summary>Stores the account a new cloud user signs in with.</summary>
        public void AddUserCredentials(int accountID, string email, string encryptedPassword)
        {
            if (Settings == null)
            {
                Settings = new DSAPPSETTINGS();
            }
            Settings.APPSETTINGS.SetSettingValue("WebDrive_SubscriptionId", accountID);
            Settings.APPSETTINGS.SetSettingValue("WebDrive_AccountName", email);
            Settings.APPSETTINGS.SetSettingValue("WebDrive_AccountPassword", encryptedPassword);
        }

        public void UpdateSettingsSilently(int accountID, string email, string encryptedPassword)
        {
            throw new NotImplementedException("W17: the cloud server connection is not joined yet.");
        }

        public bool IsWebDriveEnabled
        {
            get { return Settings != null && Settings.APPSETTINGS.GetSettingValue("WebDrive_UseWebDrive", false); }
        }

        public bool IsRefreshWhileWorkingEnabled
        {
            get { return Settings != null && Settings.APPSETTINGS.GetSettingValue("WebDrive_RefreshWhileWorking", false); }
        }

        public bool IsTranscriptionServiceEnabled
        {
            get { return Settings != null && Settings.APPSETTINGS.GetSettingValue("WebDrive_UseTranscriptionService", false); }
        }

        public bool IsVoiceRecognitionEnabled
        {
            get { return Settings != null && Settings.APPSETTINGS.GetSettingValue("WebDrive_UseVoiceRecognition", false); }
        }

        public bool IsMultiSpeakersTranscriptionAvailable
        {
            get { return Settings != null && Settings.APPSETTINGS.GetSettingValue("WebDrive_MultiSpeakerTranscriptionEnabledInAccount", false); }
        }

        public bool IsAutoRefreshArchiveFolderEnabled
        {
            get { return Settings != null && Settings.APPSETTINGS.GetSettingValue("WebDrive_IsAutoRefreshArchiveFolderEnabled", false); }
        }

        /// <summary>Set once the archive folder was refreshed completely for the first time.</summary>
        public bool FirstArchiveFolderRefreshCompleted
        {
            get { return Settings != null && Settings.APPSETTINGS.GetSettingValue("WebDrive_FirstArchiveFolderRefreshCompleted", false); }
            set { Settings.APPSETTINGS.SetSettingValue("WebDrive_FirstArchiveFolderRefreshCompleted", value); }
        }

        /// <summary>
        /// The refresh interval an administrator set in the registry, or -1 when none is set.
        /// </summary>
        public int GetSpeechDriveFolderRefreshIntervalSecondsFromRegistry()
        {
            using (var key = Registry.CurrentUser.OpenSubKey(RegistryKeyPath))
            {
                object value = key == null ? null : key.GetValue("FolderRefreshIntervalSeconds");
                return value == null ? -1 : Convert.ToInt32(value);
            }
        }

        public bool GetSELiveFolderVisibility(WebDriveFolderTypes folderType)
        {
            return Settings != null && Settings.APPSETTINGS.GetSettingValue("WebDrive_FolderVisible_" + folderType, true);
        }

        public void SetSELiveFolderVisibility(WebDriveFolderTypes folderType, bool visible)
        {
            Settings.APPSETTINGS.SetSettingValue("WebDrive_FolderVisible_" + folderType, visible);
        }

        public WebDriveFolderTypes GetSELiveFolderTypeForFolderID(Guid folderID)
        {
            throw new NotImplementedException("W17: the cloud folder types are not joined yet.");
        }

        public string GetSELiveFolderPath(WebDriveFolderTypes folderType)
        {
            throw new NotImplementedException("W17: the cloud folder types are not joined yet.");
        }

        public Dictionary<string, string> GetSELiveFoldersForType(WebDriveFolderTypes folderType)
        {
            throw new NotImplementedException("W17: the cloud folder types are not joined yet.");
        }

        public void ShowSettingsDialog(IntPtr ownerHandle)
        {
            throw new NotImplementedException("W17: the WebDrive settings dialog is not joined yet.");
        }
    }
}
