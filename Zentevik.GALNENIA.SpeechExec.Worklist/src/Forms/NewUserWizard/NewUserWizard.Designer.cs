namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms.NewUserWizard
{
    using System.Windows.Forms;
    using GALNENIA.SpeechExec.UICommon.Controls;
    using Infragistics.Win.Misc;
    using DeviceConfigurationWizard;
    using DeviceConfigurationWizard.Resources;
    using Infragistics.Win.UltraWinTabControl;
    using Infragistics.Win;
    using System.Drawing;
    using GALNENIA.SpeechExec.Core.Exceptions;
    using GALNENIA.SpeechExec.Internal;
    using GALNENIA.SpeechExec.AudioManager.Exceptions;
    using System.Collections;
    using GALNENIA.SpeechExec.UICommon.Forms;
    using GALNENIA.SpeechExec.Common.SystemSettings;
    using GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
    using GALNENIA.SpeechExec.Shared;
    using GALNENIA.SpeechExec.Common.Property;
    using GALNENIA.SpeechExec.UICommon.Controls.FolderList;
    using GALNENIA.SpeechExec.PropertyControls.Classes;
    using GALNENIA.SpeechExec.Common.Utility;
    using SpExec.Core.UI;
    using GALNENIA.SpeechExec.UICommon.UIHelper;
    using GALNENIA.SpeechExec.Worklist.Controllers;
    using GALNENIA.SpeechExec.Recognition.Dragon;
    using GALNENIA.SpeechExec.Recognition.Helpers;
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using GALNENIA.SpeechExec.UICommon.Resources;
    using System.Threading.Tasks;
    using System.Threading;
    using System.Linq;
    using Resources;
    using System.Text.RegularExpressions;
    using GALNENIA.SpeechExec.Common.GroupSettings;
    using SpExec.WebDrive.Client.Activation;
    using SpExec.WebDrive.Client.Activation.ClientState;
    using GALNENIA.SpeechExec.Common.UserSettings;
    using SpExec.Common.Profiles;
    using ClientState = SpExec.WebDrive.Client.Activation.ClientState.ClientStateController;

    public class NewUserWizard : SettingsPanelBase
    {
        private int m_iCurrTabIndex;

        private ControlAccessHelper _controlAccessHelper;

        private SpExec.WebDrive.Client.Advert.AdImage currentAdvertImage;

        private bool _isDragonAvailable;

        private string _dragonUsersFolder;

        private bool _noDragonUsersFound;

        private System.ComponentModel.IContainer components;

        private ExecUltraGroupBox grpFrame;

        private UltraTabControl tcWizardPages;

        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;

        private UltraTabPageControl tpWelcome;

        private UltraTabPageControl tpUserName;

        private UltraTabPageControl tpNetworkFolderSettings;

        private UltraTabPageControl tpSelectWorktype;

        private UltraTabPageControl tpDPMWizardSetting;

        private UltraTabPageControl tpAdditionalInfos;

        private ExecUltraLabelCommonStyle lblWelcome;

        private ExecUltraLabelCommonStyle lblUserNameDescription;

        private ExecUltraLabelCommonStyle lblFolderSettings;

        private ExecUltraLabelCommonStyle lblSelectWorktype;

        private ExecUltraLabelCommonStyle lblDPMWizardSetting;

        private UltraTabPageControl tpNotification;

        private ExecUltraLabelCommonStyle lblNotification;

        private ExecUltraLabelCommonStyle lblAdditionalInfos;

        private System.Collections.Generic.Dictionary<string, int> m_hshTabToHelpIDRelation =
            new Dictionary<string, int>(7);

        private GALNENIA.SpeechExec.Common.SystemSettings.DSSYSSETT.FOLDERSDataTable m_dtFolders =
            new GALNENIA.SpeechExec.Common.SystemSettings.DSSYSSETT.FOLDERSDataTable();

        private ExecUltraLabelCommonStyle lblUserName;

        private ExecCheckBoxCommonStyle chkNotification;

        private UltraButton btnStartDPMWizard;

        private ExecUltraLabelCommonStyle lblWorktype;

        private ExecUltraTextEditorCommonStyle txtSetWorktype;

        private ExecComboBoxCommonStyle cmbSelectWorktype;

        private ExecRadioButtonCommonStyle radUseCustomUserName;

        private ExecRadioButtonCommonStyle radUseWindowsUserName;

        private ExecUltraTextEditorCommonStyle txtUserName;

        private ExecListBox lstFolders;

        private ExecUltraGroupBoxCommonStyle grpFolders;

        private UltraButton btnFolderModify;

        private ExecUltraGroupBoxCommonStyle grpRemindControls;

        private ExecUltraLabelCommonStyle lblNotifMinReminderInterval;

        private ExecUltraLabelCommonStyle lblNotifReminderInterval;

        private ExecCheckBoxCommonStyle chkReminder;

        private ExecUltraNumEditorCommonStyle numReminderInterval;

        private UltraButton btnFolderRemove;

        private ExecCheckBoxCommonStyle chkStartNewUserWizard;

        private UltraButton btnFolderAdd;

        /* FootControlDevice */
        private UltraTabPageControl tpFootControlWizardSetting;

        private UltraButton btnStartFootControlWizard;

        private ExecUltraLabelCommonStyle lblFootControlWizardSetting;

        private ExecUltraLabelCommonStyle lblFootControlButtonHint;

        private UltraPanel panPedalStyle;

        private ExecUltraPanelAsFrame panFolderListBox;

        private PictureBox picAdvert;
        private System.Windows.Forms.Timer timerAdvert;
        private ExecToolTipManager toolTipManager;
        private Label lblCustomPedalSetting;
        private UltraButton btnStartSpeechAirWizard;
        private UltraPanel panSpeechAirSettings;
        private ExecUltraLabelCommonStyle lblSpeechAirWizardSetting;
        private UltraButton btnNewDragonProfile;
        private ExecUltraLabelCommonStyle lblProfileName;
        private ExecRadioButtonCommonStyle radUseDragonUserName;
        private ExecComboBoxCommonStyle cmbDragonUserName;
        private UltraTabPageControl tpSpeechLiveAccountSettings;
        private ExecUltraLabelCommonStyle lblSpeechLiveAccountSettings;
        private UltraButton btnSpeechLiveAccountSettings;

        public NewUserWizard()
        {
            Trace.LogEnter("NewUserWizard", "NewUserWizard");
            this.components = null;
            this.InitializeComponent();
            lstFolders.ItemHeight = (int)(lstFolders.ItemHeight * DpiHelper.GetScaleFactor(true));
            this._controlAccessHelper = new ControlAccessHelper();

            try
            {
                this.InitControlStrings();
                this.SetControlsVisibility();
                this.SetTabs();
                this.GetSettings();
                this.addTabToHelpIDRelations();

                if (!RoleInfo.IsAuthor && SpExec.Common.Environment.ApplicationInfo.I.Level == SpExec.Common.Environment.ApplicationLevel.Client)
                {
                    UserSettController.I.setBoolItemValue(GALNENIA.SpeechExec.Common.Constants.SettingIDs.Notif_ReminderEnabled, false, false);
                }
            }
            catch (Exception e)
            {
                Trace.LogError(e);
            }
        }

        #region public properties

        /// <summary>
        /// Gets if this is the first page of the wizard.
        /// </summary>
        public bool IsFirstPage
        {
            get
            {
                return this.m_iCurrTabIndex <= 0;
            }
        }

        /// <summary>
        /// Gets if this is the last page of the wizard.
        /// </summary>
        public bool IsLastPage
        {
            get
            {
                return this.m_iCurrTabIndex >= this.tcWizardPages.Tabs.Count - 1;
            }
        }

        /// <summary>
        /// Gets if the currently visible page of the wizard is the Folder settings page.
        /// </summary>
        public bool IsFootControlWizardPage
        {
            get
            {
                return (!RoleInfo.IsAuthor && this.tcWizardPages.Tabs[this.m_iCurrTabIndex].Key == this.tpNetworkFolderSettings.Name);
            }
        }

        /// <summary>
        /// Gets if the currently visible page of the wizard is the Username page.
        /// </summary>
        public bool IsUserNamePage
        {
            get
            {
                return (this.tcWizardPages.Tabs[this.m_iCurrTabIndex].Key == this.tpUserName.Name);
            }
        }

        protected override UltraTabControl TabCtrl => tcWizardPages;

        public override int HelpID
        {
            get
            {
                if (TabCtrl.ActiveTab != null)
                {
                    string activatedTab = TabCtrl.ActiveTab.Key;
                    if (m_hshTabToHelpIDRelation.ContainsKey(activatedTab))
                    {
                        return m_hshTabToHelpIDRelation[activatedTab];
                    }
                }
                return base.HelpID;
            } // <get>
        }

        /// <summary>
        /// Gets the list of folder items by the User.
        /// </summary>
        public FolderItem[] Folders
        {
            get
            {
                ArrayList folderItems = new ArrayList();
                foreach (ExecListBoxItem item in lstFolders.Items)
                {
                    folderItems.Add(((FolderListItem)item.Value).FolderItem);
                }

                return (FolderItem[])folderItems.ToArray(typeof(FolderItem));
            }
        }

        /// <summary>
        /// Gets the selected folder item.
        /// </summary>
        protected FolderItem SelectedFolderItem
        {
            get
            {
                if (lstFolders.SelectedItem == null)
                {
                    return null;
                }

                return ((FolderListItem)((ExecListBoxItem)lstFolders.SelectedItem).Value).FolderItem;
            }
        }

        /// <summary>
        /// Gets the selected listbox item.
        /// </summary>
        protected ExecListBoxItem SelectedListBoxItem
        {
            get
            {
                if (lstFolders.SelectedItem == null)
                {
                    return null;
                }

                return (ExecListBoxItem)lstFolders.SelectedItem;
            }
        }

        public string UserNameText
        {
            get
            {
                return this.txtUserName.Text;
            }
            set
            {
                this.txtUserName.Text = value;
            }
        }

        public bool UseCustomUserNameRadioButtonChecked
        {
            get
            {
                return this.radUseCustomUserName.Checked;
            }
        }

        public override GALNENIA.SpeechExec.Common.SystemSettings.SettingsBase SettingsObject
        {
            get
            {
                return base.SettingsObject;
            }
            set
            {
                base.SettingsObject = value;
                addTabToHelpIDRelations();
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Navigates the wizard to display the next page.
        /// </summary>
        /// <returns>The title of the page displayed.</returns>
        public string ShowNextPage()
        {
            Trace.LogEnter("NewUserWizard", "ShowNextPage");

            // If we are already on the last page, return the current title.
            if (this.IsLastPage)
            {
                return this.tcWizardPages.ActiveTab.Text;
            }


            // Otherwise, go to the next page in the wizard.
            this.tcWizardPages.SelectedTab = this.tcWizardPages.Tabs[++this.m_iCurrTabIndex];
            if (this.tcWizardPages.Tabs[this.m_iCurrTabIndex].Key == this.tpAdditionalInfos.Name)
            {
                UpdateCurrentAdvertImage();
                timerAdvert.Interval = 5000;
                timerAdvert.Start();
            }

            if (this.tcWizardPages.SelectedTab.Key == this.tpUserName.Name)
            {
                if (RoleInfo.IsAuthor && _isDragonAvailable && !InitializeDragonUsers())
                {
                    this.radUseDragonUserName.Enabled = false;
                }
            }

            if (this.tcWizardPages.Tabs[this.m_iCurrTabIndex].Key == this.tpSpeechLiveAccountSettings.Name)
            {
                if (this.IsSpeechLiveConfigured())
                    this.tcWizardPages.SelectedTab = this.tcWizardPages.Tabs[++this.m_iCurrTabIndex];
            }
            return this.tcWizardPages.SelectedTab.Text;
        }



        /// <summary>
        /// Navigates the wizard to display the previous page.
        /// </summary>
        /// <returns>The title of the page displayed.</returns>
        public string ShowPreviousPage()
        {
            Trace.LogEnter("NewUserWizard", "ShowPreviousPage");

            // If we are already on the first page, return the current title.
            if (this.IsFirstPage)
            {
                return this.tcWizardPages.ActiveTab.Text;
            }

            // Stop advert timer animation
            if (this.IsLastPage)
            {
                timerAdvert.Stop();
            }
            // Otherwise, go to the previous page in the wizard.
            this.tcWizardPages.SelectedTab = this.tcWizardPages.Tabs[--this.m_iCurrTabIndex];
            if (this.tcWizardPages.Tabs[this.m_iCurrTabIndex].Key == this.tpSpeechLiveAccountSettings.Name)
            {
                if (this.IsSpeechLiveConfigured())
                    this.tcWizardPages.SelectedTab = this.tcWizardPages.Tabs[--this.m_iCurrTabIndex];
            }
            return this.tcWizardPages.SelectedTab.Text;
        }

        public void SetFootControlPedalStyle()
        {
            Trace.LogEnter("NewUserWizard", "SetFootControlPedalStyle");

            lblCustomPedalSetting.Visible = false;
            try
            {
                enFootControlPedalStyle footControlPedalStyle = GALNENIA.SpeechExec.Worklist.Helpers.SpeechMike2ConfigHelper.I.FootControlPedalStyle;

                panPedalStyle.BackgroundImage = DevConfWizResources.ResourceManager.GetObject(footControlPedalStyle.ToString()) as System.Drawing.Image;

                if (footControlPedalStyle == enFootControlPedalStyle.kCustom)
                {
                    panPedalStyle.BackgroundImage = DevConfWizResources.Blank;
                    lblCustomPedalSetting.Visible = true;
                }

                lblFootControlWizardSetting.Text = Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLStrings.TEXT_FOOT_CONTROL_PEDAL_SETTINGS;
                panPedalStyle.Visible = true;
                lblFootControlButtonHint.Visible = true;
                btnStartFootControlWizard.Visible = true;
            }
            catch (Exception e)
            {
                if (e is PedalSettingsNotAvailableException)
                {
                    lblFootControlWizardSetting.Text = (e as PedalSettingsNotAvailableException).LocalizedMessage;
                    lblFootControlWizardSetting.Top = lblNotification.Top;
                    panPedalStyle.Visible = false;
                    lblFootControlButtonHint.Visible = false;
                    btnStartFootControlWizard.Visible = false;
                }
                panPedalStyle.BackgroundImage = DevConfWizResources.ResourceManager.GetObject(enFootControlPedalStyle.kDisabledVariant.ToString()) as System.Drawing.Image;
            }
        }
        #endregion

        #region internal methods

        /// <summary>
        /// Stores the values entered in the wizard into the user settings.
        /// </summary>
        internal void ApplyChanges()
        {
            Trace.LogEnter("NewUserWizard", "ApplyChanges");
            transferSettingsFromControls();

            string userName = "";
            bool useDragonUser = false;
            if (RoleInfo.IsAuthor && !_noDragonUsersFound && this.radUseDragonUserName.Checked)
            {
                userName = (this.cmbDragonUserName.SelectedItem as DragonUser).Name;
                useDragonUser = true;
            }
            else
            {
                userName = (this.radUseWindowsUserName.Checked || this.txtUserName.Text == "") ? SpeechExecEnvironment.I.UserName : this.txtUserName.Text;
            }

            if (!this.radUseDragonUserName.Checked)
            {
                UserSettController.I.setBoolItemValue(Zentevik.GALNENIA.SpeechExec.Common.Constants.SettingIDs.Dict_UseWindowsUserName, this.radUseWindowsUserName.Checked, false);
                UserSettController.I.setBoolItemValue(Zentevik.GALNENIA.SpeechExec.Common.Constants.SettingIDs.Dict_UseCustomUserName, this.radUseCustomUserName.Checked, false);
            }

            bool setAuthorProperty = false;
            AuthorProfile authorProfile = UserSettController.I.getAuthorProfile(userName);
            if (RoleInfo.IsAuthor)
            {
                if (authorProfile == null)
                {
                    authorProfile = new AuthorProfile(userName);
                    authorProfile.FileNamePrefix = userName;
                }
                setAuthorProperty = true;
            }
            else
            {
                UserSettController.I.setStringItemValue(Zentevik.GALNENIA.SpeechExec.Common.Constants.SettingIDs.User_DisplayedName, userName, false);
            }

            if (RoleInfo.IsAuthor)
            {
                UserSettController.I.setFolderItem(this.Folders[0]);
            }
            else
            {
                UserSettController.I.setAllFolderItems(this.Folders, true, Zentevik.GALNENIA.SpeechExec.Common.IDs.FolderType.TRAN_PENDING_FOLDER.ID);
            }

            if (RoleInfo.IsAuthor)
            {
                string worktype = this.txtSetWorktype.Visible ? this.txtSetWorktype.Text : this.cmbSelectWorktype.Text;
                Zentevik.GALNENIA.SpeechExec.DictController.IDictationPropertyInformation worktypeInfo = DictContWrapper.getDictationPropertyInfoObject("Worktype");
                if (worktypeInfo != null && worktypeInfo.EnumValues != null)
                {
                    bool isPredefinedWorktype = false;
                    foreach (Zentevik.GALNENIA.SpeechExec.DictController.IEnumDescription enumValue in worktypeInfo.EnumValues)
                    {
                        if (enumValue.Identifier == worktype)
                        {
                            isPredefinedWorktype = true;
                            break;
                        }
                    }

                    if (!isPredefinedWorktype && UserCustomStringsController.I.Enabled && UserCustomStringsController.I.CustomStringProperties[worktypeInfo.PropertyIdentifier, worktype] == null)
                    {
                        UserCustomStringsController.I.CustomStringProperties.Add(worktypeInfo.PropertyIdentifier, worktype);
                    }
                }

                Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.UserDefaultPropertiesHelper.I.setProperty(authorProfile, "Worktype", worktype);
                if (setAuthorProperty)
                {
                    Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.UserDefaultPropertiesHelper.I.setProperty(authorProfile, "Author", userName);
                }
            }
            else if (GALNENIA.SpeechExec.Common.SystemSettings.AppType.I.WorklistAppType == GALNENIA.SpeechExec.Common.Enums.WorklistAppType.FullApp)
            {
                UserSettController.I.setBoolItemValue(Zentevik.GALNENIA.SpeechExec.Common.Constants.SettingIDs.Notif_NotificationDisabled, !this.chkNotification.Checked, false);
            }

            if (RoleInfo.IsAuthor)
            {
                UserSettController.I.addNewAuthorProfile(authorProfile);
                UserSettController.I.setActiveAuthorProfile(userName, true);
                if (useDragonUser)
                {
                    UpdateDragonUserSettings(userName);
                }
            }
        }

        #endregion

        #region protected methods

        protected virtual void addTabToHelpIDRelations()
        {
            Trace.LogEnter("NewUserWizard", "addTabToHelpIDRelations");

            m_hshTabToHelpIDRelation.Clear();
            m_hshTabToHelpIDRelation.Add(tpWelcome.Name, 89);
            m_hshTabToHelpIDRelation.Add(tpUserName.Name, 90);
            m_hshTabToHelpIDRelation.Add(tpSpeechLiveAccountSettings.Name, 184);
            m_hshTabToHelpIDRelation.Add(tpNetworkFolderSettings.Name, 91);
            if (RoleInfo.IsAuthor)
            {
                m_hshTabToHelpIDRelation.Add(tpDPMWizardSetting.Name, 93);

                if (GALNENIA.SpeechExec.Common.SystemSettings.AppType.I.WorklistAppType == GALNENIA.SpeechExec.Common.Enums.WorklistAppType.FullApp)
                {
                    m_hshTabToHelpIDRelation.Add(tpSelectWorktype.Name, 92);
                }
            }
            else
            {
                m_hshTabToHelpIDRelation.Add(tpFootControlWizardSetting.Name, 106);
                if (GALNENIA.SpeechExec.Common.SystemSettings.AppType.I.WorklistAppType == GALNENIA.SpeechExec.Common.Enums.WorklistAppType.FullApp)
                {
                    m_hshTabToHelpIDRelation.Add(tpNotification.Name, 94);
                }
            }
            m_hshTabToHelpIDRelation.Add(tpAdditionalInfos.Name, 95);
        }

        protected override void setSettIDsToControls()
        {
            Trace.LogEnter("NewUserWizard", "setSettIDsToControls");

            if (null == this.m_settObj)
            {
                return;
            }
            base.setSettIDToCtl(Zentevik.GALNENIA.SpeechExec.Common.Constants.SettingIDs.User_DisplayedName, this.txtUserName);
            base.setSettIDToCtl(Zentevik.GALNENIA.SpeechExec.Common.Constants.SettingIDs.Notif_ForAllDictations, this.chkNotification);

            base.setSettIDToCtl(Zentevik.GALNENIA.SpeechExec.Common.Constants.SettingIDs.Notif_ReminderEnabled, this.chkReminder);
            base.setSettIDToCtl(Zentevik.GALNENIA.SpeechExec.Common.Constants.SettingIDs.Notif_ReminderIntervalMinutes, this.numReminderInterval);

            base.setSettIDToCtl(Zentevik.GALNENIA.SpeechExec.Common.Constants.SettingIDs.WL_StartupNewUserWizard, this.chkStartNewUserWizard);
        }

        protected override void setAdminDefaultableControls()
        {
            Trace.LogEnter("NewUserWizard", "setAdminDefaultableControls");

            storeAdminDefaultableControl(this.radUseCustomUserName, null, null, null, null);

            storeAdminDefaultableControl(this.radUseWindowsUserName, new System.Windows.Forms.Control[] { this.radUseCustomUserName }, this.radUseWindowsUserName, new System.Windows.Forms.Control[] { this.radUseWindowsUserName, this.radUseCustomUserName });
            storeAdminDefaultableControl(this.txtUserName, this.lblUserName, new System.Windows.Forms.Control[] { this.lblUserName });
            storeAdminDefaultableControl(this.chkNotification);

            storeAdminDefaultableControl(this.chkReminder);
            storeAdminDefaultableControl(this.numReminderInterval, this.lblNotifReminderInterval, new System.Windows.Forms.Control[] { this.lblNotifMinReminderInterval });

            storeAdminDefaultableControl(this.chkStartNewUserWizard);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.deinitTimerAdvert();
                if (this._controlAccessHelper != null)
                {
                    this._controlAccessHelper.Dispose();
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void deinitTimerAdvert()
        {
            try
            {
                if (this.timerAdvert != null)
                {
                    this.timerAdvert.Stop();
                    this.timerAdvert.Tick -= this.timerAdvert_Tick;
                    this.timerAdvert.Dispose();
                    this.timerAdvert = null;
                }
            }
            catch (Exception e)
            {
                Trace.LogError(e);
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Gets the lock icon index for the given folder item.
        /// </summary>
        /// <param name="folderItem">The folder item.</param>
        /// <returns>The image index, or -1 if the folder is not locked.</returns>
        private int GetLockIconForFolder(FolderItem folderItem)
        {
            Trace.LogEnter("NewUserWizard", "GetLockIconForFolder");

            if (folderItem.LockedForCurrentUser)
            {
                if (folderItem.LockedByAdminForNewUser || folderItem.LockedByAdminForExistingUser)
                {
                    return 1;
                }
                return 0;
            }
            return -1;
        }

        /// <summary>
        /// Loads the current settings into the controls.
        /// </summary>
        private void GetSettings()
        {
            Trace.LogEnter("NewUserWizard", "GetSettings");

            this.radUseWindowsUserName.Checked = UserSettController.I.getBoolItem(Zentevik.GALNENIA.SpeechExec.Common.Constants.SettingIDs.Dict_UseWindowsUserName).BoolValue;
            this.radUseCustomUserName.Checked = UserSettController.I.getBoolItem(Zentevik.GALNENIA.SpeechExec.Common.Constants.SettingIDs.Dict_UseCustomUserName).BoolValue;

            ArrayList folderItems = new ArrayList();
            lstFolders.ImageList.Images.Add(Zentevik.GALNENIA.SpeechExec.UICommon.Properties.Resources.AdminLocked);
            lstFolders.ImageList.Images.Add(Zentevik.GALNENIA.SpeechExec.UICommon.Properties.Resources.UserLocked);

            if (RoleInfo.IsAuthor)
            {
                FolderItem finishFolder = UserSettController.I.getFolderItem(Zentevik.GALNENIA.SpeechExec.Common.IDs.FolderType.AUTH_FINISH_FOLDER);
                int imageIndex = GetLockIconForFolder(finishFolder);
                folderItems.Add(new ExecListBoxItem(new FolderListItem(finishFolder), imageIndex));
            }
            else
            {
                FolderItem[] pendingFolders = UserSettController.I.getFolderItems(Zentevik.GALNENIA.SpeechExec.Common.IDs.FolderType.TRAN_PENDING_FOLDER);
                if (pendingFolders != null)
                {
                    foreach (FolderItem pendingFolder in pendingFolders)
                    {
                        if (pendingFolder != null)
                        {
                            int imageIndex = GetLockIconForFolder(pendingFolder);
                            folderItems.Add(new ExecListBoxItem(new FolderListItem(pendingFolder), imageIndex));
                        }
                    }
                }
            }
            lstFolders.DataSource = folderItems;

            if (RoleInfo.IsAuthor)
            {
                Zentevik.GALNENIA.SpeechExec.DictController.IDictationPropertyInformation worktypeInfo = DictContWrapper.getDictationPropertyInfoObject("Worktype");
                if (worktypeInfo != null && worktypeInfo.EnumValues != null)
                {
                    this.txtSetWorktype.Visible = false;
                    this.cmbSelectWorktype.Location = this.txtSetWorktype.Location;

                    System.Collections.Specialized.StringCollection worktypes = new System.Collections.Specialized.StringCollection();
                    foreach (Zentevik.GALNENIA.SpeechExec.DictController.IEnumDescription enumValue in worktypeInfo.EnumValues)
                    {
                        worktypes.Add(enumValue.Identifier);
                    }

                    string[] customWorktypes = UserCustomStringsController.I.GetCustomStringsByPropertyID(worktypeInfo.PropertyIdentifier);
                    if (customWorktypes.Length != 0)
                    {
                        worktypes.AddRange(customWorktypes);
                    }
                    this.cmbSelectWorktype.DataSource = worktypes;
                }
                else
                {
                    this.cmbSelectWorktype.Visible = false;
                }
            }
        }

        /// <summary>
        /// Stores the Dragon related settings for the selected Dragon user.
        /// </summary>
        /// <param name="userName">The name of the Dragon user.</param>
        private void UpdateDragonUserSettings(string userName)
        {
            Trace.LogEnter("NewUserWizard", "UpdateDragonUserSettings");

            UserSettController.I.setBoolItemValue(Zentevik.GALNENIA.SpeechExec.Common.Constants.SettingIDs.SR_UseDragonRecognition, true, true);
            SRController.UpdateSRRelatedUI(false);
            UserSettController.I.setStringItemValue(Zentevik.GALNENIA.SpeechExec.Common.Constants.SettingIDs.SR_DragonUserName, userName, false);

            List<DragonTopic> topics = SingletonManager.DragonProfileManager.GetTopicsByUser(_dragonUsersFolder, userName);
            if (topics.FirstOrDefault() != null)
            {
                UserSettController.I.setStringItemValue(Zentevik.GALNENIA.SpeechExec.Common.Constants.SettingIDs.SR_DragonTopic, topics[0].Name, false);
            }

            List<DictationSource> sources = SingletonManager.DragonProfileManager.GetSourcesByUser(_dragonUsersFolder, userName);
            DictationSource source = sources.FirstOrDefault(x => Zentevik.GALNENIA.SpeechExec.Recognition.Dragon.DragonWrapper.GetSourceType(x.DictationSourceId) == Zentevik.GALNENIA.SpeechExec.Recognition.Dragon.DragonWrapper.SourceType.DigitalRecorder);
            if (source == null)
            {
                source = sources.FirstOrDefault(x => Zentevik.GALNENIA.SpeechExec.Recognition.Dragon.DragonWrapper.GetSourceType(x.DictationSourceId) == Zentevik.GALNENIA.SpeechExec.Recognition.Dragon.DragonWrapper.SourceType.Microphone);
                if (source == null)
                {
                    source = sources[0];
                }
            }

            UserSettController.I.setIntItemValue(Zentevik.GALNENIA.SpeechExec.Common.Constants.SettingIDs.SR_DragonSpeaker, sources.IndexOf(source), false);
            UserSettController.I.setIntItemValue(Zentevik.GALNENIA.SpeechExec.Common.Constants.SettingIDs.SR_DragonOfflineSpeaker, sources.IndexOf(source), false);
        }

        /// <summary>
        /// Removes the pages that are not relevant for the current role.
        /// </summary>
        private void SetTabs()
        {
            Trace.LogEnter("NewUserWizard", "SetTabs");

            if (RoleInfo.IsAuthor)
            {
                this.tcWizardPages.Tabs.Remove(base.getUltraTabByName(this.tpNotification.Name));
                this.tcWizardPages.Tabs.Remove(base.getUltraTabByName(this.tpFootControlWizardSetting.Name));
                this.tpNotification = null;
                this.tpFootControlWizardSetting = null;
            }
            else
            {
                this.tcWizardPages.Tabs.Remove(base.getUltraTabByName(this.tpSelectWorktype.Name));
                this.tcWizardPages.Tabs.Remove(base.getUltraTabByName(this.tpDPMWizardSetting.Name));
                this.tpSelectWorktype = null;
                this.tpDPMWizardSetting = null;
            }
        }

        /// <summary>
        /// Sets the role specific texts of the controls.
        /// </summary>
        private void InitControlStrings()
        {
            Trace.LogEnter("NewUserWizard", "InitControlStrings");

            if (!RoleInfo.IsAuthor)
            {
                this.lblUserNameDescription.Text = WLStrings.LABEL_NEW_USER_WIZARD_USER_NAME_DESCRIPTION_TRANSCRIBE;
                this.lblFolderSettings.Text = WLStrings.LABEL_NEW_USER_WIZARD_FOLDER_SETTINGS;
                this.grpFolders.Text = WLStrings.LABEL_NEW_USER_WIZARD_PENDING_FOLDERS;
            }

            if (GroupSettingsManager.I.LoginSettings.LoginType != LoginTypeEnum.Windows)
            {
                this.radUseWindowsUserName.Text = string.Format(UICommonStrings.LABEL_USE_LOGGED_IN_USERNAME, SpeechExecEnvironment.I.UserName);
            }
        }

        /// <summary>
        /// Sets the visibility and the enabled state of the controls depending on the role.
        /// </summary>
        private void SetControlsVisibility()
        {
            Trace.LogEnter("NewUserWizard", "SetControlsVisibility");

            if (RoleInfo.IsAuthor)
            {
                this.btnFolderAdd.Visible = false;
                this.btnFolderRemove.Visible = false;
            }

            _controlAccessHelper.AddCheckWatch(this.radUseCustomUserName, this.txtUserName);
            _controlAccessHelper.AddCheckWatch(this.chkReminder, this.numReminderInterval);

            if (RoleInfo.IsAuthor && SpExec.Common.Environment.ApplicationInfo.I.Level == SpExec.Common.Environment.ApplicationLevel.Client)
            {
                _isDragonAvailable = SingletonManager.DragonEnvironment.CheckDragon(false) && UserSettController.QuickAccess.IsSrLicenseAvailable;
                this.radUseDragonUserName.Enabled = _isDragonAvailable;
                this.cmbDragonUserName.Enabled = false;
                this.btnNewDragonProfile.Enabled = false;
            }
            else
            {
                this.radUseDragonUserName.Visible = false;
                this.lblProfileName.Visible = false;
                this.cmbDragonUserName.Visible = false;
                this.btnNewDragonProfile.Visible = false;
                this.radUseCustomUserName.Top = this.radUseDragonUserName.Top;
                this.lblUserName.Top = this.lblProfileName.Top;
                this.txtUserName.Top = this.cmbDragonUserName.Top;
            }
        }

        /// <summary>
        /// Adds a new folder item to the folder list.
        /// </summary>
        /// <param name="newFolderItem">The folder item to add.</param>
        private void AddNewFolderItem(FolderItem newFolderItem)
        {
            Trace.LogEnter("NewUserWizard", "AddNewFolderItem");

            if (newFolderItem != null)
            {
                ArrayList folderItems = (ArrayList)lstFolders.DataSource;
                folderItems.Add(new ExecListBoxItem(new FolderListItem(newFolderItem)));
                lstFolders.DataSource = folderItems.Clone();

                this.btnFolderModify.Enabled = this.SelectedFolderItem != null && this.SelectedListBoxItem.ImageIndex == -1;
                this.btnFolderRemove.Enabled = folderItems.Count > 1 && this.SelectedListBoxItem.ImageIndex == -1;
            }
        }

        /// <summary>
        /// Removes the folder item at the given index from the folder list.
        /// </summary>
        /// <param name="folderIndex">The index of the folder item.</param>
        private void RemoveFolderItem(int folderIndex)
        {
            Trace.LogEnter("NewUserWizard", "RemoveFolderItem", "{0}", new object[] { folderIndex });

            ArrayList folderItems = (ArrayList)lstFolders.DataSource;
            folderItems.RemoveAt(folderIndex);
            lstFolders.DataSource = folderItems.Clone();

            this.btnFolderModify.Enabled = this.SelectedFolderItem != null && this.SelectedListBoxItem.ImageIndex == -1;
            this.btnFolderRemove.Enabled = folderItems.Count > 1 && this.SelectedListBoxItem.ImageIndex == -1;
        }

        /// <summary>
        /// Transfers the edited properties into the folder item.
        /// </summary>
        /// <param name="properties">The edited properties.</param>
        /// <param name="folderItem">The folder item to update.</param>
        private void SaveChangesToFolderItem(PropertyColl properties, FolderItem folderItem)
        {
            Trace.LogEnter("NewUserWizard", "SaveChangesToFolderItem");

            if (folderItem != null)
            {
                foreach (Zentevik.GALNENIA.SpeechExec.Common.Property.Property property in properties)
                {
                    if (property.UniqueID == m_dtFolders.DISPLAY_NAMEColumn.ColumnName)
                    {
                        folderItem.DisplayName = property.Value;
                    }
                    else if (property.UniqueID == m_dtFolders.PATHColumn.ColumnName)
                    {
                        string newPath = DirectoryHelper.resolvePath(property.Value).Trim();
                        string oldPath = DirectoryHelper.resolvePath(folderItem.Path).Trim();
                        if (newPath.ToLower() != oldPath.ToLower())
                        {
                            folderItem.Path = property.Value;
                            if (newPath != "" && !DirectoryHelper.directoryExists(newPath))
                            {
                                try
                                {
                                    DirectoryHelper.createDirectory(newPath);
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }
                }

                ArrayList folderItems = (ArrayList)lstFolders.DataSource;
                lstFolders.DataSource = folderItems.Clone();
            }
        }

        /// <summary>
        /// Creates the property collection used to edit the given folder item.
        /// </summary>
        /// <param name="folderItem">The folder item.</param>
        /// <returns>The property collection, or null if no folder item is given.</returns>
        private PropertyColl GetFolderItemPropColl(FolderItem folderItem)
        {
            Trace.LogEnter("NewUserWizard", "GetFolderItemPropColl");

            if (folderItem == null)
            {
                return null;
            }

            PropertyColl properties = new PropertyColl();
            bool editable = !UserSettController.I.getBoolItem(Zentevik.GALNENIA.SpeechExec.Common.Constants.SettingIDs.Folder_OverrideSettingsItem).Locked;

            Zentevik.GALNENIA.SpeechExec.Common.Property.Property property = new FolderNodeProperty(m_dtFolders.TYPEColumn.ColumnName);
            property.Value = folderItem.Type.Text;
            properties.Add(property);

            property = new FolderNodeProperty(m_dtFolders.DISPLAY_NAMEColumn.ColumnName);
            property.Value = folderItem.DisplayName;
            property.Editable = editable && !folderItem.LockedForCurrentUser;
            property.Required = true;
            properties.Add(property);

            property = new FolderNodeProperty(m_dtFolders.PATHColumn.ColumnName);
            property.Type = enBasicTypes.Directory;
            property.Value = folderItem.Path;
            property.Editable = editable && !folderItem.LockedForCurrentUser;
            property.Required = true;
            properties.Add(property);

            return properties;
        }

        /// <summary>
        /// Shows the current advert image, or the default one if none is available.
        /// </summary>
        private void UpdateCurrentAdvertImage()
        {
            Trace.LogEnter("NewUserWizard", "UpdateCurrentAdvertImage");

            currentAdvertImage = SpExec.WebDrive.Client.Advert.Advertiser.I.GetCurrentAdImage(SpExec.WebDrive.Client.Advert.SEADPlacementType.WizardStart);
            if (currentAdvertImage != null)
            {
                try
                {
                    picAdvert.Image = System.Drawing.Image.FromFile(currentAdvertImage.LocalCacheFilePath);
                    UpdateAdvertImageTooltip(currentAdvertImage.Url);
                }
                catch
                {
                    picAdvert.Image = GetDefaultAdImage();
                    UpdateAdvertImageTooltip(SpExec.WebDrive.Client.Advert.Advertiser.I.GetDefaultAdUrl(SpExec.WebDrive.Client.Advert.SEADPlacementType.WizardStart));
                    currentAdvertImage = null;
                }
            }
            else
            {
                picAdvert.Image = GetDefaultAdImage();
                UpdateAdvertImageTooltip(SpExec.WebDrive.Client.Advert.Advertiser.I.GetDefaultAdUrl(SpExec.WebDrive.Client.Advert.SEADPlacementType.WizardStart));
            }
        }

        /// <summary>
        /// Gets the default advert image for the current language, falling back to English.
        /// </summary>
        private System.Drawing.Image GetDefaultAdImage()
        {
            try
            {
                return GetDefaultAdImage(Zentevik.GALNENIA.SpeechExec.Common.Resources.CultureInfoManager.CurrentSpeechExecCultureInfo.Name);
            }
            catch
            {
                return GetDefaultAdImage("en");
            }
        }

        /// <summary>
        /// Gets the default advert image for the given language.
        /// </summary>
        /// <param name="languageCode">The language code.</param>
        private System.Drawing.Image GetDefaultAdImage(string languageCode)
        {
            Trace.LogEnter("NewUserWizard", "GetDefaultAdImage");

            System.Reflection.Assembly resourceAssembly = System.Reflection.Assembly.GetAssembly(typeof(SpExec.WebDrive.Client.Properties.Resources));
            string resourceName = string.Format("SpExec.WebDrive.Client.Resources.DefaultAds.NewUserWizard_{0}.png", languageCode);
            using (System.IO.Stream imageStream = resourceAssembly.GetManifestResourceStream(resourceName))
            {
                using (System.Drawing.Image streamImage = System.Drawing.Image.FromStream(imageStream))
                {
                    return new System.Drawing.Bitmap(streamImage);
                }
            }
        }

        /// <summary>
        /// Sets the tooltip of the advert image.
        /// </summary>
        /// <param name="url">The url the advert leads to.</param>
        private void UpdateAdvertImageTooltip(string url)
        {
            Trace.LogEnter("NewUserWizard", "UpdateAdvertImageTooltip", "{0}", new object[] { url });

            this.toolTipManager.SetUltraToolTip(this.picAdvert, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo()
            {
                ToolTipText = string.Format(SpExec.WebDrive.Client.Properties.Resources.AdvertImageTooltipText, url)
            });
        }

        /// <summary>
        /// Fills the 'cmbDragonUserName' combobox with the Dragon users while a progress form is shown.
        /// </summary>
        /// <returns>True if the Dragon users could be collected.</returns>
        private bool InitializeDragonUsers()
        {
            Trace.LogEnter("NewUserWizard", "InitializeDragonUsers");

            bool initializedSuccessfully = true;
            using (Zentevik.GALNENIA.SpeechExec.UICommon.Forms.ProgressForms.TransparentProgress progressForm = new Zentevik.GALNENIA.SpeechExec.UICommon.Forms.ProgressForms.TransparentProgress())
            {
                progressForm.StartPosition = FormStartPosition.CenterParent;
                progressForm.Text = WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC;
                progressForm.Icon = FormManager.I.WLMain.Icon;
                progressForm.CancelButtonEnabled = false;
                progressForm.CancelButtonVisible = false;
                progressForm.ProgressBarVisible = false;

                Task.Factory.StartNew(() =>
                {
                    try
                    {
                        progressForm.Begin();
                        progressForm.SetProgressLabel(WLStrings.TEXT_COLLECTING_DRAGON_USERS);

                        _dragonUsersFolder = SingletonManager.DragonWrapper.IsRoamingUsed
                            ? UserSettController.QuickAccess.SR_DragonRoamingDirectory
                            : Zentevik.GALNENIA.SpeechExec.Recognition.Dragon.DragonWrapper.DragonLocalUserDirectoryIdentifier;

                        List<DragonUser> dragonUsers = SingletonManager.DragonProfileManager.GetUsers(_dragonUsersFolder, true);
                        DragonUser[] arrUsers = new DragonUser[dragonUsers.Count];
                        dragonUsers.CopyTo(arrUsers);

                        if (arrUsers.Length == 0)
                        {
                            _noDragonUsersFound = true;
                            cmbDragonUserName.DataSource = new List<DragonUser>() { new DragonUser(WLStrings.TEXT_DRAGON_PROFILES_NOT_FOUND) };
                        }
                        else
                        {
                            _noDragonUsersFound = false;
                            dragonUsers = arrUsers.ToList();
                            dragonUsers.Sort();
                            cmbDragonUserName.DataSource = dragonUsers;
                        }
                    }
                    catch (Exception ex)
                    {
                        initializedSuccessfully = false;
                        Trace.LogError(ex);
                        FormManager.MsgBoxError(ex.Message);
                    }
                    finally
                    {
                        progressForm.End();
                    }
                }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());

                progressForm.ShowDialog(this.FindForm());
            }

            return initializedSuccessfully;
        }

        /// <summary>
        /// Raises the <see cref="SelectedDragonUserChanged"/> event.
        /// </summary>
        private void ThrowSelectedDragonUserChangedEvent()
        {
            Trace.LogEnter("NewUserWizard", "ThrowSelectedDragonUserChangedEvent");

            SelectedDragonUserChanged?.Invoke(this.radUseDragonUserName.Checked && _noDragonUsersFound);
        }

        /// <summary>
        /// Gets if the SpeechLive account is already configured.
        /// </summary>
        private bool IsSpeechLiveConfigured()
        {
            Trace.LogEnter("NewUserWizard", "IsSpeechLiveConfigured");

            AggregatedClientState clientState = Zentevik.GALNENIA.SpeechExec.Core.ObjectFactory.GetInstance<ClientState>(false).ClientState;
            return clientState != AggregatedClientState.NotConfigured && clientState != AggregatedClientState.Disconnected;
        }

        /// <summary>
        /// Shows the SpeechLive connection confirmation and moves on to the next page.
        /// </summary>
        private void ShowSpeechLiveConnectionConfirmationMessage()
        {
            Trace.LogEnter("NewUserWizard", "ShowSpeechLiveConnectionConfirmationMessage");

            string message = Regex.Replace(WLStrings.TEXT_SPEECHLIVE_CONNECTION_COMPLETED_SUCCESSFULLY, "{{SpeechLiveAccountName}}", Zentevik.GALNENIA.SpeechExec.Worklist.Licensing.LicenseChecker.I.LoggedInSpeechLiveAccountName, RegexOptions.IgnoreCase);
            message = Regex.Replace(message, "{{SpeechLiveUserEmail}}", Zentevik.GALNENIA.SpeechExec.Worklist.Licensing.LicenseChecker.I.LoggedInUserEmail, RegexOptions.IgnoreCase);
            FormManager.MsgBox(message, WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC);

            this.tcWizardPages.SelectedTab = this.tcWizardPages.Tabs[++this.m_iCurrTabIndex];
        }

        /// <summary>
        /// Validates the folder properties before the property dialog is closed.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        private void onShowFolderPropertiesOKButtonClick(Zentevik.GALNENIA.SpeechExec.UICommon.Forms.Classes.PropertyListCancelEventArgs e)
        {
            Trace.LogEnter("NewUserWizard", "onShowFolderPropertiesOKButtonClick");

            if (!PropertyControlHelperFunctions.validateAllRequiredAttributes(e.Properties))
            {
                e.Cancel = true;
                PropertyHelper.showMissingRequiredPropertiesDialog(FormManager.I.TopMostForm);
            }
            else if (!PropertyControlHelperFunctions.validateDirectoryAndFileAttributes(e.Properties, false, DirectoryHelper.FolderVariables))
            {
                e.Cancel = true;
                PropertyHelper.showProblematicDirectoryAndFilePropertiesDialog(FormManager.I.TopMostForm);
            }
        }

        #endregion

        #region auto-generated designer handler functions
        public event EventHandler OnUserNameTextChanged;

        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void btnStartDPMWizard_Click(object sender, EventArgs e)
        {
            Trace.LogEnter("NewUserWizard", "btnStartDPMWizard_Click");

            if (DPMController.I.isOnlyOneDPMConnected(WLStrings.MESSAGE_ERROR_DPM_NO_CONNECTED_DEVICE, WLStrings.MESSAGE_ERROR_TOO_MUCH_DEVICES))
            {
                DPMController.I.showSettingsDialog(true);
            }
        }

        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void btnStartSpeechAirWizard_Click(object sender, EventArgs e)
        {
            Trace.LogEnter("NewUserWizard", "btnStartSpeechAirWizard_Click");

            SpeechAirController.I.ShowWizard();
        }

        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void btnFolderModify_Click(object sender, EventArgs e)
        {
            Trace.LogEnter("NewUserWizard", "btnFolderModify_Click");

            PropertyColl properties = GetFolderItemPropColl(this.SelectedFolderItem);
            if (properties == null)
            {
                return;
            }

            using (FrmPropertyList dlgProperties = new FrmPropertyList())
            {
                dlgProperties.Text = WLStrings.FORM_TITLE_EDIT_FOLDER_PROPERTIES;
                dlgProperties.HelpID = 52;
                dlgProperties.ViewStyle = Zentevik.GALNENIA.SpeechExec.PropertyControls.AdvPropCtlViewStyleEnum.Grid;
                dlgProperties.OKButtonClick += onShowFolderPropertiesOKButtonClick;
                dlgProperties.Properties = properties;

                if (DialogResult.Cancel != dlgProperties.ShowDialog(WorklistMainClass.I.MainForm))
                {
                    SaveChangesToFolderItem(dlgProperties.Properties, this.SelectedFolderItem);
                }
            }
        }

        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void btnFolderAdd_Click(object sender, EventArgs e)
        {
            Trace.LogEnter("NewUserWizard", "btnFolderAdd_Click");

            FolderItem newFolderItem = new FolderItem(Zentevik.GALNENIA.SpeechExec.Common.IDs.FolderType.TRAN_PENDING_FOLDER, UICommonStrings.NEW_FOLDER_DISPLAY_NAME);
            newFolderItem.Visible = true;
            newFolderItem.ShowSubfoldersInTree = true;
            PropertyColl properties = GetFolderItemPropColl(newFolderItem);

            using (FrmPropertyList dlgProperties = new FrmPropertyList())
            {
                dlgProperties.Text = WLStrings.FORM_TITLE_CREATE_NEW_FOLDER;
                dlgProperties.HelpID = 52;
                dlgProperties.ViewStyle = Zentevik.GALNENIA.SpeechExec.PropertyControls.AdvPropCtlViewStyleEnum.Grid;
                dlgProperties.OKButtonClick += onShowFolderPropertiesOKButtonClick;
                dlgProperties.Properties = properties;

                if (DialogResult.Cancel != dlgProperties.ShowDialog(WorklistMainClass.I.MainForm))
                {
                    SaveChangesToFolderItem(dlgProperties.Properties, newFolderItem);
                    AddNewFolderItem(newFolderItem);
                }
            }
        }

        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void btnFolderRemove_Click(object sender, EventArgs e)
        {
            Trace.LogEnter("NewUserWizard", "btnFolderRemove_Click");

            RemoveFolderItem(lstFolders.SelectedIndex);
        }

        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void lstFolders_SelectedIndexChanged(object sender, EventArgs e)
        {
            Trace.LogEnter("NewUserWizard", "lstFolders_SelectedIndexChanged");

            ArrayList folderItems = (ArrayList)lstFolders.DataSource;
            this.btnFolderModify.Enabled = this.SelectedFolderItem != null && this.SelectedListBoxItem.ImageIndex == -1;
            this.btnFolderRemove.Enabled = this.SelectedFolderItem != null && folderItems != null && folderItems.Count > 1 && this.SelectedListBoxItem.ImageIndex == -1;
        }

        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void txtUserName_TextChanged(object sender, EventArgs e)
        {
            Trace.LogEnter("NewUserWizard", "txtUserName_TextChanged");

            if (this.OnUserNameTextChanged != null)
            {
                // raise the UserNameChanged event.
                this.OnUserNameTextChanged(sender, e);
            }
        }

        public event EventHandler OnUseWindowsUserNameRadioButtonCheckedChanged;

        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void radUseWindowsUserName_CheckedChanged(object sender, EventArgs e)
        {
            Trace.LogEnter("NewUserWizard", "radUseWindowsUserName_CheckedChanged");

            if (this.OnUseWindowsUserNameRadioButtonCheckedChanged != null)
            {
                // raise the radUseWindowsUserName_CheckedChanged event.
                this.OnUseWindowsUserNameRadioButtonCheckedChanged(sender, e);
            }
        }

        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void NewUserWizard_Load(object sender, EventArgs e)
        {
            Trace.LogEnter("NewUserWizard", "NewUserWizard_Load");
        }

        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void btnStartFootControlWizard_Click(object sender, EventArgs e)
        {
            Trace.LogEnter("NewUserWizard", "btnStartFootControlWizard_Click");

            GALNENIA.SpeechExec.Worklist.Helpers.SpeechMike2ConfigHelper.I.showFootControlDeviceConfigWizard(true);
            // pedal style might have changed -> update page
            SetFootControlPedalStyle();
        }

        /// <summary>
        /// Handles the tick event of the <see cref="timerAdvert"/> timer.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void timerAdvert_Tick(object sender, EventArgs e)
        {
            try
            {
                this.timerAdvert.Stop();
                UpdateCurrentAdvertImage();
            }
            catch (Exception exc)
            {
                Trace.LogError(exc);
            }
            finally
            {
                this.timerAdvert.Start();
            }
        }

        /// <summary>
        /// Handles the Click event of the pictAdvert control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void pictAdvert_Click(object sender, EventArgs e)
        {
            Trace.LogEnter("NewUserWizard", "pictAdvert_Click");
            SpExec.WebDrive.Client.Advert.Advertiser.I.OpenAdUrl(currentAdvertImage, SpExec.WebDrive.Client.Advert.SEADPlacementType.WizardStart);
        }

        /// <summary>
        /// Event handling method for the btnNewDragonProfile Click event.
        /// Create a new Dragon user profile.
        /// </summary>
        /// <param name="sender">The sender of the event (btnNewDragonProfile instance).</param>
        /// <param name="e">The event arguments.</param>
        private void btnNewDragonProfile_Click(object sender, EventArgs e)
        {
            Trace.LogEnter("NewUserWizard", "btnNewDragonProfile_Click");

            try
            {
                if (UserSettController.I.getBoolItem(Zentevik.GALNENIA.SpeechExec.Common.Constants.SettingIDs.SR_ShowCreateDragonProfileWarning).BoolValue)
                {
                    using (FrmMessageWithDisableChk dlgWarn = new FrmMessageWithDisableChk())
                    {
                        dlgWarn.Icon = SystemIcons.Information;
                        dlgWarn.Text = UICommonStrings.TITLE_CREATING_DRAGON_PROFILE;
                        dlgWarn.Message = UICommonStrings.MESSAGE_BEFORE_CREATING_DRAGON_PROFILE;
                        dlgWarn.MessageBoxButtons = MessageBoxButtons.OK;
                        dlgWarn.ShowDialog(this.FindForm());

                        if (dlgWarn.CheckBoxChecked)
                        {
                            UserSettController.I.setBoolItemValue(Zentevik.GALNENIA.SpeechExec.Common.Constants.SettingIDs.SR_ShowCreateDragonProfileWarning, false, false);
                        }
                    }
                }

                btnNewDragonProfile.Enabled = false;
                SingletonManager.DragonWrapper.DialogClosed += DragonWrapper_DialogClosed;
                SingletonManager.DragonWrapper.CreateDragonProfile(this.FindForm() as IWindow);
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
                FormManager.MsgBoxError(ex.Message);
            }
        }//btnNewDragonProfile_Click

        /// <summary>
        /// Event handler method for the DialogClosed event of the DragonWrapper instance.
        /// Initializes the 'cmbDragonUserName' combobox with the dragon users, and open the 'cmbDragonUserName' combobox if selection has failed.
        /// </summary>
        /// <param name="state">Indicates if the close of the engine is catched by a dialog.</param>
        private void DragonWrapper_DialogClosed(Zentevik.GALNENIA.SpeechExec.Recognition.Enums.RecognitionState state)
        {
            Trace.LogEnter("NewUserWizard", "DragonWrapper_DialogClosed");
            if (state == Zentevik.GALNENIA.SpeechExec.Recognition.Enums.RecognitionState.Unavailable)
            {
                btnNewDragonProfile.Enabled = true;
                try
                {
                    SingletonManager.DragonWrapper.DialogClosed -= DragonWrapper_DialogClosed;
                }
                catch { }

                using (FrmInitSREngine frmProgress = new FrmInitSREngine())
                {
                    Form parentForm = this.FindForm();
                    frmProgress.FormText = parentForm.Text;
                    frmProgress.LabelText = UICommonStrings.MESSAGE_UPDATEING_DRAGON_PROFILES;
                    frmProgress.SecondPaint += (s, e) =>
                    {
                        try
                        {
                            List<DragonUser> updatedUsers = null;
                            try
                            {
                                 updatedUsers = SingletonManager.DragonProfileManager.UpdateUsers(_dragonUsersFolder);
                            }
                            catch (Exception ex)
                            {
                                Trace.LogError(ex);
                                FormManager.MsgBoxError(ex.Message);
                            }

                            try
                            {
                                DragonUser[] arrUsers = new DragonUser[updatedUsers.Count];
                                updatedUsers.CopyTo(arrUsers);
                                DragonUser userToSelect = null;
                                Exception ex = null;

                                try
                                {
                                    userToSelect = arrUsers.Single(x => !((cmbDragonUserName.DataSource as List<DragonUser>).Contains(x)));
                                }
                                catch (Exception exc)
                                {
                                    ex = exc;
                                }

                                _noDragonUsersFound = false;
                                cmbDragonUserName.Enabled = true;
                                updatedUsers = arrUsers.ToList();
                                updatedUsers.Sort();
                                cmbDragonUserName.DataSource = updatedUsers;

                                if (userToSelect != null)
                                {
                                    cmbDragonUserName.SelectedItem = userToSelect;
                                }

                                if (ex != null)
                                {
                                    throw ex;
                                }
                            }
                            catch (Exception ex)
                            {
                                Trace.LogError(ex);
                                _noDragonUsersFound = true;
                                ThrowSelectedDragonUserChangedEvent();
                                FormManager.MsgBox(WLStrings.MESSAGE_ERROR_SELECTING_NEW_DRAGON_USER_FAILED, WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                cmbDragonUserName.DroppedDown = true;
                                _noDragonUsersFound = false;
                            }
                        }
                        finally
                        {
                            frmProgress.Close();
                        }
                    };
                    frmProgress.ShowDialog(parentForm);
                }

            }
        }//DragonWrapper_DialogClosed

        /// <summary>
        /// Event handling method for the cmbDragonUserName EnabledChanged event.
        /// Ensures that the combobox is always displayed as disabled if no Dragon users were found
        /// on the current computer, even when the combobox possibly become enabled by other means.
        /// </summary>
        /// <param name="sender">The sender of the event (cmbDragonUserName instance).</param>
        /// <param name="e">The event arguments.</param>
        private void cmbDragonUserName_EnabledChanged(object sender, EventArgs e)
        {
            Trace.LogEnter("NewUserWizard", "cmbDragonUserName_EnabledChanged");
            if (_noDragonUsersFound)
            {
                cmbDragonUserName.Enabled = false;
            }
        }//cmbDragonUserName_EnabledChanged

        /// <summary>
        /// Event handling method for the radUseDragonUserName CheckedChanged event.
        /// Enables the userlist combobox if the radUseDragonUserName radio button is checked,
        /// even if radUseCustomUserName was checked previously, and handles situation if Dragon userlists are empty.
        /// </summary>
        /// <param name="sender">The sender of the event (radDragonUserName instance).</param>
        /// <param name="e">The event arguments.</param>
        private void radUseDragonUserName_CheckedChanged(object sender, EventArgs e)
        {
            Trace.LogEnter("NewUserWizard", "radUseDragonUserName_CheckedChanged");
            if (radUseDragonUserName.Checked)
            {
                cmbDragonUserName.Enabled = true;
                if (SingletonManager.DragonEnvironment.DragonProductInfo.IsDMPE4VersionEU)
                {
                    btnNewDragonProfile.Enabled = false;
                }
                else
                {
                    btnNewDragonProfile.Enabled = true;
                }
            }
            else
            {
                cmbDragonUserName.Enabled = false;
                btnNewDragonProfile.Enabled = false;
            }

            ThrowSelectedDragonUserChangedEvent();
        }//radDragonUserName_CheckedChanged

        /// <summary>
        /// Event handling method for the cmbDragonUserName SelectedIndexChanged event.
        /// Raises the SelectedDragonUserChanged event to ensure the 'Next' button is enabled or disabled depending if
        /// the necessary settings are set, or if no Dragon users found on the current computer.
        /// </summary>
        /// <param name="sender">The sender of the event. (cmbDragonUserName instance).</param>
        /// <param name="e">The event arguments.</param>
        private void cmbDragonUserName_SelectedIndexChanged(object sender, EventArgs e)
        {
            Trace.LogEnter("NewUserWizard", "cmbDragonUserName_SelectedIndexChanged");
            ThrowSelectedDragonUserChangedEvent();
        }

        private void cmbDragonUserName_DropDownClosed(object sender, EventArgs e)
        {
            Trace.LogEnter("NewUserWizard", "cmbDragonUserName_DropDownClosed");
            ThrowSelectedDragonUserChangedEvent();
        }

        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void btnSpeechLiveAccountSettings_Click(object sender, EventArgs e)
        {
            Trace.LogEnter("NewUserWizard", "btnSpeechLiveAccountSettings_Click");

            GALNENIA.SpeechExec.Worklist.FunctionalityManagement.FunctionalityHandlers.ShowSpeechLiveWizard(openedFromNewUserWizard: true);
            if (this.IsSpeechLiveConfigured())
                this.ShowSpeechLiveConnectionConfirmationMessage();
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewUserWizard));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab9 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab5 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab6 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab7 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab8 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.tpWelcome = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.lblWelcome = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraLabelCommonStyle();
            this.tpUserName = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.radUseCustomUserName = new GALNENIA.SpeechExec.UICommon.Controls.ExecRadioButtonCommonStyle();
            this.lblUserName = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraLabelCommonStyle();
            this.radUseDragonUserName = new GALNENIA.SpeechExec.UICommon.Controls.ExecRadioButtonCommonStyle();
            this.txtUserName = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraTextEditorCommonStyle();
            this.cmbDragonUserName = new GALNENIA.SpeechExec.UICommon.Controls.ExecComboBoxCommonStyle();
            this.lblProfileName = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraLabelCommonStyle();
            this.btnNewDragonProfile = new Infragistics.Win.Misc.UltraButton();
            this.radUseWindowsUserName = new GALNENIA.SpeechExec.UICommon.Controls.ExecRadioButtonCommonStyle();
            this.lblUserNameDescription = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraLabelCommonStyle();
            this.tpSpeechLiveAccountSettings = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.btnSpeechLiveAccountSettings = new Infragistics.Win.Misc.UltraButton();
            this.lblSpeechLiveAccountSettings = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraLabelCommonStyle();
            this.tpNetworkFolderSettings = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.grpFolders = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraGroupBoxCommonStyle();
            this.btnFolderRemove = new Infragistics.Win.Misc.UltraButton();
            this.btnFolderAdd = new Infragistics.Win.Misc.UltraButton();
            this.btnFolderModify = new Infragistics.Win.Misc.UltraButton();
            this.panFolderListBox = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraPanelAsFrame();
            this.lstFolders = new GALNENIA.SpeechExec.UICommon.Controls.ExecListBox();
            this.lblFolderSettings = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraLabelCommonStyle();
            this.tpSelectWorktype = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.cmbSelectWorktype = new GALNENIA.SpeechExec.UICommon.Controls.ExecComboBoxCommonStyle();
            this.txtSetWorktype = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraTextEditorCommonStyle();
            this.lblWorktype = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraLabelCommonStyle();
            this.lblSelectWorktype = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraLabelCommonStyle();
            this.tpDPMWizardSetting = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panSpeechAirSettings = new Infragistics.Win.Misc.UltraPanel();
            this.lblSpeechAirWizardSetting = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraLabelCommonStyle();
            this.btnStartSpeechAirWizard = new Infragistics.Win.Misc.UltraButton();
            this.btnStartDPMWizard = new Infragistics.Win.Misc.UltraButton();
            this.lblDPMWizardSetting = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraLabelCommonStyle();
            this.tpFootControlWizardSetting = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panPedalStyle = new Infragistics.Win.Misc.UltraPanel();
            this.lblCustomPedalSetting = new System.Windows.Forms.Label();
            this.lblFootControlButtonHint = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraLabelCommonStyle();
            this.btnStartFootControlWizard = new Infragistics.Win.Misc.UltraButton();
            this.lblFootControlWizardSetting = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraLabelCommonStyle();
            this.tpNotification = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.grpRemindControls = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraGroupBoxCommonStyle();
            this.numReminderInterval = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraNumEditorCommonStyle();
            this.lblNotifMinReminderInterval = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraLabelCommonStyle();
            this.lblNotifReminderInterval = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraLabelCommonStyle();
            this.chkReminder = new GALNENIA.SpeechExec.UICommon.Controls.ExecCheckBoxCommonStyle();
            this.chkNotification = new GALNENIA.SpeechExec.UICommon.Controls.ExecCheckBoxCommonStyle();
            this.lblNotification = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraLabelCommonStyle();
            this.tpAdditionalInfos = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.picAdvert = new System.Windows.Forms.PictureBox();
            this.chkStartNewUserWizard = new GALNENIA.SpeechExec.UICommon.Controls.ExecCheckBoxCommonStyle();
            this.lblAdditionalInfos = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraLabelCommonStyle();
            this.grpFrame = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraGroupBox();
            this.tcWizardPages = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.timerAdvert = new System.Windows.Forms.Timer(this.components);
            this.toolTipManager = new GALNENIA.SpeechExec.UICommon.Controls.ExecToolTipManager(this.components);
            this.panAll.SuspendLayout();
            this.tpWelcome.SuspendLayout();
            this.tpUserName.SuspendLayout();
            this.txtUserName.BeginInit();
            this.tpSpeechLiveAccountSettings.SuspendLayout();
            this.tpNetworkFolderSettings.SuspendLayout();
            this.grpFolders.BeginInit();
            this.grpFolders.SuspendLayout();
            this.panFolderListBox.ClientArea.SuspendLayout();
            this.panFolderListBox.SuspendLayout();
            this.tpSelectWorktype.SuspendLayout();
            this.txtSetWorktype.BeginInit();
            this.tpDPMWizardSetting.SuspendLayout();
            this.panSpeechAirSettings.ClientArea.SuspendLayout();
            this.panSpeechAirSettings.SuspendLayout();
            this.tpFootControlWizardSetting.SuspendLayout();
            this.panPedalStyle.ClientArea.SuspendLayout();
            this.panPedalStyle.SuspendLayout();
            this.tpNotification.SuspendLayout();
            this.grpRemindControls.BeginInit();
            this.grpRemindControls.SuspendLayout();
            this.numReminderInterval.BeginInit();
            this.tpAdditionalInfos.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.picAdvert).BeginInit();
            this.grpFrame.BeginInit();
            this.grpFrame.SuspendLayout();
            this.tcWizardPages.BeginInit();
            this.tcWizardPages.SuspendLayout();
            this.SuspendLayout();
            // 
            // panAll
            // 
            resources.ApplyResources(this.panAll, "panAll");
            // 
            // tpWelcome
            // 
            this.tpWelcome.Controls.Add(this.lblWelcome);
            resources.ApplyResources(this.tpWelcome, "tpWelcome");
            this.tpWelcome.Name = "tpWelcome";
            // 
            // lblWelcome
            // 
            resources.ApplyResources(this.lblWelcome, "lblWelcome");
            this.lblWelcome.Name = "lblWelcome";
            this.lblWelcome.StyleLibraryName = "NEWSTYLESET";
            this.lblWelcome.StyleSetName = "ULTRALABEL";
            // 
            // tpUserName
            // 
            this.tpUserName.Controls.Add(this.radUseCustomUserName);
            this.tpUserName.Controls.Add(this.lblUserName);
            this.tpUserName.Controls.Add(this.radUseDragonUserName);
            this.tpUserName.Controls.Add(this.txtUserName);
            this.tpUserName.Controls.Add(this.cmbDragonUserName);
            this.tpUserName.Controls.Add(this.lblProfileName);
            this.tpUserName.Controls.Add(this.btnNewDragonProfile);
            this.tpUserName.Controls.Add(this.radUseWindowsUserName);
            this.tpUserName.Controls.Add(this.lblUserNameDescription);
            resources.ApplyResources(this.tpUserName, "tpUserName");
            this.tpUserName.Name = "tpUserName";
            // 
            // radUseCustomUserName
            // 
            resources.ApplyResources(this.radUseCustomUserName, "radUseCustomUserName");
            this.radUseCustomUserName.BackColor = System.Drawing.Color.Transparent;
            this.radUseCustomUserName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(90)))), ((int)(((byte)(125)))));
            this.radUseCustomUserName.Name = "radUseCustomUserName";
            this.radUseCustomUserName.UseVisualStyleBackColor = false;
            // 
            // lblUserName
            // 
            resources.ApplyResources(this.lblUserName, "lblUserName");
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.StyleLibraryName = "NEWSTYLESET";
            this.lblUserName.StyleSetName = "ULTRALABEL";
            // 
            // radUseDragonUserName
            // 
            resources.ApplyResources(this.radUseDragonUserName, "radUseDragonUserName");
            this.radUseDragonUserName.BackColor = System.Drawing.Color.Transparent;
            this.radUseDragonUserName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(90)))), ((int)(((byte)(125)))));
            this.radUseDragonUserName.Name = "radUseDragonUserName";
            this.radUseDragonUserName.UseVisualStyleBackColor = false;
            this.radUseDragonUserName.CheckedChanged += new System.EventHandler(this.radUseDragonUserName_CheckedChanged);
            // 
            // txtUserName
            // 
            resources.ApplyResources(this.txtUserName, "txtUserName");
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.StyleLibraryName = "NEWSTYLESET";
            this.txtUserName.StyleSetName = "ULTRATEXTEDITOR";
            this.txtUserName.TextChanged += new System.EventHandler(this.txtUserName_TextChanged);
            // 
            // cmbDragonUserName
            // 
            resources.ApplyResources(this.cmbDragonUserName, "cmbDragonUserName");
            this.cmbDragonUserName.BackColor = System.Drawing.Color.White;
            this.cmbDragonUserName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDragonUserName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(90)))), ((int)(((byte)(125)))));
            this.cmbDragonUserName.FormattingEnabled = true;
            this.cmbDragonUserName.Name = "cmbDragonUserName";
            this.cmbDragonUserName.SelectedIndexChanged += cmbDragonUserName_SelectedIndexChanged;
            this.cmbDragonUserName.DropDownClosed += cmbDragonUserName_DropDownClosed;
            this.cmbDragonUserName.EnabledChanged += new System.EventHandler(this.cmbDragonUserName_EnabledChanged);
            // 
            // lblProfileName
            // 
            resources.ApplyResources(this.lblProfileName, "lblProfileName");
            this.lblProfileName.Name = "lblProfileName";
            this.lblProfileName.StyleLibraryName = "NEWSTYLESET";
            this.lblProfileName.StyleSetName = "ULTRALABEL";
            // 
            // btnNewDragonProfile
            // 
            // 
            resources.ApplyResources(this.btnNewDragonProfile, "btnNewDragonProfile");
            this.btnNewDragonProfile.Name = "btnNewDragonProfile";
            this.btnNewDragonProfile.Click += new System.EventHandler(this.btnNewDragonProfile_Click);
            // 
            // radUseWindowsUserName
            // 
            resources.ApplyResources(this.radUseWindowsUserName, "radUseWindowsUserName");
            this.radUseWindowsUserName.BackColor = System.Drawing.Color.Transparent;
            this.radUseWindowsUserName.Checked = true;
            this.radUseWindowsUserName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(90)))), ((int)(((byte)(125)))));
            this.radUseWindowsUserName.Name = "radUseWindowsUserName";
            this.radUseWindowsUserName.TabStop = true;
            this.radUseWindowsUserName.UseVisualStyleBackColor = false;
            this.radUseWindowsUserName.CheckedChanged += new System.EventHandler(this.radUseWindowsUserName_CheckedChanged);
            // 
            // lblUserNameDescription
            // 
            resources.ApplyResources(this.lblUserNameDescription, "lblUserNameDescription");
            this.lblUserNameDescription.Name = "lblUserNameDescription";
            this.lblUserNameDescription.StyleLibraryName = "NEWSTYLESET";
            this.lblUserNameDescription.StyleSetName = "ULTRALABEL";
            // 
            // tpSpeechLiveAccountSettings
            // 
            this.tpSpeechLiveAccountSettings.Controls.Add(this.btnSpeechLiveAccountSettings);
            this.tpSpeechLiveAccountSettings.Controls.Add(this.lblSpeechLiveAccountSettings);
            resources.ApplyResources(this.tpSpeechLiveAccountSettings, "tpSpeechLiveAccountSettings");
            this.tpSpeechLiveAccountSettings.Name = "tpSpeechLiveAccountSettings";
            // 
            // btnSpeechLiveAccountSettings
            // 
            // 
            resources.ApplyResources(this.btnSpeechLiveAccountSettings, "btnSpeechLiveAccountSettings");
            this.btnSpeechLiveAccountSettings.Name = "btnSpeechLiveAccountSettings";
            this.btnSpeechLiveAccountSettings.Click += new System.EventHandler(this.btnSpeechLiveAccountSettings_Click);
            // 
            // lblSpeechLiveAccountSettings
            // 
            resources.ApplyResources(this.lblSpeechLiveAccountSettings, "lblSpeechLiveAccountSettings");
            this.lblSpeechLiveAccountSettings.Name = "lblSpeechLiveAccountSettings";
            this.lblSpeechLiveAccountSettings.StyleLibraryName = "NEWSTYLESET";
            this.lblSpeechLiveAccountSettings.StyleSetName = "ULTRALABEL";
            // 
            // tpNetworkFolderSettings
            // 
            this.tpNetworkFolderSettings.Controls.Add(this.grpFolders);
            this.tpNetworkFolderSettings.Controls.Add(this.lblFolderSettings);
            resources.ApplyResources(this.tpNetworkFolderSettings, "tpNetworkFolderSettings");
            this.tpNetworkFolderSettings.Name = "tpNetworkFolderSettings";
            // 
            // grpFolders
            // 
            resources.ApplyResources(this.grpFolders, "grpFolders");
            this.grpFolders.Controls.Add(this.btnFolderRemove);
            this.grpFolders.Controls.Add(this.btnFolderAdd);
            this.grpFolders.Controls.Add(this.btnFolderModify);
            this.grpFolders.Controls.Add(this.panFolderListBox);
            this.grpFolders.Name = "grpFolders";
            this.grpFolders.StyleLibraryName = "NEWSTYLESET";
            this.grpFolders.StyleSetName = "ULTRAGRPBOX";
            // 
            // btnFolderRemove
            // 
            // 
            resources.ApplyResources(this.btnFolderRemove, "btnFolderRemove");
            this.btnFolderRemove.Name = "btnFolderRemove";
            this.btnFolderRemove.Click += new System.EventHandler(this.btnFolderRemove_Click);
            // 
            // btnFolderAdd
            // 
            // 
            resources.ApplyResources(this.btnFolderAdd, "btnFolderAdd");
            this.btnFolderAdd.Name = "btnFolderAdd";
            this.btnFolderAdd.Click += new System.EventHandler(this.btnFolderAdd_Click);
            // 
            // btnFolderModify
            // 
            // 
            resources.ApplyResources(this.btnFolderModify, "btnFolderModify");
            this.btnFolderModify.Name = "btnFolderModify";
            this.btnFolderModify.Click += new System.EventHandler(this.btnFolderModify_Click);
            // 
            // panFolderListBox
            // 
            resources.ApplyResources(this.panFolderListBox, "panFolderListBox");
            this.panFolderListBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            // 
            // panFolderListBox.ClientArea
            // 
            this.panFolderListBox.ClientArea.Controls.Add(this.lstFolders);
            this.panFolderListBox.Name = "panFolderListBox";
            this.panFolderListBox.StyleLibraryName = "NEWSTYLESET";
            this.panFolderListBox.StyleSetName = "ULTRAPANEL_FRAME";
            // 
            // lstFolders
            // 
            this.lstFolders.BackColor = System.Drawing.Color.White;
            this.lstFolders.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.lstFolders, "lstFolders");
            this.lstFolders.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lstFolders.Name = "lstFolders";
            this.lstFolders.SelectedIndexChanged += new System.EventHandler(this.lstFolders_SelectedIndexChanged);
            // 
            // lblFolderSettings
            // 
            resources.ApplyResources(this.lblFolderSettings, "lblFolderSettings");
            this.lblFolderSettings.Name = "lblFolderSettings";
            this.lblFolderSettings.StyleLibraryName = "NEWSTYLESET";
            this.lblFolderSettings.StyleSetName = "ULTRALABEL";
            // 
            // tpSelectWorktype
            // 
            this.tpSelectWorktype.Controls.Add(this.cmbSelectWorktype);
            this.tpSelectWorktype.Controls.Add(this.txtSetWorktype);
            this.tpSelectWorktype.Controls.Add(this.lblWorktype);
            this.tpSelectWorktype.Controls.Add(this.lblSelectWorktype);
            resources.ApplyResources(this.tpSelectWorktype, "tpSelectWorktype");
            this.tpSelectWorktype.Name = "tpSelectWorktype";
            // 
            // cmbSelectWorktype
            // 
            this.cmbSelectWorktype.BackColor = System.Drawing.Color.White;
            this.cmbSelectWorktype.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(90)))), ((int)(((byte)(125)))));
            resources.ApplyResources(this.cmbSelectWorktype, "cmbSelectWorktype");
            this.cmbSelectWorktype.Name = "cmbSelectWorktype";
            // 
            // txtSetWorktype
            // 
            resources.ApplyResources(this.txtSetWorktype, "txtSetWorktype");
            this.txtSetWorktype.Name = "txtSetWorktype";
            this.txtSetWorktype.StyleLibraryName = "NEWSTYLESET";
            this.txtSetWorktype.StyleSetName = "ULTRATEXTEDITOR";
            // 
            // lblWorktype
            // 
            resources.ApplyResources(this.lblWorktype, "lblWorktype");
            this.lblWorktype.Name = "lblWorktype";
            this.lblWorktype.StyleLibraryName = "NEWSTYLESET";
            this.lblWorktype.StyleSetName = "ULTRALABEL";
            // 
            // lblSelectWorktype
            // 
            resources.ApplyResources(this.lblSelectWorktype, "lblSelectWorktype");
            this.lblSelectWorktype.Name = "lblSelectWorktype";
            this.lblSelectWorktype.StyleLibraryName = "NEWSTYLESET";
            this.lblSelectWorktype.StyleSetName = "ULTRALABEL";
            // 
            // tpDPMWizardSetting
            // 
            this.tpDPMWizardSetting.Controls.Add(this.panSpeechAirSettings);
            this.tpDPMWizardSetting.Controls.Add(this.btnStartDPMWizard);
            this.tpDPMWizardSetting.Controls.Add(this.lblDPMWizardSetting);
            resources.ApplyResources(this.tpDPMWizardSetting, "tpDPMWizardSetting");
            this.tpDPMWizardSetting.Name = "tpDPMWizardSetting";
            // 
            // panSpeechAirSettings
            // 
            resources.ApplyResources(this.panSpeechAirSettings, "panSpeechAirSettings");
            // 
            // panSpeechAirSettings.ClientArea
            // 
            this.panSpeechAirSettings.ClientArea.Controls.Add(this.lblSpeechAirWizardSetting);
            this.panSpeechAirSettings.ClientArea.Controls.Add(this.btnStartSpeechAirWizard);
            this.panSpeechAirSettings.Name = "panSpeechAirSettings";
            // 
            // lblSpeechAirWizardSetting
            // 
            resources.ApplyResources(this.lblSpeechAirWizardSetting, "lblSpeechAirWizardSetting");
            this.lblSpeechAirWizardSetting.Name = "lblSpeechAirWizardSetting";
            this.lblSpeechAirWizardSetting.StyleLibraryName = "NEWSTYLESET";
            this.lblSpeechAirWizardSetting.StyleSetName = "ULTRALABEL";
            // 
            // btnStartSpeechAirWizard
            // 
            // 
            resources.ApplyResources(this.btnStartSpeechAirWizard, "btnStartSpeechAirWizard");
            this.btnStartSpeechAirWizard.Name = "btnStartSpeechAirWizard";
            this.btnStartSpeechAirWizard.Click += btnStartSpeechAirWizard_Click;
            // 
            // btnStartDPMWizard
            // 
            // 
            resources.ApplyResources(this.btnStartDPMWizard, "btnStartDPMWizard");
            this.btnStartDPMWizard.Name = "btnStartDPMWizard";
            this.btnStartDPMWizard.Click += new System.EventHandler(this.btnStartDPMWizard_Click);
            // 
            // lblDPMWizardSetting
            // 
            resources.ApplyResources(this.lblDPMWizardSetting, "lblDPMWizardSetting");
            this.lblDPMWizardSetting.Name = "lblDPMWizardSetting";
            this.lblDPMWizardSetting.StyleLibraryName = "NEWSTYLESET";
            this.lblDPMWizardSetting.StyleSetName = "ULTRALABEL";
            // 
            // tpFootControlWizardSetting
            // 
            this.tpFootControlWizardSetting.Controls.Add(this.panPedalStyle);
            this.tpFootControlWizardSetting.Controls.Add(this.lblFootControlButtonHint);
            this.tpFootControlWizardSetting.Controls.Add(this.btnStartFootControlWizard);
            this.tpFootControlWizardSetting.Controls.Add(this.lblFootControlWizardSetting);
            resources.ApplyResources(this.tpFootControlWizardSetting, "tpFootControlWizardSetting");
            this.tpFootControlWizardSetting.Name = "tpFootControlWizardSetting";
            // 
            // panPedalStyle
            // 
            resources.ApplyResources(this.panPedalStyle, "panPedalStyle");
            this.panPedalStyle.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            // 
            // panPedalStyle.ClientArea
            // 
            this.panPedalStyle.ClientArea.Controls.Add(this.lblCustomPedalSetting);
            this.panPedalStyle.Name = "panPedalStyle";
            // 
            // lblCustomPedalSetting
            // 
            this.lblCustomPedalSetting.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblCustomPedalSetting, "lblCustomPedalSetting");
            this.lblCustomPedalSetting.ForeColor = System.Drawing.Color.White;
            this.lblCustomPedalSetting.Name = "lblCustomPedalSetting";
            // 
            // lblFootControlButtonHint
            // 
            resources.ApplyResources(this.lblFootControlButtonHint, "lblFootControlButtonHint");
            this.lblFootControlButtonHint.Name = "lblFootControlButtonHint";
            this.lblFootControlButtonHint.StyleLibraryName = "NEWSTYLESET";
            this.lblFootControlButtonHint.StyleSetName = "ULTRALABEL";            
            // 
            // btnStartFootControlWizard
            // 
            resources.ApplyResources(this.btnStartFootControlWizard, "btnStartFootControlWizard");
            this.btnStartFootControlWizard.Name = "btnStartFootControlWizard";
            this.btnStartFootControlWizard.Click += new System.EventHandler(this.btnStartFootControlWizard_Click);
            // 
            // lblFootControlWizardSetting
            // 
            resources.ApplyResources(this.lblFootControlWizardSetting, "lblFootControlWizardSetting");
            this.lblFootControlWizardSetting.Name = "lblFootControlWizardSetting";
            this.lblFootControlWizardSetting.StyleLibraryName = "NEWSTYLESET";
            this.lblFootControlWizardSetting.StyleSetName = "ULTRALABEL";
            // 
            // tpNotification
            // 
            this.tpNotification.Controls.Add(this.grpRemindControls);
            this.tpNotification.Controls.Add(this.chkNotification);
            this.tpNotification.Controls.Add(this.lblNotification);
            resources.ApplyResources(this.tpNotification, "tpNotification");
            this.tpNotification.Name = "tpNotification";
            // 
            // grpRemindControls
            // 
            resources.ApplyResources(this.grpRemindControls, "grpRemindControls");
            this.grpRemindControls.Controls.Add(this.numReminderInterval);
            this.grpRemindControls.Controls.Add(this.lblNotifMinReminderInterval);
            this.grpRemindControls.Controls.Add(this.lblNotifReminderInterval);
            this.grpRemindControls.Controls.Add(this.chkReminder);
            this.grpRemindControls.Name = "grpRemindControls";
            this.grpRemindControls.StyleLibraryName = "NEWSTYLESET";
            this.grpRemindControls.StyleSetName = "ULTRAGRPBOX";
            // 
            // numReminderInterval
            // 
            appearance1.BackColor = System.Drawing.Color.White;
            this.numReminderInterval.Appearance = appearance1;
            this.numReminderInterval.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.numReminderInterval, "numReminderInterval");
            this.numReminderInterval.MaxValue = 120;
            this.numReminderInterval.MinValue = 1;
            this.numReminderInterval.Name = "numReminderInterval";
            this.numReminderInterval.PromptChar = ' ';
            this.numReminderInterval.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.OnMouseEnter;
            this.numReminderInterval.StyleLibraryName = "NEWSTYLESET";
            this.numReminderInterval.StyleSetName = "ULTRANUMEDITOR";
            this.numReminderInterval.TabNavigation = Infragistics.Win.UltraWinMaskedEdit.MaskedEditTabNavigation.NextControl;
            this.numReminderInterval.Value = 1;
            // 
            // lblNotifMinReminderInterval
            // 
            resources.ApplyResources(this.lblNotifMinReminderInterval, "lblNotifMinReminderInterval");
            this.lblNotifMinReminderInterval.Name = "lblNotifMinReminderInterval";
            this.lblNotifMinReminderInterval.StyleLibraryName = "NEWSTYLESET";
            this.lblNotifMinReminderInterval.StyleSetName = "ULTRALABEL";
            // 
            // lblNotifReminderInterval
            // 
            resources.ApplyResources(this.lblNotifReminderInterval, "lblNotifReminderInterval");
            this.lblNotifReminderInterval.Name = "lblNotifReminderInterval";
            this.lblNotifReminderInterval.StyleLibraryName = "NEWSTYLESET";
            this.lblNotifReminderInterval.StyleSetName = "ULTRALABEL";
            // 
            // chkReminder
            // 
            resources.ApplyResources(this.chkReminder, "chkReminder");
            this.chkReminder.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(90)))), ((int)(((byte)(125)))));
            this.chkReminder.Name = "chkReminder";
            // 
            // chkNotification
            // 
            resources.ApplyResources(this.chkNotification, "chkNotification");
            this.chkNotification.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(90)))), ((int)(((byte)(125)))));
            this.chkNotification.Name = "chkNotification";
            // 
            // lblNotification
            // 
            resources.ApplyResources(this.lblNotification, "lblNotification");
            this.lblNotification.Name = "lblNotification";
            this.lblNotification.StyleLibraryName = "NEWSTYLESET";
            this.lblNotification.StyleSetName = "ULTRALABEL";
            // 
            // tpAdditionalInfos
            // 
            this.tpAdditionalInfos.Controls.Add(this.picAdvert);
            this.tpAdditionalInfos.Controls.Add(this.chkStartNewUserWizard);
            this.tpAdditionalInfos.Controls.Add(this.lblAdditionalInfos);
            resources.ApplyResources(this.tpAdditionalInfos, "tpAdditionalInfos");
            this.tpAdditionalInfos.Name = "tpAdditionalInfos";
            // 
            // picAdvert
            // 
            resources.ApplyResources(this.picAdvert, "picAdvert");
            this.picAdvert.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picAdvert.Name = "picAdvert";
            this.picAdvert.TabStop = false;
            this.picAdvert.Click += pictAdvert_Click;
            // 
            // chkStartNewUserWizard
            // 
            resources.ApplyResources(this.chkStartNewUserWizard, "chkStartNewUserWizard");
            this.chkStartNewUserWizard.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(90)))), ((int)(((byte)(125)))));
            this.chkStartNewUserWizard.Name = "chkStartNewUserWizard";
            // 
            // lblAdditionalInfos
            // 
            resources.ApplyResources(this.lblAdditionalInfos, "lblAdditionalInfos");
            this.lblAdditionalInfos.Name = "lblAdditionalInfos";
            this.lblAdditionalInfos.StyleLibraryName = "NEWSTYLESET";
            this.lblAdditionalInfos.StyleSetName = "ULTRALABEL";
            // 
            // grpFrame
            // 
            this.grpFrame.Controls.Add(this.tcWizardPages);
            resources.ApplyResources(this.grpFrame, "grpFrame");
            this.grpFrame.Name = "grpFrame";
            this.grpFrame.StyleLibraryName = "NEWSTYLESET";
            this.grpFrame.StyleSetName = "ULTRAGRPBOX_SQUARE";
            // 
            // tcWizardPages            
            this.tcWizardPages.Controls.Add(this.ultraTabSharedControlsPage1);
            this.tcWizardPages.Controls.Add(this.tpWelcome);
            this.tcWizardPages.Controls.Add(this.tpUserName);
            this.tcWizardPages.Controls.Add(this.tpNetworkFolderSettings);
            this.tcWizardPages.Controls.Add(this.tpSelectWorktype);
            this.tcWizardPages.Controls.Add(this.tpDPMWizardSetting);
            this.tcWizardPages.Controls.Add(this.tpFootControlWizardSetting);
            this.tcWizardPages.Controls.Add(this.tpNotification);
            this.tcWizardPages.Controls.Add(this.tpAdditionalInfos);
            this.tcWizardPages.Controls.Add(this.tpSpeechLiveAccountSettings);
            resources.ApplyResources(this.tcWizardPages, "tcWizardPages");
            this.tcWizardPages.Name = "tcWizardPages";
            this.tcWizardPages.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.tcWizardPages.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Office2007Ribbon;
            ultraTab1.Key = "tpWelcome";
            ultraTab1.TabPage = this.tpWelcome;
            resources.ApplyResources(ultraTab1, "ultraTab1");
            ultraTab1.ForceApplyResources = "";
            ultraTab2.Key = "tpUserName";
            ultraTab2.TabPage = this.tpUserName;
            resources.ApplyResources(ultraTab2, "ultraTab2");
            ultraTab2.ForceApplyResources = "";
            ultraTab9.Key = "tpSpeechLiveAccountSettings";
            ultraTab9.TabPage = this.tpSpeechLiveAccountSettings;
            resources.ApplyResources(ultraTab9, "ultraTab9");
            ultraTab9.ForceApplyResources = "";
            ultraTab3.Key = "tpNetworkFolderSettings";
            ultraTab3.TabPage = this.tpNetworkFolderSettings;
            resources.ApplyResources(ultraTab3, "ultraTab3");
            ultraTab3.ForceApplyResources = "";
            ultraTab4.Key = "tpSelectWorktype";
            ultraTab4.TabPage = this.tpSelectWorktype;
            resources.ApplyResources(ultraTab4, "ultraTab4");
            ultraTab4.ForceApplyResources = "";
            ultraTab5.Key = "tpDPMWizardSetting";
            ultraTab5.TabPage = this.tpDPMWizardSetting;
            resources.ApplyResources(ultraTab5, "ultraTab5");
            ultraTab5.ForceApplyResources = "";
            ultraTab6.Key = "tpFootControlWizardSetting";
            ultraTab6.TabPage = this.tpFootControlWizardSetting;
            resources.ApplyResources(ultraTab6, "ultraTab6");
            ultraTab6.ForceApplyResources = "";
            ultraTab7.Key = "tpNotification";
            ultraTab7.TabPage = this.tpNotification;
            resources.ApplyResources(ultraTab7, "ultraTab7");
            ultraTab7.ForceApplyResources = "";
            ultraTab8.Key = "tpAdditionalInfos";
            ultraTab8.TabPage = this.tpAdditionalInfos;
            resources.ApplyResources(ultraTab8, "ultraTab8");
            ultraTab8.ForceApplyResources = "";
            this.tcWizardPages.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab9,
            ultraTab3,
            ultraTab4,
            ultraTab5,
            ultraTab6,
            ultraTab7,
            ultraTab8});
            // 
            // ultraTabSharedControlsPage1
            // 
            resources.ApplyResources(this.ultraTabSharedControlsPage1, "ultraTabSharedControlsPage1");
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            // 
            // timerAdvert
            // 
            this.timerAdvert.Tick += new System.EventHandler(this.timerAdvert_Tick);
            // 
            // toolTipManager
            // 
            this.toolTipManager.AutoPopDelay = 15000;
            this.toolTipManager.ContainingControl = this;
            this.toolTipManager.DisplayStyle = Infragistics.Win.ToolTipDisplayStyle.Office2007;
            this.toolTipManager.MaxLength = 100;
            // 
            // NewUserWizard
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpFrame);
            this.Load += new System.EventHandler(this.NewUserWizard_Load);
            this.Name = "NewUserWizard";
            this.Controls.SetChildIndex(this.panAll, 0);
            this.Controls.SetChildIndex(this.grpFrame, 0);
            this.panAll.ResumeLayout(false);
            this.tpWelcome.ResumeLayout(false);
            this.tpUserName.ResumeLayout(false);
            this.tpUserName.PerformLayout();
            this.txtUserName.EndInit();
            this.tpSpeechLiveAccountSettings.ResumeLayout(false);
            this.tpSpeechLiveAccountSettings.PerformLayout();
            this.tpNetworkFolderSettings.ResumeLayout(false);
            this.grpFolders.EndInit();
            this.grpFolders.ResumeLayout(false);
            this.panFolderListBox.ClientArea.ResumeLayout(false);
            this.panFolderListBox.ResumeLayout(false);
            this.tpSelectWorktype.ResumeLayout(false);
            this.tpSelectWorktype.PerformLayout();
            this.txtSetWorktype.EndInit();
            this.tpDPMWizardSetting.ResumeLayout(false);
            this.tpDPMWizardSetting.PerformLayout();
            this.panSpeechAirSettings.ClientArea.ResumeLayout(false);
            this.panSpeechAirSettings.ClientArea.PerformLayout();
            this.panSpeechAirSettings.ResumeLayout(false);
            this.tpFootControlWizardSetting.ResumeLayout(false);
            this.tpFootControlWizardSetting.PerformLayout();
            this.panPedalStyle.ClientArea.ResumeLayout(false);
            this.panPedalStyle.ResumeLayout(false);
            this.tpNotification.ResumeLayout(false);
            this.grpRemindControls.EndInit();
            this.grpRemindControls.ResumeLayout(false);
            this.grpRemindControls.PerformLayout();
            this.numReminderInterval.EndInit();
            this.tpAdditionalInfos.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.picAdvert).EndInit();
            this.grpFrame.EndInit();
            this.grpFrame.ResumeLayout(false);
            this.tcWizardPages.EndInit();
            this.tcWizardPages.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Events

        /// <summary>
        /// Occurs when the selected Dragon user has been changed.
        /// </summary>
        public event Action<bool> SelectedDragonUserChanged;

        #endregion
    }
}
