/*
 * Backs a settings page for the web-drive account and its folders, editing an in-memory settings
 * data set that Load reads and Save writes back. Load fills two lists from the data set:
 * FolderList, which holds the folders shown for the current product, and, in transcribe mode,
 * PendingFolderVMList, whose current item picks the transcribe pending folder. A proxy entry
 * inside FolderList mirrors that current item, and each selection change revalidates it.
 * ChangeAccount saves the page, runs the configuration wizard, copies the new account's settings
 * and live folders into the data set, reloads, and raises UserChanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Data;
using System.Windows.Threading;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Core;
using SpExec.Common.Environment;
using SpExec.Core.UI;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using SpExec.Core.UI.Wpf.Mvvm.Validation;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.Activation.Configuration.Windows;
using SpExec.WebDrive.Client.Activation.ViewModels;
using SpExec.WebDrive.Client.Activation.Windows;
using SpExec.WebDrive.Client.Properties;
using SpExec.WebDrive.Client.WebDriveServer;
using SystemSettings = Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;

namespace SpExec.WebDrive.Client.Activation.Configuration.ViewModels
{
    public class AccountAndFoldersConfigurationVM : ValidationObservableObject
    {
        /// <summary>
        /// Shared settings data set: Load reads from it, Save and ChangeAccount write into it, and
        /// ChangeAccount also replaces its LIVEFOLDERS rows.
        /// </summary>
        private DSAPPSETTINGS _Model;

        #region Constructors

        public AccountAndFoldersConfigurationVM(DSAPPSETTINGS model, bool isTranscribe)
        {
            Trace.LogEnter("AccountAndFoldersConfigurationVM", "AccountAndFoldersConfigurationVM");
            _Model = model;
            IsTranscribe = isTranscribe;
            // True only for an Enterprise installation running in the Dictate role.
            IsDictate = (ApplicationInfo.I.Level == ApplicationLevel.Enterprise && ApplicationInfo.I.Role == Role.Dictate);
            Initialize();
        }

        #endregion


        #region Initialization

        protected virtual void Initialize()
        {
            Trace.LogEnter("AccountAndFoldersConfigurationVM", "Initialize");

            // The collections and the proxy are created before Load, because Load clears both
            // lists, adds the proxy to FolderList, and validates through PendingFolderList.
            InitializeCommands();

            PendingFolderVMList = new ObservableCollection<FolderVM>();
            PendingFolderList = CollectionViewSource.GetDefaultView(PendingFolderVMList);
            // Each change of the selected pending folder copies it into the proxy and reruns
            // validation.
            PendingFolderList.CurrentChanged += (_1, _2) => SelectedPendingFolderChanged();
            _TranscribePendingFolderProxy = TranscribePendingFolderProxyVM.CreatePendingFolderForTranscribe();

            FolderList = new ObservableCollection<IFolderVM>();

            // Captured once here and not reread by Load, so after a later account change
            // IsSwitchingOffWebDrive still compares against the value at page creation.
            _UseWebDriveOriginalValue = _Model.APPSETTINGS.GetSettingValue("WebDrive_UseWebDrive", false);

            Load();

            // Runs after Load so the check sees any pending folder that Load restored from
            // settings.
            ValidateSelectedTranscribePendingFolder();
        }

        public bool IsTranscribe { get; private set; }

        public bool IsDictate { get; private set; }


        public string AutoRefreshArchiveFolderText
        {
            get
            {
                // Transcribe mode uses a different label for the archive auto-refresh checkbox.
                return IsTranscribe
                    ? Resources.WebDriveConfiguration_AccountAndFoldersPage_AutoRefreshArchiveFolderCheckInTranscribe
                    : Resources.WebDriveConfiguration_AccountAndFoldersPage_AutoRefreshArchiveFolderCheck;
            }
        }

        #endregion Initialization


        #region Commands

        private void InitializeCommands()
        {
            Trace.LogEnter("AccountAndFoldersConfigurationVM", "InitializeCommands");
            // The command passes the window it receives to ChangeAccount, which uses that window's
            // Handle as the wizard's parent.
            ChangeAccountCommand = new RelayCommand<IWindow>(ChangeAccount);
        }

        #endregion


        #region Methods

        /// <summary>
        /// Rebuilds both folder lists and the account fields from the data set; ChangeAccount calls
        /// it again after replacing the live folders.
        /// </summary>
        private void Load()
        {
            Trace.LogEnter("AccountAndFoldersConfigurationVM", "Load");
            PendingFolderVMList.Clear();
            FolderList.Clear();
            // Called directly instead of through the UseWebDrive setter, so the change
            // notification and validation happen even when the value is unchanged.
            SetUseWebDrive(_Model.APPSETTINGS.GetSettingValue("WebDrive_UseWebDrive", false));
            CurrentAccountName = _Model.APPSETTINGS.GetSettingValue("WebDrive_SubscriptionName", string.Empty);
            CurrentUserEmail = _Model.APPSETTINGS.GetSettingValue("WebDrive_AccountName", string.Empty);

            AutoRefreshIntervalSeconds = _Model.APPSETTINGS.GetSettingValue("WebDrive_AutoRefreshIntervalSeconds", 60);
            // Values below 30 are raised to 30: a stored 10 becomes 30, a stored 90 stays 90, and
            // a missing setting gives 60.
            AutoRefreshIntervalSeconds = Math.Max(AutoRefreshIntervalSeconds, 30);
            IsAutoRefreshArchiveFolderEnabled = _Model.APPSETTINGS.GetSettingValue("WebDrive_IsAutoRefreshArchiveFolderEnabled", false);

            IEnumerable<IFolderVM> folders;
            if(IsTranscribe)
            {
                // Transcribe mode: every product-valid folder whose type for the current user is
                // not Author, plus the proxy entry, sorted by type name and then friendly name.
                // The query is lazy and runs in the foreach below.
                folders = from IFolderVM folder in
                    (_Model.LIVEFOLDERS.Where(folder => ((Helpers.FolderTypeId)folder.FolderTypeForCurrentUser) != Helpers.FolderTypeId.Author && ClientSettings.LiveFolderExtensions.IsValidFolderTypeForProduct(folder)).Select<DSAPPSETTINGS.LIVEFOLDERSRow, IFolderVM>(folder => FolderVM.CreateFromLIVEFOLDERSRow(folder)))
                            .Union(new TranscribePendingFolderProxyVM[] { _TranscribePendingFolderProxy })
                          orderby folder.FolderTypeName, folder.FriendlyName
                          select folder;
                
                // Candidates for the pending folder are the Author-type folders that the current
                // user does not own, sorted by friendly name.
                IEnumerable<FolderVM> transcribeFolders = 
                    _Model.LIVEFOLDERS.Where(folder => !folder.IsOwnedByCurrentUser && ((Helpers.FolderTypeId)folder.FolderTypeForCurrentUser) == Helpers.FolderTypeId.Author).OrderBy(folder => folder.GetFriendlyName()).Select(folder => FolderVM.CreateFromLIVEFOLDERSRow(folder));

                foreach (FolderVM transcribeFolder in transcribeFolders)
                {
                    PendingFolderVMList.Add(transcribeFolder);
                }

                var transcribePendingFolderSetting = _Model.APPSETTINGS.GetSettingDictionary("WebDrive_TranscribePendingFolder");

                if(transcribePendingFolderSetting!=null)
                {
                    // The setting must hold exactly one subscription-id-to-folder-id pair; zero
                    // entries or several entries throw and stop the load.
                    if(transcribePendingFolderSetting.Count != 1)
                    {
                        throw new InvalidOperationException("invalid format of WebDriveSettingIds.TranscribePendingFolder");
                    }

                    int subscriptionId = transcribePendingFolderSetting.Keys.First();
                    Guid folderId = transcribePendingFolderSetting.Values.First();

                    // SingleOrDefault gives null when no candidate matches and throws if more than
                    // one does.
                    var pendingFolderToSelect = PendingFolderVMList.SingleOrDefault(f => f.SubscriptionId == subscriptionId && f.FolderId == folderId);

                    // Moving the current item raises CurrentChanged, which updates the proxy and
                    // revalidates.
                    PendingFolderList.MoveCurrentTo(pendingFolderToSelect);
                }
            }
            else
            {
                // Other modes: every product-valid live folder, sorted by type name and then
                // friendly name, with no proxy entry.
                folders =
                    from folder in
                        _Model.LIVEFOLDERS.Where(ClientSettings.LiveFolderExtensions.IsValidFolderTypeForProduct)
                    orderby folder.GetFolderTypeName(), folder.GetFriendlyName()
                    select FolderVM.CreateFromLIVEFOLDERSRow(folder);
            }
            
            foreach (IFolderVM seFolderVM in folders)
            {
                FolderList.Add(seFolderVM);
            }

            // Only an Individual-level Author also gets the local folders, appended unsorted after
            // the live folders.
            if (ApplicationInfo.I.Role == Role.Author && ApplicationInfo.I.Level == ApplicationLevel.Individual)
            {
                folders =
                    from folder in _Model.FOLDERS
                        select TodoFolderVM.CreateFromFOLDERSRow(folder);
                foreach (IFolderVM localFolderVM in folders)
                {
                    FolderList.Add(localFolderVM);
                }
            }
        }

        private void SetUseWebDrive(bool useWebDrive)
        {
            _UseWebDrive = useWebDrive;
            RaisePropertyChanged(_UseWebDriveChangedArgs);

            // Turning the feature on or off changes whether a missing pending folder counts as a
            // problem.
            ValidateSelectedTranscribePendingFolder();
        }

        /// <summary>
        /// Writes the page's values into the data set; the account name is not written here because
        /// only ChangeAccount changes it.
        /// </summary>
        public virtual void Save()
        {
            Trace.LogEnter("AccountAndFoldersConfigurationVM", "Save");
            _Model.APPSETTINGS.SetSettingValue("WebDrive_UseWebDrive", UseWebDrive);
            _Model.APPSETTINGS.SetSettingValue("WebDrive_AccountName", CurrentUserEmail);
            _Model.APPSETTINGS.SetSettingValue("WebDrive_AutoRefreshIntervalSeconds", AutoRefreshIntervalSeconds);
            _Model.APPSETTINGS.SetSettingValue("WebDrive_IsAutoRefreshArchiveFolderEnabled", IsAutoRefreshArchiveFolderEnabled);

            if(IsTranscribe)
            {
                // A pending folder setting is written only when one is selected, so clearing the
                // selection leaves the previously stored pair in place.
                FolderVM selectedPendingFolder = PendingFolderList.CurrentItem as FolderVM;
                if(selectedPendingFolder != null)
                {
                    _Model.APPSETTINGS.SetSettingDictionary("WebDrive_TranscribePendingFolder", selectedPendingFolder.SubscriptionId, selectedPendingFolder.FolderId);
                }

                // In transcribe mode the pending candidates are not part of FolderList, so both
                // lists are saved.
                SaveIFolderVMList(FolderList);
                SaveIFolderVMList(PendingFolderVMList);
            }
            else
            {
                SaveIFolderVMList(FolderList);
            }
        }


        /// <summary>
        /// Copies edits from folder view models back onto their matching rows; a view model with no
        /// matching row is skipped.
        /// </summary>
        private void SaveIFolderVMList(IEnumerable<IFolderVM> folderList)
        {
                // Save any live folder changes to the DataSet
            foreach (var seLiveFolderToSave in folderList.OfType<FolderVM>())
            {
                // Live folders match on subscription id plus folder id; SingleOrDefault throws if
                // two rows share that pair.
                var liveFolderRow = _Model.LIVEFOLDERS.SingleOrDefault(
                    f => f.SubscriptionID == seLiveFolderToSave.SubscriptionId && f.FolderID == seLiveFolderToSave.FolderId);
                if (liveFolderRow != null)
                {
                    liveFolderRow.SetFromFolderVM(seLiveFolderToSave);
                }
            }

            // Save any local folder changes to the DataSet
            foreach (var localFolderToSave in folderList.OfType<TodoFolderVM>())
            {
                // Local folders match on ID alone.
                var localFolderRow = _Model.FOLDERS.SingleOrDefault(f => f.ID == localFolderToSave.ID);
                if (localFolderRow != null)
                {
                    localFolderRow.SetFromFolderVM(localFolderToSave);
                }
            }
        }
        #endregion

        #region Properties

        #region 
        /// <summary>WebDrive modelling has been turned on or off.</summary>
        public virtual bool UseWebDrive
        {
            get
            {
                 return _UseWebDrive;
            }     
            
            set
            {
                // Only a real change notifies and revalidates.
                if (_UseWebDrive != value)
                {
                    SetUseWebDrive(value);
                }
            }
        }
        
        private bool _UseWebDriveOriginalValue;

        private bool _UseWebDrive;

        /// <summary>
        /// The event args are built once and reused for every notification.
        /// </summary>
        private static readonly PropertyChangedEventArgs _UseWebDriveChangedArgs = CreateArgs<AccountAndFoldersConfigurationVM>(o => o.UseWebDrive);

        /// <summary>Is the feature switched off after it was switched on before?</summary>
        public virtual bool IsSwitchingOffWebDrive
        {
            // True only when the feature was on at page creation and is now off.
            get { return _UseWebDriveOriginalValue && !_UseWebDrive; }
        }
        #endregion

        #region
        /// <summary>Email address for the current WebDrive account.</summary>
        public virtual string CurrentUserEmail
        {
            get
            {
                return _CurrentUserEmail;
            }

            set
            {
                // Notifies only when the value actually changes.
                if (value != _CurrentUserEmail)
                {
                    _CurrentUserEmail = value;
                    RaisePropertyChanged(_CurrentUserEmailChangedArgs);
                }
            }
        }

        private string _CurrentUserEmail;

        private static readonly PropertyChangedEventArgs _CurrentUserEmailChangedArgs = CreateArgs<AccountAndFoldersConfigurationVM>(o => o.CurrentUserEmail);

        /// <summary>Name of the current WebDrive account.</summary>
        public virtual string CurrentAccountName
        {
            get
            {
                return _CurrentAccountName;
            }

            set
            {
                if (value != _CurrentAccountName)
                {
                    // The comparison uses the incoming value, but null or empty is stored as the
                    // default subscription name in square brackets.
                    _CurrentAccountName = string.IsNullOrEmpty(value) ? string.Format("[{0}]", Resources.DefaultSubscriptionName) : value;
                    RaisePropertyChanged(_CurrentAccountNameChangedArgs);
                }
            }
        }

        private string _CurrentAccountName;

        private static readonly PropertyChangedEventArgs _CurrentAccountNameChangedArgs = CreateArgs<AccountAndFoldersConfigurationVM>(o => o.CurrentAccountName);
        #endregion

        /// <summary>New user account used instead of the old one.</summary>  
        public virtual bool IsUserChanged { get; internal set; }
        #endregion

        /// <summary>
        /// When several handlers are attached, the result of the last one is the one used.
        /// </summary>
        public event Func<bool> PreviewChangingUser;
        public event Action UserChanged;

        /// <summary>
        /// A handler that returns false cancels the account change before anything is saved.
        /// </summary>
        public event Func<bool> ChangeAccountDialogDisplayed;
        public event Action ChangeAccountDialogClosed;

        public RelayCommand<IWindow> ChangeAccountCommand { get; private set; }


        /// <summary>
        /// One id is shared by the error and the warning, so the validation step clears one before
        /// it sets the other.
        /// </summary>
        private const string TranscribePendingFolderEmptyErrorId = "TranscribePendingFolderEmptyErrorId";

        /// <summary>
        /// Entry placed in FolderList during transcribe mode that stands for the selected pending
        /// folder.
        /// </summary>
        private TranscribePendingFolderProxyVM _TranscribePendingFolderProxy;

        /// <summary>
        /// Stops the account scanner while the wizard runs; the finally block restarts it and
        /// raises ChangeAccountDialogClosed on every exit path, including a cancel and an
        /// exception.
        /// </summary>
        private void ChangeAccount(IWindow parent)
        {
            Trace.LogEnter("AccountAndFoldersConfigurationVM", "ChangeAccount");
            try
            {
                AccountScanner.I.StopIfRunning();

                if (ChangeAccountDialogDisplayed != null && !ChangeAccountDialogDisplayed())
                {
                    return;
                }
                // The current edits are saved into the data set first so they are kept when Load
                // rebuilds the page from it later.
                this.Save();

                // The wizard view model is built with the role, the current email, the stored
                // password and this page's Dispatcher as constructor arguments.
                ConfigurationWizardVM config = ObjectFactory.GetInstance<ConfigurationWizardVM>(
                    false,
                    new object[] 
                    {
                        SystemSettings.AppType.I.IsAuthor ? UserRole.Author :
                            UserRole.Dictator,
                        CurrentUserEmail, 
                        _Model.APPSETTINGS.GetSettingValue("WebDrive_AccountPassword", string.Empty),
                        this.Dispatcher 
                    }   );

                // With no PreviewChangingUser handler attached, the wizard is allowed to change
                // the user.
                config.PreviewChangingUser += () => (PreviewChangingUser != null) ?  PreviewChangingUser() : true;

                ObjectFactory.GetInstance<IWebDriveConfigurationWizard, WndConfigurationWizard>(false, new object[] { config }).ShowConfigurationWizard(parent.Handle);

                // The settings are read right after the wizard call returns; null means there is
                // nothing to apply, so the model stays unchanged.
                DSAPPSETTINGS newWebDriveSettings = config.WebDriveSettings;

                if (newWebDriveSettings != null)
                {
                    _Model.APPSETTINGS.SetSettingValue("WebDrive_SubscriptionName", newWebDriveSettings.APPSETTINGS.GetSettingValue("WebDrive_SubscriptionName", ""));
                    _Model.APPSETTINGS.SetSettingValue("WebDrive_AccountName", newWebDriveSettings.APPSETTINGS.GetSettingValue("WebDrive_AccountName", ""));
                    _Model.APPSETTINGS.SetSettingValue("WebDrive_AccountPassword", newWebDriveSettings.APPSETTINGS.GetSettingValue("WebDrive_AccountPassword", ""));
                    // A missing subscription id is copied as -1.
                    _Model.APPSETTINGS.SetSettingValue("WebDrive_SubscriptionId", newWebDriveSettings.APPSETTINGS.GetSettingValue("WebDrive_SubscriptionId", -1));
                    _Model.APPSETTINGS.SetSettingValue("WebDrive_BlobPassword", newWebDriveSettings.APPSETTINGS.GetSettingValue("WebDrive_BlobPassword", ""));

                    _Model.APPSETTINGS.SetSettingValue("WebDrive_UseTranscriptionService", newWebDriveSettings.APPSETTINGS.GetSettingValue("WebDrive_UseTranscriptionService", false));
                    _Model.APPSETTINGS.SetSettingValue("WebDrive_TranscriptionServiceEnabledInAccount", newWebDriveSettings.APPSETTINGS.GetSettingValue("WebDrive_TranscriptionServiceEnabledInAccount", false));
                    _Model.APPSETTINGS.SetSettingValue("WebDrive_MultiSpeakerTranscriptionEnabledInAccount", newWebDriveSettings.APPSETTINGS.GetSettingValue("WebDrive_MultiSpeakerTranscriptionEnabledInAccount", false));
                    _Model.APPSETTINGS.SetSettingValue("WebDrive_TSNumberOfSpeakers", newWebDriveSettings.APPSETTINGS.GetSettingValue("WebDrive_TSNumberOfSpeakers", 0));

                    _Model.APPSETTINGS.SetSettingValue("WebDrive_UseVoiceRecognition", newWebDriveSettings.APPSETTINGS.GetSettingValue("WebDrive_UseVoiceRecognition", false));
                    _Model.APPSETTINGS.SetSettingValue("WebDrive_VoiceRecognitionSupportedLanguages", newWebDriveSettings.APPSETTINGS.GetSettingValue("WebDrive_VoiceRecognitionSupportedLanguages", ""));
                    _Model.APPSETTINGS.SetSettingValue("WebDrive_VoiceRecognitionPreferredLanguages", newWebDriveSettings.APPSETTINGS.GetSettingValue("WebDrive_VoiceRecognitionPreferredLanguages", ""));
                    _Model.APPSETTINGS.SetSettingValue("WebDrive_SelectedVoiceRecognitionLanguage", newWebDriveSettings.APPSETTINGS.GetSettingValue("WebDrive_SelectedVoiceRecognitionLanguage", "alw-ASK"));

                    // The live folders are replaced as a whole. Each row is copied through
                    // ItemArray because a DataRow that already belongs to another table cannot be
                    // added to this one.
                    _Model.LIVEFOLDERS.Clear();
                    foreach (var newLiveFolderRow in newWebDriveSettings.LIVEFOLDERS)
                    {
                        DSAPPSETTINGS.LIVEFOLDERSRow copyOfNewLiveFolderRow = _Model.LIVEFOLDERS.NewLIVEFOLDERSRow();
                        copyOfNewLiveFolderRow.ItemArray = newLiveFolderRow.ItemArray;
                        _Model.LIVEFOLDERS.AddLIVEFOLDERSRow(copyOfNewLiveFolderRow);
                    }
                    // Marks the copied rows and settings as unchanged before the page reloads from
                    // them.
                    _Model.AcceptChanges();
                    this.Load();
                    ValidateSelectedTranscribePendingFolder();
                    IsUserChanged = true;
                    // The suspended-account warning needs an owner window; with no Owner set it is
                    // skipped.
                    if (Owner != null && config.IsAccountSuspended)
                    {
                        Owner.ShowWarning(Resources.WarningChangeToSuspendedUser);
                    }
                    // The handler is copied into a local first, so an unsubscribe between the null
                    // check and the call cannot cause a null call.
                    Action onUserChanged = UserChanged;
                    if (onUserChanged != null)
                    {
                        onUserChanged.Invoke();
                    }
                }
            }
            finally
            {
                AccountScanner.I.StartIfNeeded();

                if (ChangeAccountDialogClosed != null)
                {
                    ChangeAccountDialogClosed();
                }
            }
        }

        /// <summary>
        /// The ICollectionView interface enables collections to have the functionalities of current record management, 
        /// custom sorting, filtering, and grouping. Collection views keep track of the current item in the collection.
        /// 
        /// Folders which could be selected as TranscribeFolder
        /// </summary>
        public ICollectionView PendingFolderList { get; private set; }

        /// <summary>
        /// Represents actual content of ICollectionView PendingFolderList 
        /// </summary>
        private ObservableCollection<FolderVM> PendingFolderVMList { get; set; }

        /// <summary>
        /// Keeps the proxy in FolderList pointing at whatever pending folder is current, which can
        /// be null.
        /// </summary>
        private void SelectedPendingFolderChanged()
        {
            _TranscribePendingFolderProxy.FolderVM = PendingFolderList.CurrentItem as FolderVM;
            ValidateSelectedTranscribePendingFolder();
        }

        /// <summary>
        /// Reports a problem only in transcribe mode, with the feature on and no pending folder
        /// selected.
        /// </summary>
        private void ValidateSelectedTranscribePendingFolder()
        {

            FolderVM selectedItem = PendingFolderList.CurrentItem as FolderVM;

            if (UseWebDrive &&
                IsTranscribe &&
                selectedItem == null)
            {
                // With no candidates there is nothing to choose from, so the issue is only a
                // warning; with candidates but no selection it is an error.
                if (PendingFolderList == null || PendingFolderList.IsEmpty)
                {
                    ClearError(TranscribePendingFolderEmptyErrorId);
                    SetWarning(TranscribePendingFolderEmptyErrorId, Resources.WebDriveConfiguration_AccountAndFoldersPage_TranscribeFolderNotSpecifiedError);
                }
                else
                {
                    ClearWarning(TranscribePendingFolderEmptyErrorId);
                    SetError(TranscribePendingFolderEmptyErrorId, Resources.WebDriveConfiguration_AccountAndFoldersPage_TranscribeFolderNotSpecifiedError);
                }
            }
            else
            {
                // Any other state clears both the warning and the error.
                ClearWarning(TranscribePendingFolderEmptyErrorId);
                ClearError(TranscribePendingFolderEmptyErrorId);
            }
        }

        /// <summary>
        /// Folders for Dictationoutbox selection both for author and dictator
        /// </summary>
        public ObservableCollection<IFolderVM> FolderList { get; private set; }

        /// <summary>
        /// Returns a user's owner window
        /// </summary>
        public IWebDriveConfigurationWindow Owner { get; set; }

        /// <summary>
        /// Passed to the configuration wizard when the account is changed.
        /// </summary>
        public Dispatcher Dispatcher { get; set; }

        /// <summary>
        /// The setter does not enforce the 30-second minimum; that is applied only when Load reads
        /// the value.
        /// </summary>
        public int AutoRefreshIntervalSeconds { get; set; }

        /// <summary>
        /// Saved as is by Save.
        /// </summary>
        public bool IsAutoRefreshArchiveFolderEnabled { get; set; }
    }
}
