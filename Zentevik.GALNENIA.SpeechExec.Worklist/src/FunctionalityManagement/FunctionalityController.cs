/*
 * Keeps the table of worklist functionalities (menu items, hotkeys and player commands) and runs
 * them on request; each entry is an ID with a starting enabled state and a handler. initialize
 * builds a chain of three EnabledFunctionalities objects, each created from the one before, and
 * relays their added and removed notifications through static events. The register methods then
 * fill the app-level object, while every lookup, enable, lock and execute call goes through the
 * last, UI-level object. Context-menu entries are added and removed at run time from a handler
 * dictionary that the static constructor fills. Enable changes are also pushed to bound toolbar
 * buttons on the UI thread, and a lock-guarded flag lets refresh callers skip overlapping runs.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Toolbar;
using SpeechExec.Core.WinAPI;
using SpExec.WebDrive.Client.Activation.ClientState;
using SpExec.Common.Environment;
using Zentevik.GALNENIA.SpeechExec.Worklist;
using Zentevik.GALNENIA.SpeechExec.Recognition.Helpers;
using Zentevik.GALNENIA.SpeechExec.Recognition;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement
{
    /// <summary>
    /// All members are static, so the table is process-wide state. initialize must run before any
    /// register method, because those use the app-level object without a null check.
    /// isFunctionalityEnabled, setFunctionalityEnabledState and setFunctionalityLockedState check
    /// for a missing table and then return false or do nothing.
    /// </summary>
    internal sealed class FunctionalityController
    {
        #region Functionality Event Handling

        /// <summary>
        /// Raised by setFunctionalityEnabledState only when the stored state really changes, and by
        /// fireEnabledStateChangedEvents for every entry; handlers receive the requested state.
        /// </summary>
        internal static event DelFunctionalityEnabledChanged FunctionalityEnabledChanged = null;
        /// <summary>
        /// Raised by setFunctionalityLockedState on each lock or unlock call once the table exists,
        /// whether or not anything changed.
        /// </summary>
        internal static event DelFunctionalityLockedChanged FunctionalityLockedChanged = null;

        /// <summary>
        /// Relayed from the FunctionalityAdded events of all three levels, which initialize
        /// subscribes to OnFunctionalityAdded.
        /// </summary>
        internal static event DelFunctionalityAdded FunctionalityAdded = null;
        /// <summary>
        /// Relayed only from the UI-level object, the one level whose removal event initialize
        /// subscribes to.
        /// </summary>
        internal static event DelFunctionalityRemoved FunctionalityRemoved = null;

        #endregion

        #region Initialization

        /// <summary>
        /// Static Constructor
        /// </summary>
        static FunctionalityController()
        {
            // Static field initializers run before this body, so m_hshUIDepFuncHandlers already
            // exists when the context handlers are stored. Any first use of the class, initialize
            // included, runs this body first.
            registerContextDependentFunctionalities();
        }

        /// <summary>
        /// Rebuilds the three-level chain from scratch. The old objects are discarded, so the
        /// register methods have to run again after a repeated call.
        /// </summary>
        internal static void initialize()
        {
            Trace.LogEnter("FunctionalityController", "initialize");

            // Detaches the handlers from any previous chain first, so a repeated initialize does
            // not leave old objects still relaying added events to this class.
            deinitialize();

            m_AppDependentFunctionalities = new EnabledFunctionalities();
            m_AppDependentFunctionalities.FunctionalityAdded += new DelFunctionalityAdded(OnFunctionalityAdded);

            // The role and UI levels come from createNextLevelFunctionalitiesObject on the level
            // above, so the creation order app, role, UI matters: each level needs its parent to
            // exist.
            m_RoleDependentFunctionalities = m_AppDependentFunctionalities.createNextLevelFunctionalitiesObject();
            m_RoleDependentFunctionalities.FunctionalityAdded += new DelFunctionalityAdded(OnFunctionalityAdded);
            m_UIDependentFunctionalities = m_RoleDependentFunctionalities.createNextLevelFunctionalitiesObject();
            m_UIDependentFunctionalities.FunctionalityAdded += new DelFunctionalityAdded(OnFunctionalityAdded);
            // removeContextDependentFunctionality, the only removal in this class, acts on this
            // level, so only this level's removals are relayed.
            m_UIDependentFunctionalities.FunctionalityRemoved += new DelFunctionalityRemoved(OnFunctionalityRemoved);
        }

        /// <summary>
        /// Leaves all three fields null. After that, the null-checking queries report every ID as
        /// disabled until initialize builds a new chain.
        /// </summary>
        private static void deinitialize()
        {
            Trace.LogEnter("FunctionalityController", "deinitialize");

            if (m_AppDependentFunctionalities != null)
            {
                // Removing a freshly created delegate works because delegate removal compares
                // target and method, not the delegate instance.
                m_AppDependentFunctionalities.FunctionalityAdded -= new DelFunctionalityAdded(OnFunctionalityAdded);
                m_AppDependentFunctionalities = null;
            }

            if (m_RoleDependentFunctionalities != null)
            {
                m_RoleDependentFunctionalities.FunctionalityAdded -= new DelFunctionalityAdded(OnFunctionalityAdded);
                m_RoleDependentFunctionalities = null;
            }

            if (m_UIDependentFunctionalities != null)
            {
                m_UIDependentFunctionalities.FunctionalityAdded -= new DelFunctionalityAdded(OnFunctionalityAdded);
                m_UIDependentFunctionalities = null;
            }
        }

        /// <summary>
        /// create list of All application functionality
        /// Note!!! If we have session lock mode than we need to pay attention for some functionalities. WDR64
        /// </summary>
        /// <param name="appType"></param>
        internal static void registerAppDependentFunctionalities(WorklistAppType appType)
        {
            // Fills the app-level object, so initialize must have run first; appType is not read
            // here. Each starting state is evaluated once, now, from settings, device or
            // environment checks. Later changes to those conditions need explicit enable or
            // disable calls.
            Trace.LogEnter("FunctionalityController", "registerAppDependentFunctionalities");

            EnabledFunctionalities func = m_AppDependentFunctionalities;
            // Entries registered as false stay disabled until a later enableFunctionality or
            // setFunctionalityEnabledState call; entries registered as true are usable at once.
            func.addFunctionality(FunctionalityID.MNU_FILE_CONVERT, false, FunctionalityHandlers.convertSelectedDictations);

            func.addFunctionality(FunctionalityID.MNU_FILE_IMPORT_DICT, true, FunctionalityHandlers.showImportDictationDialog);
            func.addFunctionality(FunctionalityID.MNU_FILE_PLAY_STOP_DICT_TOGGLE, false, FunctionalityHandlers.hiddenPlaySelectedDictation);
            func.addFunctionality(FunctionalityID.MNU_FILE_PLAY_SPEC_INSTR, false, FunctionalityHandlers.hiddenPlaySelectedDictationSpecialInstruction);
            func.addFunctionality(FunctionalityID.MNU_FILE_ADD_TO_SPEECH_RECOGNITION_QUEUE, false, true, FunctionalityHandlers.SendSelectedDictationsToInternalSrQueue);
            // Send/receive is possible while a mail account or an FTP server is set up.
            func.addFunctionality(FunctionalityID.MNU_FILE_SEND_RECEIVE_NOW, DeliveryController.IsDeliveryTransferPossible, FunctionalityHandlers.sendNow);
            func.addFunctionality(FunctionalityID.MNU_FILE_MOVE_FROM_LOCALWORK, true, FunctionalityHandlers.performLocalWorkSynchronize);
            func.addFunctionality(FunctionalityID.MNU_FILE_START_DPM_DOWNLOAD, false, FunctionalityHandlers.performDPMManualDownload);
            func.addFunctionality(FunctionalityID.MNU_FILE_UNARCHIVE_DICTATION, false, FunctionalityHandlers.performDictationUnarchive);
            func.addFunctionality(FunctionalityID.MNU_FILE_DECRYPT_SELECTED, false, FunctionalityHandlers.decryptSelectedDictations);
            func.addFunctionality(FunctionalityID.MNU_FILE_ENCRYPT_SELECTED, false, FunctionalityHandlers.encryptSelectedDictations);

            // Minimize is offered only outside Terminal Services. The same value goes into both
            // flags, so in a remote session the entry is registered with both false.
            bool minimize = !ObjectFactory.GetInstance<WinApiFunctionality>().IsRunningInTerminalServices;
            func.addFunctionality(FunctionalityID.MNU_FILE_MINIMIZE_APP, minimize, minimize, FunctionalityHandlers.minimizeApplication);
            func.addFunctionality(FunctionalityID.MNU_FILE_EXIT_APP, true, FunctionalityHandlers.exitApplication);

            func.addFunctionality(FunctionalityID.MNU_EDIT_DELETE_DICT, false, FunctionalityHandlers.deleteSelectedDictations);
            func.addFunctionality(FunctionalityID.MNU_EDIT_RENAME_DICT, false, FunctionalityHandlers.renameSelectedDictation);
            func.addFunctionality(FunctionalityID.MNU_EDIT_CUT, false, FunctionalityHandlers.clipboardCutSelectedDictation);
            func.addFunctionality(FunctionalityID.MNU_EDIT_COPY, false, FunctionalityHandlers.clipboardCopySelectedDictation);
            func.addFunctionality(FunctionalityID.MNU_EDIT_PASTE, false, FunctionalityHandlers.clipboardPasteSelectedDictation);
            func.addFunctionality(FunctionalityID.MNU_EDIT_SELECT_ALL, true, FunctionalityHandlers.selectAllDictation);
            func.addFunctionality(FunctionalityID.MNU_EDIT_SPLIT_DICT, false, FunctionalityHandlers.SplitDictation);
            func.addFunctionality(FunctionalityID.MNU_EDIT_OPEN_DOCUMENT, false, FunctionalityHandlers.openDocument);
            func.addFunctionality(FunctionalityID.MNU_EDIT_ATTACH_DOCUMENT, false, FunctionalityHandlers.attachDocument);
            func.addFunctionality(FunctionalityID.MNU_EDIT_DETACH_DOCUMENT, false, FunctionalityHandlers.detachDocument);

            func.addFunctionality(FunctionalityID.MNU_EDIT_COPY_TO_FOLDER, false, FunctionalityHandlers.copySelectedDictations);
            func.addFunctionality(FunctionalityID.MNU_EDIT_MOVE_TO_FOLDER, false, FunctionalityHandlers.moveSelectedDictations);
            func.addFunctionality(FunctionalityID.MNU_EDIT_CHANGE_STATE, false, FunctionalityHandlers.changeSelectedDictationState);
            func.addFunctionality(FunctionalityID.MNU_EDIT_DICT_PROPERTIES, false, FunctionalityHandlers.showDictationPropertiesDialog);

            func.addFunctionality(FunctionalityID.MNU_EDIT_SEND_FOR_TRANSCRIPTION_SERVICE, false, FunctionalityHandlers.SendSelectedDictationsForTranscriptionService);
            func.addFunctionality(FunctionalityID.MNU_EDIT_RECALL_FROM_TRANSCRIPTION_SERVICE, false, FunctionalityHandlers.PerformRecallFromTS);
            func.addFunctionality(FunctionalityID.MNU_EDIT_SEND_FOR_SPEECHLIVE_SPEECH_RECOGNITION, false, FunctionalityHandlers.SendSelectedDictationsForVoiceRecognition);
            

            func.addFunctionality(FunctionalityID.MNU_EDIT_SHOW_DELIVERY_INFO, false, FunctionalityHandlers.showDeliveryInfoDialog);
            func.addFunctionality(FunctionalityID.MNU_EDIT_TAKE_OVER_DICTATION, false, FunctionalityHandlers.performTakeOverDictation);

            // Unlike MNU_EDIT_DICT_PROPERTIES, which starts disabled, this hotkey entry starts
            // enabled and has its own handler.
            func.addFunctionality(FunctionalityID.HOTKEY_SHOW_DICT_PROPERTIES, true, FunctionalityHandlers.ShowUiDependentDictationPropertiesDialog);

            // The folder-node entries pass ViewNotProtected as the second flag, so a
            // view-protected start from the command line turns that flag off for all of them. The
            // create-top-folder entry uses it for both flags.
            func.addFunctionality(FunctionalityID.MNU_FOLDER_PROPERTIES, false, ViewNotProtected, FunctionalityHandlers.showActiveFolderNodeProperties);
            func.addFunctionality(FunctionalityID.MNU_TREE_FOLDER_PROPERTIES, false, ViewNotProtected, FunctionalityHandlers.showActiveFolderNodeProperties);
            func.addFunctionality(FunctionalityID.MNU_FOLDER_REMOVE_FROM_TREE, false, ViewNotProtected, FunctionalityHandlers.removeActiveFolderNodeFromList);
            func.addFunctionality(FunctionalityID.MNU_TREE_REMOVE_FOLDER_FROM_TREE, false, ViewNotProtected, FunctionalityHandlers.removeActiveFolderNodeFromList);
            func.addFunctionality(FunctionalityID.MNU_TREE_CREATE_TOP_FOLDER, ViewNotProtected, ViewNotProtected, FunctionalityHandlers.createNewFolderNode);

            // NOTE: The DPM config menu must be disabled if the DPM-Device is protected by security lock
            // REMARK: Wizard Uses Wizard Dialog or DPM Configuration Dialog no needs to restrict
            bool dpmConfig = !DPMProtected && UserSettController.QuickAccess.DPM_DPMConfigButtonEnabled;
            // Each DPM dialog is offered only when the device is not protected and the matching
            // user setting enables its button. dpmConfig is reused below for the download-settings
            // page, so that page and the config menu toggle together.
            bool dpmWizard = !DPMProtected && UserSettController.QuickAccess.DPM_DPMWizardButtonEnabled;

            func.addFunctionality(FunctionalityID.MNU_DPM_CONFIG, dpmConfig, dpmConfig, FunctionalityHandlers.showDPMAdvSettings);
            func.addFunctionality(FunctionalityID.MNU_DPM_WIZARD, dpmWizard, dpmWizard, FunctionalityHandlers.showDPMWizard);

            // NOTE: Never analyze in DPM Protected Mode
            func.addFunctionality(FunctionalityID.MNU_DPM_DOWNLOAD_SETT_FROM_DEVICE, SRController.ANALYZE_FOR_SR_ENABLED && !DPMProtected, !DPMProtected, FunctionalityHandlers.transferSettingsFromDPM);
            // For these two transfer entries the first flag also needs
            // SRController.ANALYZE_FOR_SR_ENABLED, while the second needs only the absence of DPM
            // protection. For example, with analysis off and no protection they register as false,
            // true.
            func.addFunctionality(FunctionalityID.MNU_DPM_UPLOAD_SETT_TO_DEVICE, SRController.ANALYZE_FOR_SR_ENABLED && !DPMProtected, !DPMProtected, FunctionalityHandlers.transferSettingsToDPM);

            // NOTE: Import is always enabled if not DPM-Locked.
            func.addFunctionality(FunctionalityID.MNU_DPM_IMPORT_DPM_SETTINGS, !DPMProtected, !DPMProtected, FunctionalityHandlers.importDPMSettings);
            func.addFunctionality(FunctionalityID.MNU_DPM_EXPORT_DPM_SETTINGS, !DPMProtected, !DPMProtected, FunctionalityHandlers.exportDPMSettings);

            // Reuses showActiveFolderNodeProperties, the handler of the folder properties entries
            // above, but is gated by DPM protection instead of view protection.
            func.addFunctionality(FunctionalityID.MNU_TREE_DPM_FOLDER_PROPERTIES, !DPMProtected, !DPMProtected, FunctionalityHandlers.showActiveFolderNodeProperties);

            func.addFunctionality(FunctionalityID.MNU_SETT_GENERAL, true, FunctionalityHandlers.showGeneralSettingsDialog);
            func.addFunctionality(FunctionalityID.MNU_SETT_OS_AUDIO_PROPERTIES, true, FunctionalityHandlers.showSoundsAndAudioDevicesDialog);
            func.addFunctionality(FunctionalityID.MNU_SETT_FOLDER_SETTINGS, true, FunctionalityHandlers.showFolderSettings);

            func.addFunctionality(FunctionalityID.MNU_SETT_DPM_SETTINGS, true, FunctionalityHandlers.ShowDpmSettings);
            func.addFunctionality(FunctionalityID.MNU_SETT_SPEECHAIR_SETTINGS, true, FunctionalityHandlers.ShowSpeechAirSettings);
            func.addFunctionality(FunctionalityID.MNU_SETT_FOOTCONTROL_SETTINGS, true, FunctionalityHandlers.ShowFootControlSettings);
            func.addFunctionality(FunctionalityID.MNU_SETT_SPEECHMIKE_SETTINGS, true, FunctionalityHandlers.ShowSpeechMikeSettings);
            func.addFunctionality(FunctionalityID.MNU_SETT_SPEECHONE_DEVICE_SETTINGS, true, FunctionalityHandlers.ShowSpeechOneSettings);

            // The carousel is registered only for the Typist role, the only one it acts for. For
            // other roles it is never registered, so it looks up as missing rather than disabled.
            if (ApplicationInfo.I.Role == SpExec.Common.Environment.Role.Typist)
            {
                func.addFunctionality(FunctionalityID.MNU_VIEW_CAROUSEL, true, FunctionalityHandlers.DisplayCarousel);
            }

            func.addFunctionality(FunctionalityID.MNU_VIEW_TOOLBAR, true, FunctionalityHandlers.toggleShowToolbar);
            func.addFunctionality(FunctionalityID.MNU_VIEW_TREE, true,  FunctionalityHandlers.toggleShowFolderTree);            
            func.addFunctionality(FunctionalityID.MNU_VIEW_DEVICES_TREE, true,  FunctionalityHandlers.toggleShowDevicesTree);

            // Logic: 
            // Enable if:  SR configured and running and enabled
            func.addFunctionality(FunctionalityID.MNU_VIEW_RECOGNITION_PANEL, SingletonManager.DragonEnvironment.CheckDragon(false) && UserSettController.QuickAccess.SR_UseDragonRecognition, FunctionalityHandlers.toggleShowRecognizableDictations);

            func.addFunctionality(FunctionalityID.MNU_VIEW_FILTER_PANEL, true, FunctionalityHandlers.toggleShowFilterPanel);
            // The upload queue starts enabled only when the client state is anything but
            // standalone. FUNC_WEBDRIVE_UPLOADS below shares its handler but always starts
            // enabled.
            func.addFunctionality(FunctionalityID.MNU_VIEW_UPLOAD_QUEUE, ObjectFactory.GetInstance<ClientStateController>().ClientState != AggregatedClientState.ClientStateStandalone, FunctionalityHandlers.toggleShowUploadQueue);

            func.addFunctionality(FunctionalityID.MNU_VIEW_RESET_UI, true, FunctionalityHandlers.resetUIToDefaults);

            func.addFunctionality(FunctionalityID.MNU_VIEW_STATUSBAR, true, FunctionalityHandlers.toggleShowStatusbar);
            func.addFunctionality(FunctionalityID.MNU_VIEW_GRIDLINES, true, FunctionalityHandlers.toggleShowGridLines);
            func.addFunctionality(FunctionalityID.MNU_VIEW_REFRESH_ACTUAL_FOLDER, true, FunctionalityHandlers.synchronize);
            func.addFunctionality(FunctionalityID.MNU_VIEW_REFRESH_ACTUAL_FOLDER_WITHOUT_CACHE, true, FunctionalityHandlers.synchronizeWithoutCache);
            func.addFunctionality(FunctionalityID.MNU_VIEW_FILTERED_VIEW, true, FunctionalityHandlers.toggleFilteringOfDictationList);
            func.addFunctionality(FunctionalityID.MNU_VIEW_EDIT_FILTER, true, FunctionalityHandlers.showFilterDesignerDialog);
            // A null item means no such setting, which the columns flag below treats as unlocked.
            StringSettingItem columnsOrderItem = UserSettController.I.getStringItem(SettingIDs.WL_DictationListColumnsOrder);
            //Show the Columns setting menu item only if it is not locked
            bool MNU_VIEW_COLUMNS_DIALOG_enabled = ViewNotProtected && (columnsOrderItem == null || !columnsOrderItem.Locked);
            func.addFunctionality(FunctionalityID.MNU_VIEW_SEARCH, true, FunctionalityHandlers.showSearchPanel);

            // With a null handler, isFunctionalityExecutableNow returns false for this ID, so
            // executeFunctionality never runs it through this class.
            func.addFunctionality(FunctionalityID.MNU_VIEW_SORT_TOP, false, true, null);   // Handler is not needed -> it is set from FrmWorkListMain.sortTopmost()
            // ViewNotProtected is combined a second time with a flag that already contains it.
            // Without a view-protected start, the dialog is enabled unless the column order is
            // locked: a locked setting gives false, false.
            func.addFunctionality(FunctionalityID.MNU_VIEW_COLUMNS_DIALOG, ViewNotProtected && MNU_VIEW_COLUMNS_DIALOG_enabled, ViewNotProtected && MNU_VIEW_COLUMNS_DIALOG_enabled, FunctionalityHandlers.showColumnSettingsDialog);

            func.addFunctionality(FunctionalityID.MNU_HELP_CONTENTS, true, FunctionalityHandlers.showHelpContents);
            func.addFunctionality(FunctionalityID.MNU_HELP_ABOUT, true, FunctionalityHandlers.showAboutBox);
            func.addFunctionality(FunctionalityID.MNU_HELP_LICENSING, true, FunctionalityHandlers.showLicenseInfo);
            func.addFunctionality(FunctionalityID.MNU_HELP_PRIVACY, true, FunctionalityHandlers.ShowUpdateConsentAndPrivacyDialog);
            func.addFunctionality(FunctionalityID.MNU_HELP_SYSTEM_CHECK, true, FunctionalityHandlers.showSystemInfoDialog);
            func.addFunctionality(FunctionalityID.MNU_HELP_LEGAL_INFO, true, FunctionalityHandlers.ShowEULA);

            func.addFunctionality(FunctionalityID.FUNC_SHOW_F1_HELP, true, FunctionalityHandlers.showF1HelpForActiveWindow);
            func.addFunctionality(FunctionalityID.FUNC_REFRESH_BY_HOTKEY, true, FunctionalityHandlers.refreshByHotkey);
            func.addFunctionality(FunctionalityID.FUNC_COPY_BY_HOTKEY, true, FunctionalityHandlers.clipboardCopySelectedDictationByHotkey);
            func.addFunctionality(FunctionalityID.FUNC_CUT_BY_HOTKEY, true, FunctionalityHandlers.clipboardCutSelectedDictationByHotkey);
            func.addFunctionality(FunctionalityID.FUNC_PASTE_BY_HOTKEY, true, FunctionalityHandlers.clipboardPasteSelectedDictationByHotkey);

            func.addFunctionality(FunctionalityID.FUNC_DPM_AUTO_DOWNLOAD, true, FunctionalityHandlers.performDPMAutoDownload);
            // FUNC_DPM_AUTO_DOWNLOAD above always starts enabled, while this download-settings
            // page shares dpmConfig with MNU_DPM_CONFIG.
            func.addFunctionality(FunctionalityID.FUNC_DPM_CONFIG_DOWNLOAD_SETTINGS, dpmConfig, dpmConfig, FunctionalityHandlers.showDPMAdvSettingsDownloadSettingsPage);

            func.addFunctionality(FunctionalityID.FUNC_AUTO_PURGE, true, FunctionalityHandlers.performAutoPurge);
            // All eight audio IDs share adjustAudioFeature. When it is a DelAudioFunctionality,
            // executeFunctionality passes it the ID, which is what distinguishes up from down.
            func.addFunctionality(FunctionalityID.FUNC_SPEED_UP, true, FunctionalityHandlers.adjustAudioFeature);
            func.addFunctionality(FunctionalityID.FUNC_SPEED_DOWN, true, FunctionalityHandlers.adjustAudioFeature);
            func.addFunctionality(FunctionalityID.FUNC_TONE_UP, true, FunctionalityHandlers.adjustAudioFeature);
            func.addFunctionality(FunctionalityID.FUNC_TONE_DOWN, true, FunctionalityHandlers.adjustAudioFeature);
            func.addFunctionality(FunctionalityID.FUNC_VOLUME_UP, true, FunctionalityHandlers.adjustAudioFeature);
            func.addFunctionality(FunctionalityID.FUNC_VOLUME_DOWN, true, FunctionalityHandlers.adjustAudioFeature);
            func.addFunctionality(FunctionalityID.FUNC_RECORDING_VOLUME_UP, true, FunctionalityHandlers.adjustAudioFeature);
            func.addFunctionality(FunctionalityID.FUNC_RECORDING_VOLUME_DOWN, true, FunctionalityHandlers.adjustAudioFeature);

            FunctionalityID[] arrayProfilesFuncIDs =
                new FunctionalityID[] {
                FunctionalityID.PR_FUNC_ADAPT_PB1,
                FunctionalityID.PR_FUNC_ADAPT_PB2,
                FunctionalityID.PR_FUNC_ADAPT_PB3,
                FunctionalityID.PR_FUNC_ADAPT_PB4,
                FunctionalityID.PR_FUNC_ADAPT_PB5,
                FunctionalityID.PR_FUNC_ADAPT_PB6,
                FunctionalityID.PR_FUNC_ADAPT_PB7,
                FunctionalityID.PR_FUNC_ADAPT_PB8,
                FunctionalityID.PR_FUNC_ADAPT_PB9,
                FunctionalityID.PR_FUNC_ADAPT_PB10
                };
            // The ten adaptive playback IDs share prAdaptivePB. executeFunctionality passes the ID
            // to handlers of the ID-taking delegate types, which is how one handler can serve all
            // ten.
            foreach (FunctionalityID curID in arrayProfilesFuncIDs)
            {
                func.addFunctionality(curID, true, FunctionalityHandlers.prAdaptivePB);
            }

            func.addFunctionality(FunctionalityID.PR_GOTO_PREV_SPOKEN_INSTR, true, FunctionalityHandlers.prGoToPrevSpokenInstr);
            func.addFunctionality(FunctionalityID.PR_GOTO_NEXT_SPOKEN_INSTR, true, FunctionalityHandlers.prGoToNextSpokenInstr);
            func.addFunctionality(FunctionalityID.PR_STOP, true, FunctionalityHandlers.prStop);
            func.addFunctionality(FunctionalityID.PR_PLAY, true, FunctionalityHandlers.prPlay);
            func.addFunctionality(FunctionalityID.PR_FFWD, true, FunctionalityHandlers.prFFWD);
            func.addFunctionality(FunctionalityID.PR_REW, true, FunctionalityHandlers.prRew);
            func.addFunctionality(FunctionalityID.PR_INS_OVRWRITE_TOGGLE, true, FunctionalityHandlers.prInsOverwriteToggle);
            func.addFunctionality(FunctionalityID.PR_START_NEW_SEQUENCE, true, FunctionalityHandlers.prStartNewSequence);
            func.addFunctionality(FunctionalityID.PR_CREATE_NEW_INDEX_MARKER, true, FunctionalityHandlers.prCreateNewIndexMarker);
            func.addFunctionality(FunctionalityID.PR_FINISH, true, FunctionalityHandlers.prFinish);
            func.addFunctionality(FunctionalityID.PR_SUSPEND, true, FunctionalityHandlers.prSuspend);
            func.addFunctionality(FunctionalityID.PR_CANCEL, true, FunctionalityHandlers.prCancel);

            func.addFunctionality(FunctionalityID.PR_GOTO_BEGINNING_OF_DICTATION, true, FunctionalityHandlers.prGoToBeginningOfDict);
            func.addFunctionality(FunctionalityID.PR_GOTO_END_OF_DICTATION, true, FunctionalityHandlers.prGoToEndOfDict);
            func.addFunctionality(FunctionalityID.PR_MARK_BEGINNING_OF_SELECTION, true, FunctionalityHandlers.prMarkBeginningOfSelection);
            func.addFunctionality(FunctionalityID.PR_MARK_END_OF_SELECTION, true, FunctionalityHandlers.prMarkEndOfSelection);
            func.addFunctionality(FunctionalityID.PR_UNDO_MARKED_SELECTION, true, FunctionalityHandlers.prMarkUndoMark);
            func.addFunctionality(FunctionalityID.PR_DELETE_MARKED_SELECTION, true, FunctionalityHandlers.prDeleteMarkedSelection);
            func.addFunctionality(FunctionalityID.PR_UNDO_IN_RECORDER, true, FunctionalityHandlers.prUndoDeleteSelection);

            func.addFunctionality(FunctionalityID.FUNC_WEBDRIVE_START, true, FunctionalityHandlers.StartWebDrive);
            func.addFunctionality(FunctionalityID.FUNC_WEBDRIVE_SETTINGS, true, FunctionalityHandlers.ShowWebDriveSettings);
            func.addFunctionality(FunctionalityID.FUNC_WEBDRIVE_CONNECT, true, FunctionalityHandlers.GoOnline);
            func.addFunctionality(FunctionalityID.FUNC_WEBDRIVE_UPLOADS, true, FunctionalityHandlers.toggleShowUploadQueue);

            func.addFunctionality(FunctionalityID.FUNC_WEBDRIVE_GO_TO_SPEECHLIVE, true, FunctionalityHandlers.ShowGoToSpeechLive);
            func.addFunctionality(FunctionalityID.MNU_DISCOVER_MORE_SELIVE, true, FunctionalityHandlers.ShowDiscoverMore);
        }

        /// <summary>
        /// Go update state for role-dependent menu
        /// </summary>
        /// <param name="appType">Current Application type</param>
        /// <param name="userRole">Current user role</param>
        internal static void registerRoleDependentFunctionalities(WorklistAppType appType, enWorklistUserRoleEnum userRole)
        {
            // Adds the role entries to m_AppDependentFunctionalities, the same app-level object
            // the method above fills; appType is not read. A role that is neither author nor
            // transcriptionist gets only the general SR entries and the email entry.
            Trace.LogEnter("FunctionalityController", "registerRoleDependentFunctionalities");

            EnabledFunctionalities func = m_AppDependentFunctionalities;

            //General functionalities
            func.addFunctionality(FunctionalityID.MNU_SR_SETTINGS, true, FunctionalityHandlers.ShowGenSettSRPage);

            // Dragon recognition counts as available only when CheckDragon(false) succeeds and the
            // user setting asks for Dragon. The author's SR entries and the adaptation entry
            // follow this value.
            bool dragonSrAvailable = SingletonManager.DragonEnvironment.CheckDragon(false)
                                        && UserSettController.QuickAccess.SR_UseDragonRecognition;

            bool startOfflineRecognitionQueue = false;
            // Any exception from the queue manager is logged and leaves the flag false, so the
            // start entry registers disabled and the rest of the registration still runs.
            try
            {
                if (dragonSrAvailable)
                {
                    // Offered only for a stopped queue that holds work. A stopped queue with
                    // ActiveCount 3 gives true; a running or empty queue gives false. The queue
                    // manager is never read when Dragon is unavailable.
                    startOfflineRecognitionQueue = !SRController.I.QueueManager.IsQueueRunning && 0 != SRController.I.QueueManager.ActiveCount;
                }
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
            }
            func.addFunctionality(FunctionalityID.MNU_SR_START_OFFLINE_RECOGNITION_QUEUE, dragonSrAvailable && startOfflineRecognitionQueue, FunctionalityHandlers.StartOfflineRecognitionQueue);
            // The stop entry depends only on the recognition type being Local, not on
            // dragonSrAvailable or on the queue state.
            func.addFunctionality(FunctionalityID.MNU_SR_STOP_OFFLINE_RECOGNITION_QUEUE, SingletonManager.DragonEnvironment.RecognitionType == RecognitionType.Local, FunctionalityHandlers.StopOfflineRecognitionQueue);
            func.addFunctionality(FunctionalityID.MNU_SR_START_ADAPTATION, dragonSrAvailable, FunctionalityHandlers.StartAdaptation);

            //RoleDependent functionalities

            if (userRole == enWorklistUserRoleEnum.enWLAuthorRole)
            {
                func.addFunctionality(FunctionalityID.MNU_FILE_CREATE_DICTATION_WITH_SR, dragonSrAvailable, FunctionalityHandlers.CreateNewDictationWithSR);
                func.addFunctionality(FunctionalityID.MNU_SR_TRAIN_USER, dragonSrAvailable, FunctionalityHandlers.TrainUser);

                func.addFunctionality(FunctionalityID.MNU_FILE_CREATE_DICTATION, true, FunctionalityHandlers.createNewDictation);
                // Shares processExistingDictation with the transcriptionist's transcribe entry,
                // and like it starts disabled.
                func.addFunctionality(FunctionalityID.MNU_FILE_AUTHOR_DICTATE, false, FunctionalityHandlers.processExistingDictation);
                func.addFunctionality(FunctionalityID.MNU_FILE_CREATE_SEQUENCED_DICTATION, true, FunctionalityHandlers.createNewSequencedDictation);
                func.addFunctionality(FunctionalityID.MNU_FILE_UPLOAD_FTP, false, FunctionalityHandlers.manualFTPDictationIfPossible);

                func.addFunctionality(FunctionalityID.PR_REC_STOP_DICT_TOGGLE, true, FunctionalityHandlers.prRecStopDictToggle);
                func.addFunctionality(FunctionalityID.PR_REC_STOP_SPEC_INSTR_TOGGLE, true, FunctionalityHandlers.prRecStopSpecInstrToggle);
                func.addFunctionality(FunctionalityID.PR_REC_STOP_SPOKEN_INSTR_TOGGLE, true, FunctionalityHandlers.prRecStopSpokenInstrToggle);
            }
            else if (userRole == enWorklistUserRoleEnum.enWLTranscriptionistRole)
            {
                func.addFunctionality(FunctionalityID.MNU_FILE_TRANS_TRANSCRIBE, false, FunctionalityHandlers.processExistingDictation);
                func.addFunctionality(FunctionalityID.FUNC_START_NEXT_TRANSCRIPTION, true, FunctionalityHandlers.processNextTranscription);
            }

            // Registered for every role, after the role branches, and starts disabled.
            func.addFunctionality(FunctionalityID.MNU_FILE_SEND_EMAIL, false,  FunctionalityHandlers.manualEMailDictationIfPossible);

        }

        /// <summary>
        /// Updates the enable state of the corresponding toolbar button, which is not serialized and restored.
        /// Note: has nothing to do with the FunctionalityController.
        /// </summary>
        /// <param name="functionalityId">Id of the functionality.</param>
        /// <param name="isEnabled">If true, the button should be enabled.</param>
        internal static void UpdateToolbarItemEnableState(FunctionalityID functionalityId, bool isEnabled)
        {
            // Nothing happens unless a toolbar binding exists for the ID and the toolbar view
            // model has been created.
            Trace.LogEnter("FunctionalityController", "UpdateToolbarItemEnableState", "{0}", isEnabled);

            if (ToolbarFunctionalityBindings.HasFunctionalityBinding(functionalityId.ID)
                && WorklistMainClass.I.MainToolbarVM != null)
            {
                // Off the UI thread, the method re-invokes itself on the main form's thread and
                // blocks until that call returns. There InvokeRequired is false, so the else
                // branch does the update.
                if (WorklistMainClass.I.MainForm != null && WorklistMainClass.I.MainForm.InvokeRequired)
                {
                    WorklistMainClass.I.MainForm.Invoke(new Action<FunctionalityID, bool>(UpdateToolbarItemEnableState), new object[] { functionalityId, isEnabled });
                }
                else if (WorklistMainClass.I.NormalMainForm != null
                    && !WorklistMainClass.I.NormalMainForm.Disposing
                    && !WorklistMainClass.I.NormalMainForm.IsDisposed)
                {
                    // Skipped while the normal main form is missing, disposing or disposed, so
                    // late calls during shutdown leave the toolbar alone.
                    WorklistMainClass.I.MainToolbarVM.SetFunctionalityEnabled(
                        ToolbarFunctionalityBindings.GetFunctionality(functionalityId.ID),
                        isEnabled);
                }
            }
        }

        /// <summary>
        /// Updates the check state of the corresponding toolbar button, which is not serialized and restored.
        /// Note: has nothing to do with the FunctionalityController.
        /// </summary>
        /// <param name="functionalityId">Id of the functionality.</param>
        /// <param name="isChecked">If true, the button should be checked.</param>
        internal static void UpdateToolbarItemCheckedState(string functionalityId, bool isChecked)
        {
            // Runs on the caller's thread and reads MainToolbarVM without a null check, so it
            // relies on being called after the toolbar exists and from its owning thread.
            Trace.LogEnter("FunctionalityController", "UpdateToolbarItemCheckedState", "{0}, {1}", functionalityId, isChecked);

            if (ToolbarFunctionalityBindings.HasFunctionalityBinding(functionalityId))
            {
                WorklistMainClass.I.MainToolbarVM.SetFunctionalityChecked(
                    ToolbarFunctionalityBindings.GetFunctionality(functionalityId),
                    isChecked);
            }
        }

        #endregion

        #region Context Menu Management
        private static void registerContextDependentFunctionalities()
        {
            // Only stores handlers in the dictionary. The entries themselves are added to the UI
            // level later, one at a time, by addContextDependentFunctionality.
            Trace.LogEnter("FunctionalityController", "registerContextDependentFunctionalities");

            addUIDepFuncToHsh(FunctionalityID.MNU_FOLDER_CREATE_SUB_FOLDER, FunctionalityHandlers.createSubFolderUnderActiveFolderNode);
            addUIDepFuncToHsh(FunctionalityID.MNU_FOLDER_DELETE, FunctionalityHandlers.deleteActiveFolderNodeFromDisk);
            addUIDepFuncToHsh(FunctionalityID.MNU_FOLDER_RENAME, FunctionalityHandlers.renameActiveFolderNode);
            addUIDepFuncToHsh(FunctionalityID.MNU_FOLDER_BACKUP_ENTIRE_WEBDRIVEFOLDER, FunctionalityHandlers.backupEntireWebDriveFolder);
        }

        internal static void addContextDependentFunctionality(FunctionalityID funcID)
        {
            Trace.LogEnter("FunctionalityController", "addContextDependentFunctionality");
            // The entry is added as false, so the following enable call finds a real change,
            // raises FunctionalityEnabledChanged and updates any bound toolbar button. An ID never
            // stored in the dictionary gets a null handler, which isFunctionalityExecutableNow
            // rejects.
            m_UIDependentFunctionalities.addFunctionality(funcID, false, getUIDepFuncHandlerFromHsh(funcID));
            setFunctionalityEnabledState(funcID, true, true);
        }

        internal static void removeContextDependentFunctionality(FunctionalityID funcID)
        {
            Trace.LogEnter("FunctionalityController", "removeContextDependentFunctionality");
            // Acts on the UI level, where addContextDependentFunctionality put the entry; removals
            // there are relayed through OnFunctionalityRemoved.
            m_UIDependentFunctionalities.removeFunctionality(funcID);
        }

        internal static void executeFunctionality(string sFunctionalityID)
        {
            Trace.LogEnter("FunctionalityController", "executeFunctionality", "{0}", sFunctionalityID);
            // Wraps the string in a new FunctionalityID and takes the same checked path as the
            // FunctionalityID overload.
            executeFunctionality(new FunctionalityID(sFunctionalityID, false));
        }

        internal static void setFunctionalityExecuted(FunctionalityID funcID, bool bNewExecutedState)
        {
            Trace.LogEnter("FunctionalityController", "setFunctionalityExecuted", "{0}", bNewExecutedState);
            // An unknown ID is ignored.
            Functionality func = WorkListFunctionalities.getFunctionality(funcID);
            if (func != null)
            {
                // Lets callers outside executeFunctionality mark an entry as running. That blocks
                // a single-execute entry until the mark is cleared.
                func.BeingExecuted = bNewExecutedState;
            }
        }

        internal static bool isFunctionalityExecutableNow(FunctionalityID funcID)
        {
            Trace.LogEnter("FunctionalityController", "isFunctionalityExecutableNow");

            // Returns false in four cases: unknown ID, disabled, no handler (as for
            // MNU_VIEW_SORT_TOP), or a single-execute entry still marked as running. The lookup
            // goes through the UI level, which does not exist before initialize.
            Functionality func = WorkListFunctionalities.getFunctionality(funcID);
            if (func == null || func.Enabled == false ||    //not enabled
                func.FunctionalityExecutorHandler == null || //no handler function
                (func.SingleExecute && func.BeingExecuted))  //singleexecuteonly but already executing
            {
                return false;
            }
            return true;
        }

        internal static void executeFunctionality(FunctionalityID funcID)
        {
            Trace.LogEnter("FunctionalityController", "executeFunctionality");

            // A call that is not executable now is dropped silently; nothing is logged or reported
            // back.
            if (isFunctionalityExecutableNow(funcID))
            {                
                Functionality func = WorkListFunctionalities.getFunctionality(funcID);

                // Every functionality except the two playback toggles first stops ordinary
                // playback and DRA playback. The toggles are exempt, so invoking them does not
                // stop playback before their own handler runs.
                if ( ( funcID.ID != FunctionalityID.MNU_FILE_PLAY_STOP_DICT_TOGGLE.ID  ) && ( funcID.ID != FunctionalityID.MNU_FILE_PLAY_SPEC_INSTR.ID ) )
                {
                    // 1640298 stop any playback
                    PlayStopToggleHelper.stop();
                    PlayStopToggleHelper.StopDraPlayback();
                }                    
               
                try
                {
                    // Marked as running for the whole handler call. For a SingleExecute entry, a
                    // nested or repeated call for the same ID fails isFunctionalityExecutableNow
                    // until the finally block clears the mark.
                    func.BeingExecuted = true;

                    FrmWorkListMain frmWorkListMain = WorklistMainClass.I.NormalMainForm;


                    // this is an ugly workaround, which is called for all single keystrokes.
                    try
                    {
                        // The MethodInfo for the toolbar manager's non-public HideToolTip is
                        // looked up once and cached. Any exception, such as a null form or a
                        // lookup that found nothing, is swallowed so the functionality still runs.
                        // A null result is looked up again on the next call.
                        if (m_HideTooltipMethod == null)
                        {
                             m_HideTooltipMethod = frmWorkListMain.ToolbarMan.GetType().GetMethod(
                                "HideToolTip",
                                BindingFlags.Instance | BindingFlags.NonPublic,
                                null,
                                new Type[0],
                                new ParameterModifier[1]);
                        }

                        m_HideTooltipMethod.Invoke(frmWorkListMain.ToolbarMan, null);
                    }
                    catch
                    {
                    }

                    // Handlers are dispatched by delegate type: a DelVoidFunctionality gets no
                    // argument, and the audio and adaptive-playback types get the entry's ID. A
                    // handler of any other type is never called, although the entry still counts
                    // as executable.
                    DelVoidFunctionality delVoidFuncHandler = func.FunctionalityExecutorHandler as DelVoidFunctionality;
                    if (delVoidFuncHandler != null)
                    {
                        delVoidFuncHandler();
                        return;
                    }

                    DelAudioFunctionality delAudioFuncHandler = func.FunctionalityExecutorHandler as DelAudioFunctionality;
                    if (delAudioFuncHandler != null)
                    {
                        delAudioFuncHandler(func.FuncID);
                        return;
                    }

                    DelAdaptivePBFunctionality delAdaptivePBFuncHandler = func.FunctionalityExecutorHandler as DelAdaptivePBFunctionality;
                    if (delAdaptivePBFuncHandler != null)
                    {
                        delAdaptivePBFuncHandler(func.FuncID);
                        return;
                    }
                }
                finally
                {
                    // The returns inside try still pass through here, so BeingExecuted is reset on
                    // every path, including when a handler throws.
                    func.BeingExecuted = false;
                }
            }
        }

        internal static bool isFunctionalityEnabled(FunctionalityID funcID)
        {
            // Before initialize, or after deinitialize, every ID reads as disabled.
            if (WorkListFunctionalities == null)
            {
                return false;
            }
            return WorkListFunctionalities.isFunctionalityEnabled(funcID);
        }

        internal static void fireEnabledStateChangedEvents()
        {
            Trace.LogEnter("FunctionalityController", "fireEnabledStateChangedEvents");
            // Re-raises FunctionalityEnabledChanged with the current state of every UI-level
            // entry, changed or not, so listeners can resynchronise in one pass.
            foreach (Functionality tmp in WorkListFunctionalities.AllFunctionalty)
            {
                OnFunctionalityEnabledChanged(tmp.FuncID, tmp.Enabled);
            }
        }

        /// <summary>
        /// The toolbar button is updated first and unconditionally, even when the table is not
        /// built yet or the state does not change.
        /// </summary>
        internal static void setFunctionalityEnabledState(FunctionalityID funcID, bool bNewEnabledState, bool bWithEvent)
        {
            // We have to disable toolbar buttons that are not serialized
            UpdateToolbarItemEnableState(funcID, bNewEnabledState);

            // The event is raised only when bWithEvent is set and a read before the write differs
            // from a read after it. Enabling an already enabled ID, or a write the table does not
            // apply, raises nothing. The event carries the requested value, not the read-back one.
            if (WorkListFunctionalities != null)
            {
                bool oldEnaState = isFunctionalityEnabled(funcID);
                WorkListFunctionalities.setFunctionalityEnabledState(funcID, bNewEnabledState);
                bool actEnaState = isFunctionalityEnabled(funcID);

                if (bWithEvent && oldEnaState != actEnaState)
                {
                    OnFunctionalityEnabledChanged(funcID, bNewEnabledState);
                }
            }
        }

        internal static void setFunctionalityLockedState(FunctionalityID funcID, bool bNewLockedState)
        {
            if (WorkListFunctionalities != null)
            {
                // Locking an enabled entry disables it directly on the table, bypassing
                // setFunctionalityEnabledState, so no FunctionalityEnabledChanged event and no
                // toolbar update follow. Unlocking never re-enables the entry.
                if (isFunctionalityEnabled(funcID) && bNewLockedState == true)
                {
                    WorkListFunctionalities.setFunctionalityEnabledState(funcID, false);
                }
                // Raised on every call once the table exists, even when the lock state did not
                // change.
                OnFunctionalityLockedChanged(funcID, bNewLockedState);
            }
        }

        /// <summary>
        /// Enable and disable always pass bWithEvent as true, so they raise the event whenever the
        /// state really changes. Lock and unlock go through setFunctionalityLockedState.
        /// </summary>
        internal static void enableFunctionality(FunctionalityID funcID)
        {
            setFunctionalityEnabledState(funcID, true, true);
        }
        internal static void disableFunctionality(FunctionalityID funcID)
        {
            setFunctionalityEnabledState(funcID, false, true);
        }
        internal static void lockFunctionality(FunctionalityID funcID)
        {
            setFunctionalityLockedState(funcID, true);
        }
        internal static void unlockFunctionality(FunctionalityID funcID)
        {
            setFunctionalityLockedState(funcID, false);
        }

        #endregion
        #region Controller private fields

        /// <summary>
        /// The three levels of the chain built by initialize; they are null until then and after
        /// deinitialize.
        /// </summary>
        private static EnabledFunctionalities m_AppDependentFunctionalities = null;
        private static EnabledFunctionalities m_RoleDependentFunctionalities = null;
        private static EnabledFunctionalities m_UIDependentFunctionalities = null;
        /// <summary>
        /// Context-menu handlers keyed by the ID string and filled by the static constructor; the
        /// first handler stored for an ID is the one kept.
        /// </summary>
        private static Dictionary<string, DelVoidFunctionality> m_hshUIDepFuncHandlers = new Dictionary<string, DelVoidFunctionality>();
        /// <summary>
        /// Cached reflection result for the toolbar manager's HideToolTip, shared by all
        /// executions.
        /// </summary>
        private static MethodInfo m_HideTooltipMethod = null;
        #endregion
        #region Properties


        private static bool ViewNotProtected
        {
            get
            {
                // Read from the command-line info on each access, so the value at registration
                // time decides the flags stored for view-dependent entries.
                return !WorklistMainClass.CommandLineInfo.ViewProtected;
            }
        }

        private static bool DPMProtected
        {
            get
            {
                // Gates the DPM entries in registerAppDependentFunctionalities; the value at
                // registration time is the one stored.
                return WorklistMainClass.CommandLineInfo.DPMProtected;
            }
        }

        #endregion
        #region private Events

        private static void OnFunctionalityEnabledChanged(FunctionalityID funcID, bool bNewEnabledState)
        {
            // Each raiser checks for subscribers first, because a static event with no handlers is
            // null.
            if (FunctionalityEnabledChanged != null) FunctionalityEnabledChanged(funcID, bNewEnabledState);
        }

        private static void OnFunctionalityLockedChanged(FunctionalityID funcID, bool bNewLockedState)
        {
            if (FunctionalityLockedChanged != null) FunctionalityLockedChanged(funcID, bNewLockedState);
        }

        private static void OnFunctionalityAdded(FunctionalityID funcID)
        {
            Trace.LogEnter("FunctionalityController", "OnFunctionalityAdded");
            if (FunctionalityAdded != null) FunctionalityAdded(funcID);
        }
        private static void OnFunctionalityRemoved(FunctionalityID funcID)
        {
            Trace.LogEnter("FunctionalityController", "OnFunctionalityRemoved");
            if (FunctionalityRemoved != null) FunctionalityRemoved(funcID);
        }

        #endregion
        #region privat Methodes

        private static EnabledFunctionalities WorkListFunctionalities
        {
            get
            {
                // All lookups, enable and lock changes and executions use the UI level, the last
                // object in the chain.
                return m_UIDependentFunctionalities;
            }
        }

        private static void addUIDepFuncToHsh(FunctionalityID funcID, DelVoidFunctionality funcHandler)
        {
            Trace.LogEnter("FunctionalityController", "addUIDepFuncToHsh");
            // A duplicate ID is ignored rather than replaced or rejected.
            if (!m_hshUIDepFuncHandlers.ContainsKey(funcID.ID))
            {
                m_hshUIDepFuncHandlers.Add(funcID.ID, funcHandler);
            }
        }

        private static DelVoidFunctionality getUIDepFuncHandlerFromHsh(FunctionalityID funcID)
        {
            if (!m_hshUIDepFuncHandlers.ContainsKey(funcID.ID))
            {
                // Unknown IDs yield null, which addContextDependentFunctionality registers as an
                // entry with no handler.
                return null;
            }
            return m_hshUIDepFuncHandlers[funcID.ID];
        }

        // prevent responding to keystrokes which are processed while executing the previous key press.
        private static bool _isRefreshExecutionRunning = false;
        private static object refreshRunningLockObj = new object();

        // indenicates a refresh is running and a lock object used to lock the 
        // access to the "flag" variable.
        internal static bool SetIsRefreshExecutionRunningIfPossible()
        {
            // Test-and-set under a lock. Exactly one caller gets true and owns the flag until it
            // calls SetIsRefreshExecutionNotRunningIfPossible; every other caller gets false while
            // the flag is set.
            lock (refreshRunningLockObj)
            {
                if (!_isRefreshExecutionRunning)
                {
                    _isRefreshExecutionRunning = true;
                    return true;
                }
                return false;
            }
        }

        internal static void SetIsRefreshExecutionNotRunningIfPossible()
        {
            lock (refreshRunningLockObj)
            {
                // Clears the flag unconditionally, whoever calls it, so only the caller that
                // received true should call this.
                _isRefreshExecutionRunning = false;
            }
        }
        #endregion
    }
}
