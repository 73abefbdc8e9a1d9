using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Media;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.Audio.SupportedFormats;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.DictPropUI;
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Helpers;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.Helpers;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.Managers;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.UI.Forms;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Recognition.Helpers;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Recognition.UI.Forms;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Resources;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.Shared.Exceptions;
using Zentevik.GALNENIA.SpeechExec.SpeechControl;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Enums;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Models;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.Views;
using SpeechExec.Core.UI.Help;
using SpeechExec.Core.UI.Models;
using SpeechExec.Core.UI.Models.Hotkeys;
using SpExec.Core.UI.Resources;
using SpeechExec.Core.UI.WinForms.Forms;
using SpeechExec.Enums;
using SpExec.WebDrive.Client;
using SpExec.WebDrive.Client.ViewModels.MultipleDictationOperations;
using SpExec.Controls.Wpf.Common.ViewModels;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Workflow
{
    /// <summary>
    /// The main worklist workflow.
    /// </summary>
    public static partial class WorkflowManager
    {
        #region Public functions

        /// <summary>
        /// Cleans up a dictation after it has been extracted. The speech recognition audio file (.wav file path provided)
        /// is deleted if its size is zero. This might happen in online modes. No dictation properties window will be shown.
        /// </summary>
        public static IDictationProperty CleanupAfterExtract(string draFilePath, string wavPath)
        {
            Trace.LogEnter("WorkflowManager", "CleanupAfterExtract", "{0}, {1}", draFilePath, wavPath);

            try
            {           
                // A zero-length .wav is deleted and recreated as an empty 16-bit 16 kHz mono PCM
                // dictation file, so the later property lookup and length measurement operate on a
                // valid audio file rather than an empty one. A missing file or one with content is
                // left untouched. Failures here are logged and rethrown, unlike the later steps.
                if (File.Exists(wavPath) && (new FileInfo(wavPath)).Length == 0)
                {
                    File.Delete(wavPath);
                    PlayRecController.I.createNewDictationFile(wavPath, SupportedAudioFormats.PCM16Bit16kHzMono.WaveFormatEx, string.Empty);
                }
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
                throw;
            }

            //// get a dictationProperty object for the dictation (afterExtract)
            IDictationProperty dictationProperty = DictContWrapper.getDictationPropertyObject(wavPath);

            // Stays 0 when the length cannot be determined, so DictationLength is still written
            // below instead of the whole cleanup being aborted.
            int length = 0;
            try
            {
                length = NativeDictation.DetermineSpecialInsFileLengthInMs(wavPath);
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
            }

            // Both custom properties are set in one try block, so if DictationLength fails,
            // LastModified is not set either. The error is only logged.
            try
            {
                dictationProperty.SetCustomProperty("DictationLength", length);

                dictationProperty.SetCustomProperty("LastModified", DateTime.Now);
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
            }

            //// Get rid of the .rec file.
            try
            {
                // The view is created with a null parent and is needed on both paths: web drive
                // deletion goes through the view model wrapping it, while local deletion calls it
                // directly.
                DeleteSourceDictationAfterMoveView dictationView = new DeleteSourceDictationAfterMoveView(null);

                if (ObjectFactory.GetInstance<WebDriveUtility>().IsWebDrivePath(draFilePath))
                {
                    new DeleteDictationVM(dictationView).Delete(draFilePath);
                }
                else
                {
                    dictationView.DeleteDictation(draFilePath);
                }
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
            }

            // Returned even if the .rec deletion failed, because deletion errors are only logged.
            return dictationProperty;
        }

        /// <summary>
        /// Displays the dictation properties dialog so that dictation properties can be changed
        /// </summary>
        private static void ShowDicationPropertiesDialog(string draFilePath)
        {
            Trace.LogEnter("WorkflowManager", "ShowDicationPropertiesDialog", "{0}", draFilePath);

            // Runs when the properties dialog has loaded its properties, so the values edited in
            // the correction panel are written into the property object before the dialog shows
            // them.
            Action<IDictationProperty> PropertiesLoadedHandler = (IDictationProperty prop) =>
            {
                //// Update the DictationPropertiesVM object before the dialog is displayed
                SaveCustomDictationProperties(prop, _dictPropsVM, _displayedProperties);
            };

            // Note: setting the priority is lost when exiting try-finally
            //       Therefore also saved in the dra file as this is probably better.
            if (_frmCorrection == null && _frmOnlineRecognition != null && _frmOnlineRecognition.OnlineViewModel != null)
            {
                // Only in the online recognition window (no correction form open) is the priority
                // chosen in its view model persisted to the dra file first, so the dialog opens
                // with that priority.
                IDictationProperty dictProp = DictContWrapper.getDictationPropertyObject(draFilePath);
                dictProp.Priority = _frmOnlineRecognition.OnlineViewModel.Priority;
                dictProp.SaveDictationProperties();
            }

            FrmBase frm = null;

            try
            {
                // Subscribed only for the dialog's lifetime and removed in the finally block, so
                // later dialogs opened elsewhere do not push correction-window values.
                DictContWrapper.DictPropUI.PropertiesLoaded += PropertiesLoadedHandler;

                string sHelpFileDirectory = DirectoryHelper.addMissingBackslash(DirectoryHelper.getSpeechExecAppDirectoryForActualLanguage());

                // The correction form takes precedence. One of the two forms must exist, since frm
                // is used unguarded here and in the finally block.
                frm = _frmCorrection != null ? _frmCorrection : (FrmBase)_frmOnlineRecognition;

                // The help wrapper temporarily points at the general help file while the
                // properties dialog is open. The finally block switches it back to the recognizer
                // help file.
                frm.HelpWrapperObject = new HelpWrapper(sHelpFileDirectory, Help.HELP_FILE_NAME);

                displayDictPropDlg(draFilePath, onNewDictEndPropDlgButtonClick);
            }
            finally
            {
                try { DictContWrapper.DictPropUI.PropertiesLoaded -= PropertiesLoadedHandler; }
                catch { }

                frm.HelpWrapperObject = new HelpWrapper(DirectoryHelper.getSpeechExecAppDirectoryForActualLanguage(), "SpeechExecRecognizer.chm");
            }

            // Nothing is saved or refreshed when the dialog was canceled.
            if (!DictContWrapper.DictPropUI.DialogCanceled)
            {
                DictContWrapper.DictPropUI.SaveDictationProperties();

                //// update the DictationPropertiesVM object if properties dialog was finished with OK,
                //// to update the values in the UI
                if (_dictPropsVM != null && _displayedProperties != null)
                {
                    //// In case that the properties dialog was displayed for a temporary xml file that will be moved
                    //// later, the properties must be retrieved from that temporary file, because the actual dictation
                    //// xml file doesn't exist yet.
                    string fileName = string.IsNullOrEmpty(m_sTmpDictXMLFullFileSpec)
                        ? draFilePath + ".xml"
                        : m_sTmpDictXMLFullFileSpec;
                    // Re-reads the saved values into the view model so the properties panel shows
                    // what the dialog stored.
                    UpdateDictProps(_dictPropsVM, _displayedProperties, fileName);
                }

                if (_frmCorrection == null && _frmOnlineRecognition != null && _frmOnlineRecognition.OnlineViewModel != null)
                {
                    // Mirrors a priority changed in the dialog back onto the online window's
                    // priority button.
                    _frmOnlineRecognition.OnlineViewModel.PriorityButtonValue = DictContWrapper.DictPropUI.DictationProperty.Priority;
                }
            }
        }

        /// <summary>
        /// Emails dictations from correction window
        /// </summary>
        private static void EmailDocument(string rtfFilePath, string text)
        {
            Trace.LogEnter("WorkflowManager", "EmailDocument", "{0}, {1}", rtfFilePath, text);

            // None means the user has not chosen a way to send yet, so the chooser dialog is
            // shown. A remembered choice skips the dialog entirely.
            EmailDocumentOption emailDocOption = _frmOnlineRecognition.OnlineViewModel.EmailOption;
            if (emailDocOption == EmailDocumentOption.None)
            {
                using (FrmEmailDictation frm = new FrmEmailDictation())
                {
                    // Canceling the chooser sends nothing.
                    if (frm.ShowDialog(FormManager.I.TopMostForm) != DialogResult.OK)
                    {
                        return;
                    }
                    emailDocOption = frm.EmailDocumentOption;
                    if (frm.RememberDecision)
                    {
                        // Stored only when the user ticks remember, so later sends go straight to
                        // the switch.
                        _frmOnlineRecognition.OnlineViewModel.EmailOption = emailDocOption;
                    }
                }
            }


            switch (emailDocOption)
            {
                case EmailDocumentOption.TextOnMail:
                    DeliveryController.I.QuickSendDictationContentWithDefaultProgram(text);
                    break;
                case EmailDocumentOption.AttachmentOnMail:
                    //  Attempt to create a temp file to attach it to the email

                    string correctionTempFile = Path.Combine(DirectoryHelper.createTempDeliverySubDir(Common.SystemSettings.AppType.I.IsAuthor ? enWorklistUserRoleEnum.Author : enWorklistUserRoleEnum.Typist), Path.GetFileName(rtfFilePath));
                    // The attachment is a copy in the role-specific temporary delivery folder, so
                    // the mail program never holds the live rtf file. File.Copy does not
                    // overwrite, so a same-named file already in that folder makes this throw.
                    File.Copy(rtfFilePath, correctionTempFile);
                    DeliveryController.I.QuickSendDictationDocumentWithDefaultProgram(correctionTempFile);
                    break;

                default:
                    // Any option value other than the two mail modes ends here, including None if
                    // the chooser returned it.
                    throw new NotImplementedException("Unhandled EmailDocumentOption value: " + emailDocOption.ToString());
            }
        }

        /// <summary>
        /// Shows the online recognition window. This is a dialog.
        /// </summary>
        private static void ShowOnlineRecognitionWindow()
        {
            Trace.LogEnter("WorkflowManager", "ShowOnlineRecognitionWindow");

            // Captured before the window opens, because the worklist may be hidden below and its
            // state has to be restored afterwards.
            bool wlVisible = !WorklistMainClass.I.NormalMainForm.Minimized;
            // True when the setting says the worklist must not stay visible while the
            // dictate/transcribe window is active.
            bool wlDoNotKeepAlive = !UserSettController.I.getBoolItem(SettingIDs.WL_WorklistVisibleWhenDictateTranscribeAppActive).BoolValue;

            try
            {
                //// Hotkeys need to be removed before opening the recognition window, otherwise they won't be available for the recognition window
                HotkeyController.I.DeinitializeCommonSpMikeRelatedHotkeys();
                // Global hotkeys are released before the dialog so the window can register the
                // same keys itself. They are re-registered in the finally block, in reverse order.
                HotkeyController.I.unregisterAllUserHotkeys();

                if (wlDoNotKeepAlive)
                {
                    //// Make sure that the worklist doesn't overlap.
                    HideWL();

                    //// Use the Worklist Task Bar Window since the Worklist window was dismissed.
                    _frmOnlineRecognition.ShowInTaskbar = true;
                }

                // TypistTrayManager.I may be null, so it is checked before the notification window
                // is closed.
                if (RoleInfo.IsTranscriptionist && TypistTrayManager.I != null)
                {
                    TypistTrayManager.I.CloseNotificationWindow();
                }

                // Applied after the global hotkeys were released, so the window can take over the
                // same key combinations.
                _frmOnlineRecognition.ApplyHotkeys(UserSettController.I.getAllHotkeyItems());

                //// Recording background is required for the recognition window, so update it before opening the window
                _frmOnlineRecognition.OnlineViewModel.RtfRecordingBackColor = System.Drawing.Color.FromArgb(int.Parse(((SettingItemBase)UserSettController.I.getIntItem(SettingIDs.SR_RecordingBackground)).Value));

                //// AutoSave is required for the recognition window, so enable it
                _frmOnlineRecognition.OnlineViewModel.IsAutoSaveEnabled = true;

                //// Show window as a dialog
                _frmOnlineRecognition.ShowDialog(null);

                //// AutoSave needs to be disabled after closing the window
                _frmOnlineRecognition.OnlineViewModel.IsAutoSaveEnabled = false;

                // Not reached if ShowDialog throws. The finally block still restores the taskbar,
                // worklist and hotkeys.
                _frmOnlineRecognition.storeSizeToUserLocalPreferences();
            }
            finally
            {
                //// Always remove the task bar window when closing this window.
                _frmOnlineRecognition.ShowInTaskbar = false;

                //' To be able to decide to show the WorkList window after the transcribe window was closed or not, must save the status of the global flag
                //' IsRecognitionCorrectionVisible first, then set it back to false before re-showing the WL window. Then Show WL window if the saved
                //' IsRecognitionCorrectionVisible flag is true.
                RecognitionHelper.IsRecognitionCorrectionVisible = false;

                // Re-shown only if the worklist was hidden because of the setting, was not
                // minimized before, and has not been made visible meanwhile.
                if (wlDoNotKeepAlive && wlVisible && !WorklistMainClass.I.NormalMainForm.Visible)
                {
                    ShowWL();
                }

                //// Hotkeys need to be registered again after the recognition window was closed
                HotkeyController.I.registerAllUserHotkeys();
                // Re-registered in the reverse order of the deinitialization above.
                HotkeyController.I.InitializeCommonSpMikeRelatedHotkeys();
            }
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Passes the live dictation and current hotkeys to the SpeechMike helper. It requires
        /// _frmCorrection to be set, which holds only while the correction window is open.
        /// </summary>
        internal static void CorrectionViewModelEnableSpeechMike(object sender, EventArgs args)
        {
            Trace.LogEnter("WorkflowManager", "CorrectionViewModelEnableSpeechMike");
            CorrectionSpeechMikeHelper.I.Initialize(_frmCorrection.CorrectionViewModel, UserSettController.I.getAllHotkeyItems(), PlayRecController.I.Dictation);
        }

        internal static void CorrectionViewModelDisableSpeechMikeSupport(object sender, EventArgs args)
        {
            Trace.LogEnter("WorkflowManager", "CorrectionViewModelDisableSpeechMikeSupport");
            CorrectionSpeechMikeHelper.I.Deinitialize();
        }

        /// <summary>
        /// Null whenever no correction window is open, because StartCorrectionWindow clears it in
        /// its finally block.
        /// </summary>
        public static FrmCorrection FrmCorrection
        {
            get
            {
                return _frmCorrection;
            }
        }

        /// <summary>
        /// Starts the dictation correction window.
        /// </summary>
        /// <param name="audioFilePath">Path to the audio file.</param>
        /// <param name="documentFilePath">Path to the rtf file.</param>
        /// <param name="dictProp">DictationProperty object associated with the audio file.</param>
        /// <param name="audioFilePathForCustomTitle">Optional param. An alternative audio file path that is used only to
        /// display the window's title.</param>
        ///
        /// <returns>Finish action performed</returns>
        public static FormFinishReason StartCorrectionWindow(
            string audioFilePath,
            string documentFilePath,
            ref IDictationProperty dictProp,
            string audioFilePathForCustomTitle = "")
        {
            Trace.LogEnter(
                "WorkflowManager",
                "StartCorrectionWindow",
                "{0}, {1}",
                audioFilePath,
                documentFilePath);

            // check license for dictation and speech recognition
            PlayRecController.I.CheckLicense();

            // Both flags start false, so if the worklist state cannot be read, the worklist is
            // neither hidden nor re-shown.
            bool isWorklistVisible = false;
            bool isWorklistClosed = false;

            try
            {
                // Set before the form is built, and always reset to false in the outer finally
                // block.
                RecognitionHelper.IsRecognitionCorrectionVisible = true;
                _frmCorrection = new FrmCorrection();

                // These handlers are attached to a new form on every call. Only the properties and
                // backspace handlers are detached after the dialog closes.
                _frmCorrection.EnableSpeechMikeSupport += CorrectionViewModelEnableSpeechMike;
                _frmCorrection.DisableSpeechMikeSupport += CorrectionViewModelDisableSpeechMikeSupport;
                _frmCorrection.PreviewCancelDialog += _frmCorrection_PreviewCancelDialog;
                _frmCorrection.CorrectionViewModel.ShowDicationPropertiesDialog += ShowDicationPropertiesDialog;
                _frmCorrection.CorrectionViewModel.RequestAutoBackspaceWordsCount += OnRequestAutoBackspaceWordsCount;

                PlayManager.I.CorrectionEnableHighlight = UserSettController.I.getBoolItem(SettingIDs.SR_CorrectionEnableHighlight).BoolValue;

                try
                {
                    isWorklistVisible = !WorklistMainClass.I.NormalMainForm.Minimized;
                }
                catch
                {
                    //// If (TopMost) WLMainForm does not exist, nothing (remains) to be minimized.
                }

                try
                {
                    isWorklistClosed = !UserSettController.I.getBoolItem(SettingIDs.WL_WorklistVisibleWhenDictateTranscribeAppActive).BoolValue;
                }
                catch
                {
                }

                // The correction window needs the offline recognizer, so an active SpeechControl
                // engine is shut down here. It is restarted in the finally block only when no
                // recognition queue is running.
                if (SpeechControlEngine.Instance.IsInitialized)
                {
                    Trace.LogDebug("SpeechControlEngine is initialized, stopping all dragon operations and disabling SpeechControl");

                    // The Dragon wrapper is handed the shared audio object before switching to
                    // offline mode.
                    SingletonManager.DragonWrapper.SmAudio = RecognitionHelper.SmAudio;

                    RecognitionHelper.InitializeOfflineWithProgress();
                    SpeechControlEngine.Instance.Shutdown();
                }

                if (isWorklistClosed)
                {
                    //// Make sure that the worklist doesn't overlap, because the correction window can be resized and can look messy
                    HideWL();

                    //// When the Worklist is closed, we have to show another task bar item for this window which lets the window be visible
                    _frmCorrection.ShowInTaskbar = true;
                }

                if (RoleInfo.IsTranscriptionist && TypistTrayManager.I != null)
                {
                    TypistTrayManager.I.CloseNotificationWindow();
                }

                // Call this here explicitly to make sure we can show imported correction windows.
                // Note: The implicit call comes much later when WPF is interfered in this early stage!
                TextManager.I.Initialize(_frmCorrection.CorrectionControl);

                // A comma-separated list of label IDs. Empty entries are dropped, so "a,,b" yields
                // two IDs and an empty setting yields an empty array.
                _displayedProperties = ((SettingItemBase)UserSettController.I
                    .getStringItem(SettingIDs.PR_UserLabelIDs)).Value.Split(
                        new char[] { ',' },
                        StringSplitOptions.RemoveEmptyEntries);

                var customPropsUsedInCorrection = (
                    (_displayedProperties != null) &&
                    (_displayedProperties.Length > 0));

                _frmCorrection.CorrectionViewModel.HasDisplayedDictationProperties = customPropsUsedInCorrection;
                _frmCorrection.CorrectionViewModel.IsDictationPropertiesPanelVisible =
                    UserSettController.QuickAccess.PR_UserLabelsEnabled &&
                    customPropsUsedInCorrection;

                // A null dictProp gives UNDEFINED here, but dictProp.XMLFileName and
                // dictProp.CorrectionPosition below are still read from it unguarded.
                var dictationState = dictProp != null ? (enDictationState)dictProp.State : enDictationState.UNDEFINED;

                _dictPropsVM = new DictationPropertiesVM()
                {
                    UsedInOuterWindow = true, // Don't pass our own parent, because it's not a window.
                    IsCorrectionWindow = true
                };

                // Populate 
                foreach (var prop in DictContWrapper.GetProperties(
                    DictContWrapper.getDictationPropertyObject(
                        string.IsNullOrEmpty(m_sTmpDictXMLFullFileSpec)
                            ? dictProp.XMLFileName
                            : m_sTmpDictXMLFullFileSpec),
                    _displayedProperties))
                {
                    _dictPropsVM.AddProperty(prop);
                }

                _frmCorrection.CorrectionViewModel.DictationPropertiesVM = _dictPropsVM;

                // Note: Called separately before the title is constructed
                var openResult = _frmCorrection.CorrectionViewModel.Open(audioFilePath, documentFilePath);

                // Set form title and RTF title. For new transcriptions, the correction window
                // really only inherits from its parent form. TitleRTF/Text are unused.
                string windowTitleFileName = string.IsNullOrWhiteSpace(audioFilePathForCustomTitle) ? audioFilePath : audioFilePathForCustomTitle;
                // Open runs before the title is set. The title uses the custom path when it is
                // given, otherwise the audio path, with ".rtf" appended for the RTF title.
                _frmCorrection.SetFormTitle(windowTitleFileName, windowTitleFileName + ".rtf");

                if (!openResult)
                {
                    // A failed open only warns. The window is still shown.
                    MessageBox.Show(
                        FormManager.I.TopMostForm,
                        WLStrings.MESSAGE_ERROR_ATTACHED_DOCUMENT_INVALID_FOR_CORRECTION,
                        Strings.ERROR_GENERIC_TITLE,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }

                // Stays EditingError if anything throws before the dialog returns.
                var finishReason = FormFinishReason.EditingError;

                try
                {
                    _frmCorrection.CorrectionPosition = dictProp.CorrectionPosition;
                    // Completed transcriptions open read-only.
                    _frmCorrection.IsReadOnly = dictationState == enDictationState.TRANSCRIPTION_COMPLETED;

                    if (FormManager.I != null)
                    {
                        _frmCorrection.Icon = FormManager.I.WLMain.Icon;
                    }

                    //// Hotkeys need to be removed before opening the correction window, otherwise they won't be available for the correction window
                    HotkeyController.I.DeinitializeCommonSpMikeRelatedHotkeys();
                    HotkeyController.I.unregisterAllUserHotkeys();

                    _frmCorrection.CorrectionControl.ApplyHotkeys(UserSettController.I.getAllHotkeyItems());

                    try
                    {
                        if (RecognitionHelper.SmAudio != null)
                        {
                            // The preferred playback device is applied to the shared audio object.
                            // A failure is only logged so the window still opens.
                            RecognitionHelper.SmAudio.PreferredWaveOutDeviceId = PlayRecController.findPreferredAudioDeviceID(true);
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.LogError(ex);
                    }

                    // Initialize before show, otherwise not risen
                    _frmCorrection.ExportOption = UserSettController.QuickAccess.SR_CorrectionFinishExportAction;
                    // These must be set before ShowDialog, otherwise the export option events are
                    // not raised.
                    _frmCorrection.ExportPath = UserSettController.QuickAccess.SR_CorrectionFinishExportPath;

                    _frmCorrection.CorrectionViewModel.InitializeAutoSaveTimer(
                        UserSettController.QuickAccess.SR_Dragon_AutoSaveSeconds_AfterOpen,
                        UserSettController.QuickAccess.SR_Dragon_AutoSaveSeconds_Period);

                    _frmCorrection.ShowDialog(null);

                    try { _frmCorrection.CorrectionViewModel.ShowDicationPropertiesDialog -= ShowDicationPropertiesDialog; }
                    catch { }

                    try { _frmCorrection.CorrectionViewModel.RequestAutoBackspaceWordsCount -= OnRequestAutoBackspaceWordsCount; }
                    catch { }

                    finishReason = _frmCorrection.FinishReason;
                    // Re-read from disk after the dialog, so the caller's ref receives the current
                    // properties. If reading fails, the exception propagates.
                    dictProp = DictContWrapper.getDictationPropertyObject(audioFilePath);

                    if (dictProp == null)
                    {
                        throw new ExFileNotFound("Could not read dictation properties", audioFilePath);
                    }

                    // If the form finish reason is EditingError, nothing else is saved;
                    // for a completed transcription only the custom properties are saved.
                    if (finishReason == FormFinishReason.EditingError)
                    {
                        // On an editing error, only a completed transcription keeps its custom
                        // properties. Other states return without saving anything.
                        if (dictationState == enDictationState.TRANSCRIPTION_COMPLETED)
                        {
                            SaveCustomDictationProperties(dictProp, _dictPropsVM, _displayedProperties);
                        }
                        return finishReason;
                    }

                    SaveCustomDictationProperties(dictProp, _dictPropsVM, _displayedProperties);

                    //// save the DictationProperties that is opened when leaving the correction in the dra-file
                    dictProp.SaveDictationProperties();
                    dictProp.CorrectionPosition = _frmCorrection.CorrectionPosition;

                    // Do the export if that's the way the user wants it
                    if (finishReason == FormFinishReason.FinishedWithSuccess)
                    {
                        var exportOption = UserSettController.QuickAccess.SR_CorrectionFinishExportAction;
                        var exportPath = UserSettController.QuickAccess.SR_CorrectionFinishExportPath;

                        // With AskEveryTime the window's choice is used, and it is stored as the
                        // default only when "do not show again" was ticked.
                        if (exportOption == SRFinishExportMode.AskEveryTime)
                        {
                            // First pick whatever the user selected last time (NONE=default)
                            exportOption = _frmCorrection.ExportOption;
                            exportPath = _frmCorrection.ExportPath;

                            // We need to store any time, as the value may have changed between the attempts
                            if (_frmCorrection.DoNotShowExportOptionAgain)
                            {
                                UserSettController.QuickAccess.SR_CorrectionFinishExportAction = exportOption;

                                // Store by remembering folder - not file name
                                if (exportOption == SRFinishExportMode.ExportRTF ||
                                    exportOption == SRFinishExportMode.ExportTXT)
                                {
                                    // For RTF and TXT exports only the folder is remembered. For
                                    // example, C:\Out\doc.rtf stores C:\Out.
                                    UserSettController.QuickAccess.SR_CorrectionFinishExportPath =
                                        Path.GetDirectoryName(exportPath);
                                }
                            }
                        }
                        else
                        {
                            // "Silent" export, do not remember the window's export status
                            exportOption = _frmCorrection.ExportOption;
                            // Both branches take the option and path from the window. Only the
                            // AskEveryTime branch may persist them.
                            exportPath = _frmCorrection.ExportPath;
                        }

                        // Initialize helper, use NONE to denote "no export".
                        ExportHelper.Export(
                            exportOption,
                            _frmCorrection.RTF,
                            _frmCorrection.PlainText,
                            exportPath);
                    }

                    // Also persists the CorrectionPosition assigned above. It is reached for every
                    // reason except EditingError, and only FinishedWithSuccess exports.
                    dictProp.SaveDictationProperties();
                }
                finally
                {
                    // The view model is closed even when saving throws. It is deinitialized in the
                    // outer finally block.
                    _frmCorrection.CorrectionViewModel.Close();
                }

                return finishReason;
            }
            finally
            {
                _frmCorrection.ShowInTaskbar = false;
                _frmCorrection.CorrectionViewModel.DeInitialize();
                // Cleared so the SpeechMike handlers and FrmCorrection see that no window is open.
                _frmCorrection = null;

                //' To be able to decide to show the WorkList window after the transcribe window was closed or not, must save the status of the global flag
                //' IsRecognitionCorrectionVisible first, then set it back to false before re-showing the WL window. Then Show WL window if the saved
                //' IsRecognitionCorrectionVisible flag is true.
                RecognitionHelper.IsRecognitionCorrectionVisible = false;

                // Re-shown only if the worklist was hidden because of the setting, was not
                // minimized before, and is not visible now.
                if (isWorklistClosed && isWorklistVisible && !WorklistMainClass.I.NormalMainForm.Visible)
                {
                    ShowWL();
                }

                //// Hotkeys need to be registered again after the correction window was closed
                HotkeyController.I.registerAllUserHotkeys();
                HotkeyController.I.InitializeCommonSpMikeRelatedHotkeys();

                // SpeechControl is restarted only when no recognition queue is running, which
                // would otherwise use the engine.
                if (((SRController.I.QueueManager == null) || (!SRController.I.QueueManager.IsQueueRunning)))
                {
                    SpeechControlEngine.Instance.Initialize();
                }
            }
        }

        #region Event Handlers

        private static void _frmCorrection_PreviewCancelDialog(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Trace.LogEnter("WorkflowManager", "_frmCorrection_PreviewCancelDialog");

            using (FrmTaskDialog frmTaskDialog = new FrmTaskDialog())
            {
                // A button to represent a closing of the window
                int yesResult = 0;

                // A button to represent handling within the window
                int noResult = 1;

                frmTaskDialog.Title = SRUIStrings.MESSAGE_TITLE_CANCEL_CORRECTION_FORM;
                frmTaskDialog.Message = SRUIStrings.MESSAGE_CONFIRM_CANCEL_CORRECTION_FORM;
                frmTaskDialog.Icon = System.Drawing.SystemIcons.Question;

                //// Position of the command button in C#
                //// Thus in the task dialog:
                //// Position 0: Yes (0)
                //// Position 1: No  (1)

                //// YES BUTTON (result 0)
                frmTaskDialog.SetButtonOptions(
                    0,
                    WLStrings.MESSAGE_CONFIRM_CANCEL_CORRECTION_WINDOW_YES_TITLE,
                    WLStrings.MESSAGE_CONFIRM_CANCEL_CORRECTION_WINDOW_YES_DESC,
                    yesResult,
                    null);


                //// NO BUTTON (result 1)
                frmTaskDialog.SetButtonOptions(
                    1,
                    WLStrings.MESSAGE_CONFIRM_CANCEL_CORRECTION_WINDOW_NO_TITLE,
                    WLStrings.MESSAGE_CONFIRM_CANCEL_CORRECTION_WINDOW_NO_DESC,
                    noResult,
                    null);

                // The window close is canceled when the user picks No (result 1). Closing the task
                // dialog any other way lets the window close.
                e.Cancel = frmTaskDialog.ShowDialog(FormManager.I.TopMostForm) == noResult;
            }

            return;
        }

        private static int OnRequestAutoBackspaceWordsCount()
        {
            Trace.LogEnter("WorkflowManager", "OnRequestAutoBackspaceWordsCount");

            int result = 0;

            if (UserSettController.I.getBoolItem(SettingIDs.SR_CorrectionEnableAutoBackspace).BoolValue)
            {
                // The word count setting is used only while auto-backspace is enabled. Otherwise 0
                // is returned.
                return UserSettController.I.getIntItem(SettingIDs.SR_CorrectionAutoBackspaceWordsCount).IntValue;
            }

            return result;
        }

        private static void registerNewDictationRecorderEvents()
        {
            Trace.LogEnter("WorkflowManager", "registerNewDictationRecorderEvents");

            if (PlayRecController.I != null)
            {
                // Existing handlers are removed first, so repeated registration never attaches the
                // same handler twice.
                unregisterNewDictationRecorderEvents();

                PlayRecController.I.CloseClicked += onNewDictCloseClicked;
                PlayRecController.I.FinishClicked += onNewDictFinishClicked;
                PlayRecController.I.SuspendClicked += onNewDictSuspendClicked;
                PlayRecController.I.DictPropertyClicked += onNewDictDictPropertyClicked;
                PlayRecController.I.PriorityClicked += onNewDictPriorityClicked;
                PlayRecController.I.BarcodeScanned += onNewBarcodeScanned;
            }
        }

        private static void unregisterNewDictationRecorderEvents()
        {
            Trace.LogEnter("WorkflowManager", "unregisterNewDictationRecorderEvents");

            // Each removal is guarded separately, so one failure, for example a null controller,
            // does not skip the rest.
            try { PlayRecController.I.CloseClicked -= onNewDictCloseClicked; }
            catch { }

            try { PlayRecController.I.FinishClicked -= onNewDictFinishClicked; }
            catch { }

            try { PlayRecController.I.SuspendClicked -= onNewDictSuspendClicked; }
            catch { }

            try { PlayRecController.I.DictPropertyClicked -= onNewDictDictPropertyClicked; }
            catch { }

            try { PlayRecController.I.PriorityClicked -= onNewDictPriorityClicked; }
            catch { }

            try { PlayRecController.I.BarcodeScanned -= onNewBarcodeScanned; }
            catch { }

        }

        #endregion

        #endregion
    }
}
