using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using SpExec.WebDrive.Client.Activation.Configuration.ViewModels;
using SpExec.WebDrive.Client.Activation.Configuration.Windows;
using SpExec.WebDrive.Client.Controllers;
using SpExec.WebDrive.Client.Helpers;
using SpExec.WebDrive.Client.WebDriveServer;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Core;

namespace SpExec.WebDrive.Client.Activation.ClientSettings
{
    /// <summary>
    /// The WebDrive settings of this user (account, cloud folders, refresh) and what the Worklist
    /// asks of them. Settings stays null while no cloud account is configured. The settings are
    /// kept in the user's settings folder: read when the controller is created, written when they
    /// are applied.
    /// </summary>
    public class WebDriveSettingsController
    {
        private const string RegistryKeyPath = @"Software\SpeechExec\WebDrive";

        /// <summary>The connection of a controller of its own (a wizard's); null for the program's.</summary>
        private readonly ConnectionManager _connection;

        /// <summary>The controller of the program: the settings stored for the user, the program's connection.</summary>
        public WebDriveSettingsController()
        {
            if (File.Exists(SettingsFilePath))
            {
                var settings = new DSAPPSETTINGS();
                settings.ReadXml(SettingsFilePath);
                settings.AcceptChanges();
                LoadSettings(settings);
            }
        }

        /// <summary>A controller of its own (a wizard's): no stored settings, its own connection.</summary>
        public WebDriveSettingsController(ConnectionManager connection)
        {
            _connection = connection;
        }

        private static string SettingsFilePath
        {
            get { return Path.Combine(SpeechExecEnvironment.I.UserDataDirectory, SpeechExecEnvironment.I.UserName + ".WebDrive.xml"); }
        }

        private ConnectionManager Connection
        {
            get { return _connection ?? ObjectFactory.GetInstance<ConnectionManager>(); }
        }

        public DSAPPSETTINGS Settings { get; set; }

        public event Func<bool> ChangeAccountDialogDisplayed;

        public event Action ChangeAccountDialogClosed;

        /// <summary>Asked before the cloud is switched off; false keeps it on.</summary>
        public event Func<bool> PreviewSwitchingOffWebDrive;

        /// <summary>Asked before another cloud user signs in; false keeps the current one.</summary>
        public event Func<bool> PreviewChangingUser;

        /// <summary>Set by the settings dialog when the user asked for the recognition settings of the cloud.</summary>
        public bool OpenDragonAndSpeechLive { get; private set; }

        /// <summary>Takes over (and keeps for the user) the settings the configuration wizard made.</summary>
        public void LoadSettings(DSAPPSETTINGS settings)
        {
            Settings = settings;
            if (settings != null)
            {
                SetAccount(settings.APPSETTINGS.GetSettingValue("WebDrive_SubscriptionId", -1), settings.APPSETTINGS.GetSettingValue("WebDrive_AccountName"), settings.APPSETTINGS.GetSettingValue("WebDrive_AccountPassword"));
                StoreSettings();
            }
        }

        /// <summary>Writes the settings of the program's controller to the user's settings folder.</summary>
        private void StoreSettings()
        {
            if (_connection == null)
            {
                Directory.CreateDirectory(SpeechExecEnvironment.I.UserDataDirectory);
                Settings.WriteXml(SettingsFilePath);
            }
        }

        /// <summary>The connection signs in with the account's credentials as UserAccount packs them.</summary>
        private void SetAccount(int accountID, string email, string encryptedPassword)
        {
            var role = AppType.I.IsAuthor ? UserRole.Author : UserRole.Secretary;
            Connection.SetAccount(email, new UserAccount(accountID, email, encryptedPassword, role).ToBase64());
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
            SetAccount(accountID, email, encryptedPassword);
        }

        /// <summary>
        /// Switches the cloud on for the account (a new one from the create-account wizard): signs
        /// it in and takes over its subscription and folders from the server, keeping the folder
        /// selections made before.
        /// </summary>
        public void UpdateSettingsSilently(int accountID, string email, string encryptedPassword)
        {
            Trace.LogEnter("WebDriveSettingsController", "UpdateSettingsSilently", "{0}, {1}", accountID, email);
            AddUserCredentials(accountID, email, encryptedPassword);
            var connectionManager = Connection;
            connectionManager.Connect();
            Settings.APPSETTINGS.SetSettingValue("WebDrive_SubscriptionId", connectionManager.SubscriptionId);
            Settings.APPSETTINGS.SetSettingValue("WebDrive_SubscriptionName", connectionManager.SubscriptionName);
            Settings.APPSETTINGS.SetSettingValue("WebDrive_UseWebDrive", true);
            var selected = Settings.LIVEFOLDERS.Where(f => f.IsSelected).Select(f => f.FolderID).ToList();
            Settings.LIVEFOLDERS.Clear();
            foreach (WebDriveFolder folder in connectionManager.Client.GetFolders())
            {
                DSAPPSETTINGS.LIVEFOLDERSRow row = Settings.LIVEFOLDERS.NewLIVEFOLDERSRow();
                row.SubscriptionID = connectionManager.SubscriptionId;
                row.FolderID = folder.FolderId;
                row.FolderName = folder.FolderName;
                row.FolderTypeForCurrentUser = folder.FolderTypeForCurrentUser;
                row.IsOwnedByCurrentUser = folder.IsOwnedByCurrentUser;
                row.IsSelected = selected.Contains(folder.FolderId);
                Settings.LIVEFOLDERS.AddLIVEFOLDERSRow(row);
            }
            Settings.AcceptChanges();
            StoreSettings();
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

        /// <summary>
        /// Whether the cloud folder plays the role for the Worklist: archive folders the archive,
        /// transcriptionist folders typing, the author folder picked as transcribe pending folder
        /// pending, the author folders selected for finished dictations finished, every author
        /// folder generic and suspended.
        /// </summary>
        private bool IsOfType(DSAPPSETTINGS.LIVEFOLDERSRow folder, WebDriveFolderTypes folderType)
        {
            var folderTypeId = (FolderTypeId)folder.FolderTypeForCurrentUser;
            switch (folderType)
            {
                case WebDriveFolderTypes.Archive:
                    return folderTypeId == FolderTypeId.Archive;
                case WebDriveFolderTypes.Typing:
                    return folderTypeId == FolderTypeId.Transcriptionist;
                case WebDriveFolderTypes.Pending:
                    var pending = Settings.APPSETTINGS.GetSettingDictionary("WebDrive_TranscribePendingFolder");
                    return pending != null && pending.Any(p => p.Key == folder.SubscriptionID && p.Value == folder.FolderID);
                case WebDriveFolderTypes.Finished:
                    return folderTypeId == FolderTypeId.Author && folder.IsSelected;
                default:
                    return folderTypeId == FolderTypeId.Author;
            }
        }

        public WebDriveFolderTypes GetSELiveFolderTypeForFolderID(Guid folderID)
        {
            DSAPPSETTINGS.LIVEFOLDERSRow folder = Settings.LIVEFOLDERS.FirstOrDefault(f => f.FolderID == folderID);
            return folder == null ? WebDriveFolderTypes.Generic
                : new[] { WebDriveFolderTypes.Pending, WebDriveFolderTypes.Finished, WebDriveFolderTypes.Typing, WebDriveFolderTypes.Archive }
                    .Where(t => IsOfType(folder, t)).DefaultIfEmpty(WebDriveFolderTypes.Generic).First();
        }

        /// <summary>The local folder of the first cloud folder of the type; empty when there is none.</summary>
        public string GetSELiveFolderPath(WebDriveFolderTypes folderType)
        {
            return GetSELiveFoldersForType(folderType).Values.FirstOrDefault() ?? string.Empty;
        }

        /// <summary>The cloud folders of the type: display name and local folder.</summary>
        public Dictionary<string, string> GetSELiveFoldersForType(WebDriveFolderTypes folderType)
        {
            var utility = ObjectFactory.GetInstance<WebDriveUtility>();
            var folders = new Dictionary<string, string>();
            foreach (DSAPPSETTINGS.LIVEFOLDERSRow folder in Settings.LIVEFOLDERS.Where(f => IsOfType(f, folderType)))
            {
                folders[folder.GetFriendlyName()] = utility.GetLocalPathForWebfolderId(folder.SubscriptionID, folder.FolderID);
            }
            return folders;
        }

        /// <summary>
        /// Shows the account and folders page on a copy of the settings; OK takes the copy over,
        /// unless switching the cloud off is refused.
        /// </summary>
        public void ShowSettingsDialog(IntPtr ownerHandle)
        {
            Trace.LogEnter("WebDriveSettingsController", "ShowSettingsDialog");
            var settings = new DSAPPSETTINGS();
            if (Settings != null)
            {
                settings.Merge(Settings);
            }
            var page = new AccountAndFoldersConfigurationVM(settings, !AppType.I.IsAuthor);
            page.PreviewChangingUser += () => PreviewChangingUser == null || PreviewChangingUser();
            page.ChangeAccountDialogDisplayed += () => ChangeAccountDialogDisplayed == null || ChangeAccountDialogDisplayed();
            page.ChangeAccountDialogClosed += () => ChangeAccountDialogClosed?.Invoke();
            var window = new WndWebDriveConfiguration(page);
            if (window.ShowDialog(ownerHandle) != true || (page.IsSwitchingOffWebDrive && PreviewSwitchingOffWebDrive != null && !PreviewSwitchingOffWebDrive()))
            {
                return;
            }
            page.Save();
            LoadSettings(settings);
        }
    }
}
