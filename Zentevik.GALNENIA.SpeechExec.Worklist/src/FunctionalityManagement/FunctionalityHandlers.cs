/*
 * Runs the worklist's menu and toolbar commands as static handlers. It covers activating, hiding,
 * minimizing, logging off and exiting the application, and switching view elements such as the
 * toolbar, panels, grid lines and status bar, storing their state under the user's role. It also
 * opens settings dialogs, clears a dictation's read-only flag, and sends selected dictations for
 * transcription or voice recognition. Most handlers reach the UI through WLMainForm or MainForm,
 * which resolve through WorklistMainClass.I. The static carousel fields are shared across the
 * partial class, and exitApplication reads them to close the carousel before the main form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using System.Windows.Forms;
using CarouselTest;
using Zentevik.GALNENIA.SpeechExec.AudioManager;
using Zentevik.GALNENIA.SpeechExec.AudioManager.Enums;
using Zentevik.GALNENIA.SpeechExec.Analytics;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.DictController.RightsManager;
using Zentevik.GALNENIA.SpeechExec.Internal;
using Zentevik.GALNENIA.SpeechExec.Recognition;
using Zentevik.GALNENIA.SpeechExec.Recognition.Helpers;
using Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.DictationCarousel;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.Delivery;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.Licensing;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.WinService;
using Zentevik.GALNENIA.SpeechExec.Worklist.Workflow;
using Zentevik.GALNENIA.SpPsLog;
using SpeechExec.Common.Environment;
using SpeechExec.Core.UI.WinForms;
using SpeechExec.Core.UI.WinForms.Forms;
using SpeechExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.Common.Environment;
using SpExec.Core.UI.Resources;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.UriResolver;
using SpExec.WebDrive.Client;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline;
using Zentevik.GALNENIA.SpeechExec.Dictation;
using Zentevik.GALNENIA.SpeechExec.UICommon;
using Zentevik.GALNENIA.SpeechExec.Common;
using static Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement.FunctionalityID;
using Infragistics.Win.UltraWinGrid;
using SpeechExec.Functionality.Main;
using SpExec.WebDrive.Client.Activation.ClientSettings.DpmClientSettings;
using SpExec.WebDrive.Client.Activation.ClientSettings.Folders;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement
{
    internal sealed partial class FunctionalityHandlers
    {
        internal static int _SurroundedDummyCount;
        /// <summary>
        /// Shared carousel window instance; exitApplication closes it only while it is neither
        /// disposing nor disposed.
        /// </summary>
        internal static CarouselWindow _CarouselWindow;
        internal static DataView _CarouselDictationsDataView;
        internal static DSFILELIST _CarouselDictationsDataSet;
        /// <summary>
        /// exitApplication sets this to true just before closing the carousel, so the flag records
        /// that the close came from exiting the application.
        /// </summary>
        internal static bool _CarouselClosedByExit;
        internal static string _CarouselFolderPath;
        internal static bool _CarouselIsTypistTray;
        private static FrmLicenseInfo m_frmLicInfo;

        internal static bool IsFunctionalityBeingProcessed { get; private set; }

        internal static event Action FunctionalityProcessingFinished;

        /// <summary>
        /// Holds the most recently started telemetry flush; it is null until FlushTelemetryInTask
        /// first runs, and each later call replaces it.
        /// </summary>
        internal static Task TelemetryFlushingTask { get; private set; }

        /// <summary>
        /// The private constructor keeps the class from being created elsewhere; its handlers are
        /// used through static members.
        /// </summary>
        private FunctionalityHandlers()
        {
        }

        #region Activate, Hide, Minimize, Exit

        /// <summary>
        /// Resolves through WorklistMainClass.I with a null-conditional, so it yields null while
        /// that instance is null; WLMainForm reads NormalMainForm instead.
        /// </summary>
        private static System.Windows.Forms.Form MainForm
        {
            get
            {
                return WorklistMainClass.I?.MainForm;
            }
        }

        internal static void activateApplication()
        {
            Trace.LogEnter("FunctionalityHandlers", "activateApplication");

            WLMainForm.activateWindow();
        }

        /// <summary>
        /// Unlike minimizeApplication, this stores the window size in local preferences and then
        /// sends the window to the tray instead of minimizing it.
        /// </summary>
        internal static void hideApplication()
        {
            Trace.LogEnter("FunctionalityHandlers", "hideApplication");

            WLMainForm.storeSizeToUserLocalPreferences();
            WLMainForm.minimizeApplicationToTray();
        }

        internal static void minimizeApplication()
        {
            Trace.LogEnter("FunctionalityHandlers", "minimizeApplication");

            WLMainForm.minimizeApplication();
        }

        /// <summary>
        /// Asks for confirmation with a message that includes the current user name; on OK it flags
        /// the main form as logged off and then runs the normal exit path, and on Cancel nothing
        /// changes. Exceptions are only logged, not shown.
        /// </summary>
        internal static void logOffApplication()
        {
            Trace.LogEnter("FunctionalityHandlers", "logOffApplication");

            try
            {
                //get confirmation from user that he really wants to logout, if 'OK' clicked, log off
                if (FormManager.MsgBox(
                    string.Format(WLStrings.MESSAGE_CONFIRM_LOG_OFF, SpeechExecEnvironment.I.UserName), WLStrings.MESSAGE_TITLE_CONFIRM_LOG_OFF,
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    // The as cast yields null when the main form is not a FrmWorkListMain; the
                    // flag is then skipped, but exitApplication still runs.
                    FrmWorkListMain mainForm = WorklistMainClass.I.MainForm as FrmWorkListMain;
                    if (mainForm != null)
                    {
                        mainForm.LoggedOffApplication = true;
                    }

                    exitApplication();
                }
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
            }
        }

        /// <summary>
        /// Order: the telemetry flush is started in the background without waiting for it, then a
        /// live carousel is closed with its exit flag set, and only then is the main form closed.
        /// </summary>
        internal static void exitApplication()
        {
            Trace.LogEnter("FunctionalityHandlers", "exitApplication");

            FlushTelemetryInTask();
            // All three conditions must hold, so a carousel that was never opened, is being
            // disposed, or is already disposed is left alone.
            if (_CarouselWindow != null && !_CarouselWindow.Disposing && !_CarouselWindow.IsDisposed)
            {
                _CarouselClosedByExit = true;
                _CarouselWindow.Close();
            }
            MainForm.Close();
        }

        /// <summary>
        /// Starts the flush as a separate task and returns at once, so exiting does not block on
        /// analytics; TelemetryFlushingTask keeps the task.
        /// </summary>
        internal static void FlushTelemetryInTask()
        {
            TelemetryFlushingTask = Task.Factory.StartNew(() =>
            {
              
                Trace.Log("Flushing analytics events STARTED");

                // Exceptions from Flush are caught and logged inside the task, so they do not
                // fault it, and the finally block logs the end in every case.
                try
                {
                    SEProTelemetry.Flush();
                }
                catch (Exception ex)
                {
                    Trace.LogError(ex);
                }
                finally
                {
                    Trace.Log("Flushing analytics events FINISHED");
                }
         
            });
        }


        #endregion

        #region View menu and toolbar

        /// <summary>
        /// Yields null while WorklistMainClass.I is null; the view handlers below dereference it
        /// directly.
        /// </summary>
        internal static FrmWorkListMain WLMainForm
        {
            get
            {
                return WorklistMainClass.I?.NormalMainForm;
            }
        }

        /// <summary>
        /// Flips the current toolbar visibility through setShowToolbar, then stores the value read
        /// back from the host under the user role and the menu's localization ID. Example: a
        /// visible toolbar becomes hidden and false is stored.
        /// </summary>
        internal static void toggleShowToolbar()
        {
            Trace.LogEnter("FunctionalityHandlers", "toggleShowToolbar");

            setShowToolbar(!WLMainForm.MainToolbarHost.Visible);
            LocalPreferencesManager.I.storeUIItemInfo(RoleInfo.UserRoleAsInt, MNU_VIEW_TOOLBAR.LocalizationID, WLMainForm.MainToolbarHost.Visible);
        }

        /// <summary>
        /// Sets the host visibility and keeps the menu check state in step, but stores nothing;
        /// toggleShowToolbar stores the value separately.
        /// </summary>
        internal static void setShowToolbar(bool bVisible)
        {
            Trace.LogEnter("FunctionalityHandlers", "setShowToolbar", "{0}", bVisible);

            WLMainForm.MainToolbarHost.Visible = bVisible;
            MainToolbarController.setStateToolCheckedState(MNU_VIEW_TOOLBAR.ID, bVisible);
        }

        /// <summary>
        /// The panel toggles pass a panel type to ToggleShowPanel and, unlike the toolbar, grid
        /// line and status bar handlers, store no preference here.
        /// </summary>
        internal static void toggleShowFolderTree()
        {
            Trace.LogEnter("FunctionalityHandlers", "toggleShowFolderTree");

            WLMainForm.ToggleShowPanel(WorklistPanelType.FolderTree);
        }

        /// <summary>
        /// The devices tree goes through its own form method instead of ToggleShowPanel.
        /// </summary>
        internal static void toggleShowDevicesTree()
        {
            Trace.LogEnter("FunctionalityHandlers", "toggleShowDevicesTree");

            WLMainForm.toggleShowDpmTree();
        }

        internal static void toggleShowFilterPanel()
        {
            Trace.LogEnter("FunctionalityHandlers", "toggleShowFilterPanel");

            WLMainForm.ToggleShowPanel(WorklistPanelType.Filter);
        }

        internal static void toggleShowRecognizableDictations()
        {
            Trace.LogEnter("FunctionalityHandlers", "toggleShowRecognizableDictations");

            WLMainForm.ToggleShowPanel(WorklistPanelType.SpeechRecognition);
        }

        internal static void toggleShowUploadQueue()
        {
            Trace.LogEnter("FunctionalityHandlers", "toggleShowUploadQueue");

            WLMainForm.ToggleShowPanel(WorklistPanelType.UploadQueue);
        }

        /// <summary>
        /// The form returns the new grid line state, and that one value drives both the menu check
        /// state and the stored preference. Example: lines shown before the call give false for
        /// both.
        /// </summary>
        internal static void toggleShowGridLines()
        {
            Trace.LogEnter("FunctionalityHandlers", "toggleShowGridLines");

            bool bVisible = WLMainForm.toggleShowGridLines();
            MainToolbarController.setStateToolCheckedState(MNU_VIEW_GRIDLINES.ID, bVisible);
            LocalPreferencesManager.I.storeUIItemInfo(RoleInfo.UserRoleAsInt, MNU_VIEW_GRIDLINES.LocalizationID, bVisible);
        }

        /// <summary>
        /// Resets the dock layout, then sets grid lines off and the toolbar and status bar on; for
        /// each it updates the menu check state and stores the value. The recognition panel is only
        /// switched on under the Dragon conditions below.
        /// </summary>
        internal static void resetUIToDefaults()
        {
            Trace.LogEnter("FunctionalityHandlers", "resetUIToDefaults");

            WLMainForm.ResetDockLayout();

            WLMainForm.setShowGridLines(false);
            MainToolbarController.setStateToolCheckedState(MNU_VIEW_GRIDLINES.ID, false);
            LocalPreferencesManager.I.storeUIItemInfo(RoleInfo.UserRoleAsInt, MNU_VIEW_GRIDLINES.LocalizationID, false);

            WLMainForm.MainToolbarHost.Visible = true;
            MainToolbarController.setStateToolCheckedState(MNU_VIEW_TOOLBAR.ID, true);
            LocalPreferencesManager.I.storeUIItemInfo(RoleInfo.UserRoleAsInt, MNU_VIEW_TOOLBAR.LocalizationID, true);

            // Always show the recognition panel, if the "Use Dragon" SR setting is true (just in case)
            if (UserSettController.QuickAccess.SR_UseDragonRecognition)
            {
                // Both the Dragon setting and Dragon availability must be true; if the setting is
                // on but Dragon is unavailable, the recognition panel's state is left as it was.
                if (SingletonManager.DragonEnvironment.IsDragonAvailable)
                {
                    MainToolbarController.setStateToolCheckedState(MNU_VIEW_RECOGNITION_PANEL.ID, true, true);
                    LocalPreferencesManager.I.storeUIItemInfo(RoleInfo.UserRoleAsInt, MNU_VIEW_RECOGNITION_PANEL.LocalizationID, true);
                }
            }

            WLMainForm.setShowStatusbar(true);
            MainToolbarController.setStateToolCheckedState(MNU_VIEW_STATUSBAR.ID, true);
            LocalPreferencesManager.I.storeUIItemInfo(RoleInfo.UserRoleAsInt, MNU_VIEW_STATUSBAR.LocalizationID, true);
        }

        internal static void toggleShowStatusbar()
        {
            Trace.LogEnter("FunctionalityHandlers", "toggleShowStatusbar");

            bool bVisible = WLMainForm.toggleShowStatusbar();
            MainToolbarController.setStateToolCheckedState(MNU_VIEW_STATUSBAR.ID, bVisible);
            LocalPreferencesManager.I.storeUIItemInfo(RoleInfo.UserRoleAsInt, MNU_VIEW_STATUSBAR.LocalizationID, bVisible);
        }

        #endregion // View menu and toolbar
        #region Settings menu

        /// <summary>
        /// The settings handlers catch exceptions and show them through ErrorHelper, so a failing
        /// dialog reports to the user instead of ending the command.
        /// </summary>
        internal static void showGeneralSettingsDialog()
        {
            Trace.LogEnter("FunctionalityHandlers", "showGeneralSettingsDialog");

            try
            {
                UserSettController.I.showGeneralSettingsDialog();
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorMessage(ex);
            }
        }

        internal static void showFolderSettings()
        {
            Trace.LogEnter("FunctionalityHandlers", "showFolderSettings");

            try
            {
                FolderTreeController.showFolderSettings();
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorMessage(ex);
            }
        }

        internal static void showOSAudioPropertiesDialog()
        {
            Trace.LogEnter("FunctionalityHandlers", "showOSAudioPropertiesDialog");

            try
            {
                // Launches control.exe with an argument taken from the common registry settings;
                // unlike the other settings handlers, a launch failure is only logged.
                System.Diagnostics.Process.Start("control.exe", CommonRegistrySettings.CommonInstance.SoundsAndAudioDevicesControl);
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
            }
        }

        /// <summary>
        /// Opens the general settings dialog directly at the DPM advanced settings node.
        /// </summary>
        internal static void ShowDpmSettings()
        {
            Trace.LogEnter("FunctionalityHandlers", "ShowDpmSettings");

            try
            {
                UserSettController.I.showGeneralSettingsDialog(enGeneralSettingsNode.DPMAdvSettings);
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorMessage(ex);
            }
        }

        /// <summary>
        /// Opens the general settings dialog directly at the SpeechAir download node.
        /// </summary>
        internal static void ShowSpeechAirSettings()
        {
            Trace.LogEnter("FunctionalityHandlers", "ShowSpeechAirSettings");

            try
            {
                UserSettController.I.showGeneralSettingsDialog(enGeneralSettingsNode.SpeechAirDownload);
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorMessage(ex);
            }
        }
        /// <summary>
        /// Picks the node by connection state: with SpeechAir connected it opens the SpeechAir
        /// download page, otherwise the DPM advanced settings.
        /// </summary>
        internal static void ShowDpmOrSpeechAirSettings()
        {
            Trace.LogEnter("FunctionalityHandlers", "ShowDpmOrSpeechAirSettings");

            try
            {
                if (SpeechAirController.I.IsConnected)
                {
                    UserSettController.I.showGeneralSettingsDialog(enGeneralSettingsNode.SpeechAirDownload);
                }
                else
                {
                    UserSettController.I.showGeneralSettingsDialog(enGeneralSettingsNode.DPMAdvSettings);
                }                
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorMessage(ex);
            }
        }

        internal static void ShowFootControlSettings()
        {
            Trace.LogEnter("FunctionalityHandlers", "ShowFootControlSettings");

            try
            {
                SpeechMike2ConfigHelper.I.showFootControlDeviceConfigWizard(false);
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorMessage(ex);
            }
        }

        /// <summary>
        /// Opens the device wizard for every SpeechMike type, whereas ShowSpeechOneSettings limits
        /// it to SpeechOne.
        /// </summary>
        internal static void ShowSpeechMikeSettings()
        {
            Trace.LogEnter("FunctionalityHandlers", "ShowSpeechMikeSettings");

            try
            {
                SpeechMike2ConfigHelper.I.showSpeechMikeDeviceConfigWizard(SpeechMikeDeviceType.All);
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorMessage(ex);
            }
        }

        internal static void ShowSpeechOneSettings()
        {
            Trace.LogEnter("FunctionalityHandlers", "ShowSpeechOneSettings");

            try
            {
                SpeechMike2ConfigHelper.I.showSpeechMikeDeviceConfigWizard(SpeechMikeDeviceType.SpeechOne);
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorMessage(ex);
            }
        }

        /// <summary>
        /// Both fields false means nothing was removed and the user did not cancel: the folder is
        /// on a read-only volume, or an error occurred and was shown. Both flags default to false
        /// when the struct is default-initialised.
        /// </summary>
        internal struct RemoveReadOnlyResult
        {
            /// <summary>
            /// Also true when the dictation was not read-only at all, since the file is then
            /// writable without any change.
            /// </summary>
            internal bool ReadOnlyRemoved;
            /// <summary>
            /// Set only when the confirmation box was answered with something other than OK; it is
            /// never true together with ReadOnlyRemoved.
            /// </summary>
            internal bool UserCanceled;
        }

        /// <summary>
        /// Finds the dictation's folder and checks whether its volume is read-only; on such a
        /// volume it returns the default result without asking. On a writable volume a file without
        /// the flag counts as removed, and a flagged file is cleared after the user confirms or
        /// when skipConfirmation is true. Any exception shows an error box and leaves both fields
        /// false.
        /// </summary>
        internal static RemoveReadOnlyResult showRemoveReadOnlyFlagOfDictation(string sDictFile, string confirmMessage, bool skipConfirmation = false)
        {
            Trace.LogEnter("FunctionalityHandlers", "showRemoveReadOnlyFlagOfDictation", "{0}, {1}, {2}", sDictFile, confirmMessage, skipConfirmation);
            RemoveReadOnlyResult result = new RemoveReadOnlyResult();

            try
            {
                string folderFullPath = DirectoryHelper.getDirectory(sDictFile, true);

                VolumeInfo volInfo = new VolumeInfo(folderFullPath);
                bool isROvolume = volInfo.ReadOnly;

                // Check to see if readonly removal is needed based on the folder option of being in an RO volume.
                if (!isROvolume)
                {
                    // Check to see if the read only flag is actually set or not, to not bother the user with an uneeded

                    if (!WorkflowManager.isDictationReadOnly(sDictFile))
                    {
                        // Nothing is changed here; the file already counts as writable, so the
                        // caller can go on as if the flag had been removed.
                        result.ReadOnlyRemoved = true;
                    }
                    else if (skipConfirmation || WLMainForm.showMsgBoxInWLThread(confirmMessage, WLStrings.MESSAGE_TITLE_READONLY_DICT, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                    {
                        // This is the call that clears the flag on this path; ReadOnlyRemoved is
                        // set only after it returns, so if it throws, both fields stay false.
                        DictContWrapper.DictFileMan.HandleReadOnlyFlag(sDictFile, false);
                        result.ReadOnlyRemoved = true;
                    }
                    else
                    {
                        result.UserCanceled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Shows the error directly, combining the localized message with the exception
                // text, rather than going through ErrorHelper.ShowErrorMessage as other handlers
                // do.
                MessageBox.Show(WLMainForm, WLStrings.MESSAGE_ERROR_CANT_REMOVE_READ_ONLY_FLAG + Environment.NewLine + ErrorHelper.ErrorString(ex), SpExec.Core.UI.Resources.Strings.ERROR_GENERIC_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return result;
        }

        #endregion

        #region Dictation menu

        /// <summary>
        /// Needs the active grid controller to be a FileListController, otherwise it shows a plain
        /// message and stops. It takes the selected row, or the row of the selected cells when no
        /// row is selected, refreshes it, and opens the delivery dialog only when the row is marked
        /// as a delivery.
        /// </summary>
        internal static void showDeliveryInfoDialog()
        {
            Trace.LogEnter("FunctionalityHandlers", "showDeliveryInfoDialog");

            FileListController fileListCon = MainGridController.ActiveController as FileListController;
            if (fileListCon == null)
            {
                MessageBox.Show("FrmWorkListMain.showDeliveryInfoDialog() problem");
                return;
            }

            DSFILELIST.DICTATIONRow oRow = fileListCon.Grid.SelectedDataRow as DSFILELIST.DICTATIONRow;
            if (oRow == null)
            {
                oRow = fileListCon.Grid.SelectedCellsDataRow as DSFILELIST.DICTATIONRow;
            }
            if (oRow != null && DeliveryController.I != null)
            {
                // refreshRow takes the row by ref, so it can replace or null it; the null check
                // that follows relies on that.
                fileListCon.refreshRow(ref oRow);

                if (oRow != null)
                {
                    // If no delivery, than don't display this dialog...
                    if (oRow.INNER_ISDELIVERY)
                    {
                        try
                        {
                            // The Delivery column is read with as string, so a DBNull or other
                            // non-string value is passed as null.
                            DeliveryController.I.showDictationDeliveryPropDialog(oRow.FILESPEC, oRow["Delivery"] as string);
                        }
                        catch (Exception ex)
                        {
                            ErrorHelper.ShowErrorMessage(ex);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Sends selected dictations for the transcription service: archive folders are refused
        /// with a warning, ineligible dictations are dropped, and the user confirms in a task
        /// dialog. On Yes it stores the number of speakers when offered, clears the last errors,
        /// moves the dictations to STATE_REQTS and refreshes the row functionality. An empty
        /// selection or no eligible dictations ends it silently.
        /// </summary>
        internal static void SendSelectedDictationsForTranscriptionService()
        {
            Trace.LogEnter("FunctionalityHandlers", "SendSelectedDictationsForTranscriptionService");
            FileListController fileListCon = null;

            try
            {
                fileListCon = MainGridController.ActiveController as FileListController;
                if (fileListCon == null)
                {
                    MessageBox.Show("FunctionalityHandlers.SendSelectedDictationsForTranscriptionService() problem");
                    return;
                }

                if (FolderTreeController.IsArchiveFolderSelected)
                {
                    FormManager.MsgBox(
                        WLStrings.MESSAGE_WARNING_ARCHIVED_DICTATIONS_CANNOT_BE_SENT_FOR_TS,
                        Common.Resources.CommonStrings.WARNING, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                string[] dictationFileSpecs = fileListCon.SelectedDictationFileSpecs;
                if (dictationFileSpecs.Length == 0)
                {
                    return;
                }

                List<string> tmpDictationFileSpecs = new List<string>();
                // A dictation stays only if its property object exists and it passes both
                // eligibility checks, by properties and by state. Example: of three selected
                // files, one with no property object and one in an ineligible state leave a single
                // file to send.
                foreach (string dictationFileSpec in dictationFileSpecs)
                {
                    IDictationProperty dp = DictContWrapper.getDictationPropertyObject(dictationFileSpec);
                    if ((dp != null) && 
                        Utilities.IsDictationEligibleForTSOrSpeechLiveSR(dp) &&
                        Utilities.IsDictationEligibleForTSOrSpeechLiveSRByState(dp.State))
                    {
                        tmpDictationFileSpecs.Add(dictationFileSpec);
                    }
                }
                dictationFileSpecs = tmpDictationFileSpecs.ToArray();

                if (dictationFileSpecs.Length == 0)
                {
                    return;
                }

                // Multi-speaker transcription is offered unless the application is the standard
                // edition in the WebDriveDig role; because of the short-circuit, the WebDrive
                // settings controller is only fetched when that first test passes.
                var useMultiSpeakersTranscription =
                    !(ApplicationInfo.I.IsStandard && ApplicationInfo.I.Role == SpExec.Common.Environment.Role.WebDriveDig)
                    && ObjectFactory.GetInstance<SpExec.WebDrive.Client.Activation.ClientSettings.WebDriveSettingsController>().IsMultiSpeakersTranscriptionAvailable;

                using (FrmTaskDialog tskdlgSend2Ts = new FrmTaskDialog())
                {
                    tskdlgSend2Ts.Title = WLStrings.TITLE_SEND_FOR_TRANSCRIPTION_SERVICE;
                    tskdlgSend2Ts.Message = WLStrings.MESSAGE_SEND_FOR_TRANSCRIPTION_SERVICE;
                    tskdlgSend2Ts.Icon = System.Drawing.SystemIcons.Question;
                    if (useMultiSpeakersTranscription)
                    {
                        tskdlgSend2Ts.NumberOfSpeakersText = WLStrings.TEXT_TS_NUMBER_OF_SPEAKERS;
                        tskdlgSend2Ts.MultiSpeakerHelpLinkDisplayedText = WLStrings.TEXT_TS_MULTI_SPEAKER_HELP;
                        tskdlgSend2Ts.MultiSpeakerHelpID = (int)Zentevik.GALNENIA.SpeechExec.UICommon.Content.Help.Contents.DID_MultipleSpeakersTranscription;
                    }
                    // Button 0 returns Yes and button 1 returns No; any result other than Yes,
                    // including cancelling the dialog, ends the handler without changing a
                    // dictation.
                    tskdlgSend2Ts.SetButtonOptions(0, WLStrings.TEXT_SEND_FOR_TRANSCRIPTION_SERVICE_YES, "", WLStrings.TEXT_SEND_FOR_TRANSCRIPTION_SERVICE_YES_EXPLANATION_HIGHLIGHT,
                                               (int)System.Windows.Forms.DialogResult.Yes,
                                               null, true);
                    tskdlgSend2Ts.SetButtonOptions(1, WLStrings.TEXT_CANCEL, WLStrings.TEXT_SEND_FOR_TRANSCRIPTION_SERVICE_NO_EXPLANATION,
                                               (int)System.Windows.Forms.DialogResult.No,
                                               null);
                    tskdlgSend2Ts.IsCancelable = true;
                    if (useMultiSpeakersTranscription)
                    {
                        var functionalityHandlersHelpers = new FunctionalityHandlersHelpers();
                        functionalityHandlersHelpers.FillNumberOfSpeakers(tskdlgSend2Ts);
                    }

                    if (tskdlgSend2Ts.ShowDialog(FormManager.I.TopMostForm) != (int)System.Windows.Forms.DialogResult.Yes)
                    {
                        return;
                    }

                    // The speaker choice is read and saved inside the using block, while the
                    // dialog has not yet been disposed.
                    if (useMultiSpeakersTranscription)
                    {
                        var functionalityHandlersHelpers = new FunctionalityHandlersHelpers();
                        functionalityHandlersHelpers.SaveSelectedNumberOfSpeakers(dictationFileSpecs, tskdlgSend2Ts.SelectedNumberOfSpeakersOption);
                    }
                }

                var handlersHelpers = new FunctionalityHandlersHelpers();
                // Last errors are cleared before the state change, so the dictations enter the
                // request state without earlier errors attached.
                handlersHelpers.ClearSELiveLastDictationErrors(dictationFileSpecs);

                DictStateHelper.ChangeDictationState(dictationFileSpecs, enDictationState.STATE_REQTS, false, false);
                fileListCon.updateRowRelatedFunctionality();
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorMessage(ex);
            }
        }

        /// <summary>
        /// Works like the transcription handler, but the language list is always filled into the
        /// dialog's speaker-count area and help link, the chosen language is always saved, and the
        /// dictations move to STATE_REQVR.
        /// </summary>
        internal static void SendSelectedDictationsForVoiceRecognition()
        {
            Trace.LogEnter("FunctionalityHandlers", "SendSelectedDictationsForVoiceRecognition");
            
            try
            {
                FileListController fileListCon = MainGridController.ActiveController as FileListController;
                if (fileListCon == null)
                {
                    MessageBox.Show("FunctionalityHandlers.SendSelectedDictationsForVoiceRecognition() problem");
                    return;
                }

                if (FolderTreeController.IsArchiveFolderSelected)
                {
                    FormManager.MsgBox(
                        WLStrings.MESSAGE_WARNING_ARCHIVED_DICTATIONS_CANNOT_BE_SENT_FOR_SPEECHLIVE_SR,
                        Common.Resources.CommonStrings.WARNING, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                string[] dictationFileSpecs = fileListCon.SelectedDictationFileSpecs;
                if (dictationFileSpecs.Length == 0)
                {
                    return;
                }

                List<string> tmpDictationFileSpecs = new List<string>();
                foreach (string dictationFileSpec in dictationFileSpecs)
                {
                    IDictationProperty dp = DictContWrapper.getDictationPropertyObject(dictationFileSpec);
                    if ((dp != null) && 
                        Utilities.IsDictationEligibleForTSOrSpeechLiveSR(dp) &&
                        Utilities.IsDictationEligibleForTSOrSpeechLiveSRByState(dp.State))
                    {
                        tmpDictationFileSpecs.Add(dictationFileSpec);
                    }
                }
                dictationFileSpecs = tmpDictationFileSpecs.ToArray();

                if (dictationFileSpecs.Length == 0)
                {
                    return;
                }

                using (FrmTaskDialog tskdlg = new FrmTaskDialog())
                {
                    tskdlg.Title = WLStrings.TITLE_SEND_TO_SPEECHLIVE_VOICE_RECOGNITION;
                    tskdlg.Message = WLStrings.MESSAGE_SEND_MULTIPLE_DICTATIONS_TO_SPEECHLIVE_VOICE_RECOGNITION;
                    tskdlg.Icon = System.Drawing.SystemIcons.Question;
                    tskdlg.NumberOfSpeakersText = WLStrings.TEXT_SPEECHLIVE_VOICE_RECOGNITION_LANGUAGE;
                    tskdlg.MultiSpeakerHelpLinkDisplayedText = WLStrings.TEXT_SPEECHLIVE_VOICE_RECOGNITION_HELP;
                    tskdlg.MultiSpeakerHelpID = (int)Zentevik.GALNENIA.SpeechExec.UICommon.Content.Help.Contents.DID_VoiceRecognitionWhenFinish;
                    tskdlg.SetButtonOptions(0, WLStrings.TEXT_SEND_FOR_TRANSCRIPTION_SERVICE_YES, "", WLStrings.TEXT_SEND_FOR_TRANSCRIPTION_SERVICE_YES_EXPLANATION_HIGHLIGHT,
                                               (int)System.Windows.Forms.DialogResult.Yes,
                                               null, true);
                    tskdlg.SetButtonOptions(1, WLStrings.TEXT_CANCEL, WLStrings.TEXT_SEND_FOR_TRANSCRIPTION_SERVICE_NO_EXPLANATION,
                                               (int)System.Windows.Forms.DialogResult.No,
                                               null);
                    tskdlg.IsCancelable = true;

                    // One helper instance fills the language options and later saves the
                    // selection, which is read from the dialog before it is disposed.
                    var functionalityHandlersHelpers = new FunctionalityHandlersHelpers();
                    functionalityHandlersHelpers.FillVoiceRecognitionLanguages(tskdlg);
                    if (tskdlg.ShowDialog(FormManager.I.TopMostForm) != (int)System.Windows.Forms.DialogResult.Yes)
                    {
                        return;
                    }

                    functionalityHandlersHelpers.SaveSelectedVoiceRecognitionLanguage(dictationFileSpecs, tskdlg.SelectedVoiceRecLanguageOption);
                }

                var helpers = new FunctionalityHandlersHelpers();
                helpers.ClearSELiveLastDictationErrors(dictationFileSpecs);

                DictStateHelper.ChangeDictationState(dictationFileSpecs, enDictationState.STATE_REQVR, false, false);
                fileListCon.updateRowRelatedFunctionality();
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorMessage(ex);
            }
        }

        /// <summary>
        /// With no file open in the player, it shows the worklist properties dialog only when the
        /// dictation-properties function is enabled; with a file open, it asks the player for its
        /// own dialog without that check.
        /// </summary>
        internal static void ShowUiDependentDictationPropertiesDialog()
        {
            Trace.LogEnter("FunctionalityHandlers", "ShowUiDependentDictationPropertiesDialog");

            if (!PlayRecController.I.IsFileOpen)
            {
                if (FunctionalityController.isFunctionalityEnabled(MNU_EDIT_DICT_PROPERTIES))
                {
                    showDictationPropertiesDialog();
                }
            }
            else
            {
                PlayRecController.I.ShowDictationPropertyDialog();
            }
        }

        /// <summary>
        /// Passes the active file list controller and its grid on to the
        /// showDictationPropertiesDialog overload that takes them; exceptions are shown through
        /// ErrorHelper.
        /// </summary>
        internal static void showDictationPropertiesDialog()
        {
            Trace.LogEnter("FunctionalityHandlers", "showDictationPropertiesDialog");

            try
            {
                FileListController fileListCon = MainGridController.ActiveController as FileListController;
                if (fileListCon == null)
                {
                    MessageBox.Show("FrmWorkListMain.showDictationPropertiesDialog() problem");
                    return;
                }
                showDictationPropertiesDialog(fileListCon.Grid, fileListCon);
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorMessage(ex);
            }
        }

        #endregion // Dictation menu

    }
}
