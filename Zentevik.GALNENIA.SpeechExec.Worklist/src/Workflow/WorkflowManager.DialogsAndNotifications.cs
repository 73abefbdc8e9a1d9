/*
 * Shows the modal dialogs and message boxes that the worklist workflow raises around a dictation:
 * the properties dialog, the cancel and finish confirmations, and the access and temp-folder
 * errors. It also sends transcriptionist e-mail notifications and hides or shows the worklist
 * window. Each dialog is parented to FormManager.I.TopMostForm. The finish confirmation reads and
 * writes shared static workflow state (_processingFileInfo, m_sTmpDictXMLFullFileSpec,
 * _lastDictFinishOption, _startOfflineQueueAfterItemAdded), so those must describe the dictation
 * being closed. The option it picks stays in _lastDictFinishOption for later workflow steps. The
 * cancel and finish dialogs stop playback or recording through PlayRecController before prompting.
 */
using Zentevik.GALNENIA.SpeechExec.Common.Profiles;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.DictPropUI;
using Zentevik.GALNENIA.SpeechExec.Recognition;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;
using Zentevik.GALNENIA.SpeechExec.Recognition.Helpers;
using Zentevik.GALNENIA.SpeechExec.Recognition.RecognitionInformation;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Resources;
using Zentevik.GALNENIA.SpeechExec.UICommon;
using Zentevik.GALNENIA.SpeechExec.UICommon.Audio;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.SettingsClasses;
using Zentevik.GALNENIA.SpeechExec.UICommon.Enums;
using Zentevik.GALNENIA.SpeechExec.UICommon.UIHelper;
using Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.Settings;
using SpExec.Core.UI.Resources;
using SpeechExec.Core.UI.WinForms.Forms;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.Common.Environment;
using SpExec.WebDrive.Client;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Workflow
{
    public static partial class WorkflowManager
    {
        #region Public static functions
        /// <summary>
        /// Configures the shared DictContWrapper.DictPropUI object for a single file and shows it
        /// modally. Because that UI object is shared across calls, the two handlers attached here
        /// are detached in the finally block, so repeated calls do not stack subscriptions.
        /// openFromSimplePlayer only has an effect when the file is on a web-drive path.
        /// </summary>
        internal static void displayDictPropDlg( string sFile,
                                                DictPropDialogButtonPressedEventHandler closeDialogEventHandler,
                                                bool bShowWelcomeHelp,
                                                string sOKButtonCaption,
                                                bool openFromSimplePlayer )
        {
            Trace.LogEnter("WorkflowManager", "displayDictPropDlg", "{0}, {1}, {2}", sFile, bShowWelcomeHelp, sOKButtonCaption);

            // The locked state is computed here, but it is used only for files that are not on a
            // web-drive path; web-drive files derive their locked state from openReadOnly instead.
            bool showAsLocked = isDictationReadOnly(sFile) || !DictContWrapper.isDictPropEditableByUser(sFile);

            // Hidden property IDs come first from the user setting. If that parses to a null list,
            // the role-specific local preferences are loaded instead. The PrepareDialogBox call
            // below reads HiddenPropertyIDs, so it expects one of these two sources to yield a
            // list.
            HiddenDictPropertiesInfo info = new HiddenDictPropertiesInfo(UserSettController.QuickAccess.Dict_HiddenDictPropIDs);
            if (info.HiddenPropertyIDs == null)
            {
                info = LocalPreferencesManager.I.loadHiddenDictationPropertiesInfo(RoleInfo.UserRoleAsInt);
            }

            WebDriveUtility wdUtility = ObjectFactory.GetInstance<WebDriveUtility>();
            bool isWebDriveDict = wdUtility.IsWebDrivePath(sFile);
            // Web-drive files open read-only unless they come from the simple player, and all
            // other files always open read-only. Worked example: a web-drive file opened from the
            // simple player gives openReadOnly false, which makes ShowAsLocked true on the next
            // lines. Opened any other way, it gives openReadOnly true and ShowAsLocked false.
            bool openReadOnly = isWebDriveDict ? !openFromSimplePlayer : true;

            DictContWrapper.DictPropUI.Role = RoleInfo.UserRole;
            DictContWrapper.DictPropUI.AllowedDictPropIDs = null; // gives Player the maximum possible dictation property set to show.
            DictContWrapper.DictPropUI.ShowAsLocked = isWebDriveDict ? !openReadOnly : showAsLocked;
            DictContWrapper.DictPropUI.ShowAuthorAsLocked = UserSettController.QuickAccess.WL_ProhibitToModifyAllFile;
            // The second argument shows the main-document field unless "MainDocumentFileName" is
            // among the hidden property IDs.
            DictContWrapper.DictPropUI.PrepareDialogBox(new string[] { sFile }, // file list
                                      !info.HiddenPropertyIDs.Contains("MainDocumentFileName"),
                                      openReadOnly
                                      );

            // Recognition metadata stored in the dictation's SRInformation is deserialized. When
            // that yields an object, its names and values are listed on a separate recognition
            // tab.
            RecognitionProperties recoProps  = RecognitionProperties.DeSerialize(DictContWrapper.DictPropUI.getDictationPropertyObject(sFile, true).SRInformation);
            if (recoProps != null)
            {
                DictContWrapper.DictPropUI.AddDictationPropertiesToNamedTab(Zentevik.GALNENIA.SpeechExec.Recognition.Resources.Strings.RECOGNITION_TABNAME, recoProps.GetRecognitionPropertiesNames(), recoProps.GetRecognitionPropertiesValues());
            }
            if (info != null)
            {
                DictContWrapper.DictPropUI.HiddenPropertyIDs = info.HiddenPropertyIDs;
            }

            // The same HiddenDictPropertiesInfo parser is reused for the property-order setting;
            // its ID list becomes the display order and is applied only when it is not null.
            info = new HiddenDictPropertiesInfo(UserSettController.QuickAccess.Dict_DictPropsOrder);
            if (info != null && info.HiddenPropertyIDs != null)
            {
                DictContWrapper.DictPropUI.PropertiesOrder = info.HiddenPropertyIDs;
            }

            if (closeDialogEventHandler != null)
            {
                DictContWrapper.DictPropUI.CloseDialogBox += closeDialogEventHandler;
            }

            // Lets the dialog hand off edits of property visibility and order to the singleton
            // helper while it is open.
            DictContWrapper.DictPropUI.EditDictationPropertiesVisibilityAndOrder += ChangeDictPropsVisibilityAndOrderHelper.I.OnEditDictationPropertiesVisibilityAndOrder;

            try
            {
                if (sOKButtonCaption != null)
                {
                    DictContWrapper.DictPropUI.OKButtonCaption = sOKButtonCaption;
                }
                DictContWrapper.DictPropUI.ShowWelcomeHelp = bShowWelcomeHelp;
                // This call is modal, so the finally block's unsubscribing runs only after the
                // dialog closes or throws. The second argument follows the player's always-on-top
                // setting.
                DictContWrapper.DictPropUI.ShowDialogBox(FormManager.I.TopMostForm, UserSettController.QuickAccess.PR_PlayerAlwaysOnTop);
            }
            finally
            {
                if (closeDialogEventHandler != null)
                {
                    // The detach calls are wrapped in empty catches so that a failure here cannot
                    // replace an exception thrown while showing the dialog.
                    try { DictContWrapper.DictPropUI.CloseDialogBox -= closeDialogEventHandler; } catch { }
                }

                try { DictContWrapper.DictPropUI.EditDictationPropertiesVisibilityAndOrder -= ChangeDictPropsVisibilityAndOrderHelper.I.OnEditDictationPropertiesVisibilityAndOrder; } catch { }
            }
        }

        /// <summary>
        /// Shows a single OK error box with the temp folder path formatted into the message.
        /// </summary>
        internal static void displayTempFolderNotAvailableError(string sTempFolder)
        {
            Trace.LogEnter("WorkflowManager", "displayTempFolderNotAvailableError", "{0}", sTempFolder);
            MessageBox.Show(FormManager.I.TopMostForm, String.Format(WLStrings.MESSAGE_ERROR_TEMP_FOLDER_X_UNAVAILABLE_FOR_NEW_DICTATION, sTempFolder),
                Strings.ERROR_GENERIC_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// Passes isOnline as false, so the message is chosen by author or transcriptionist role.
        /// </summary>
        internal static int DisplayCancelConfirmationDialog(bool closeTitle)
        {
            Trace.LogEnter("WorkflowManager", "DisplayCancelConfirmationDialog", "{0}", closeTitle);
            return DisplayCancelConfirmationDialog(closeTitle, false);
        }

        /// <summary>
        /// Returns the task dialog's int result. The two buttons carry (int)DialogResult.Yes and
        /// (int)DialogResult.No, so callers compare against those values. closeTitle picks the
        /// close wording over the cancel wording for the title, and isOnline overrides the
        /// role-specific message.
        /// </summary>
        internal static int DisplayCancelConfirmationDialog(bool closeTitle, bool isOnline)
        {
            Trace.LogEnter("WorkflowManager", "DisplayCancelConfirmationDialog", "{0}, {1}", closeTitle, isOnline);
            string title = closeTitle ? WLStrings.MESSAGE_TITLE_CLOSE_PLAYER_RECORDER_IN_WORKFLOW : WLStrings.MESSAGE_TITLE_CANCEL_PLAYER_RECORDER_IN_WORKFLOW;
            bool isAuthor = AppType.I.IsAuthor;

            using (FrmTaskDialog dialogbox = new FrmTaskDialog())
            {
                dialogbox.Title = title;
                dialogbox.Message = isOnline ? SRUIStrings.MESSAGE_CONFIRM_CANCEL_PLAYER_RECORDER_IN_WORKFLOW :
                                               isAuthor ? WLStrings.MESSAGE_CONFIRM_CANCEL_PLAYER_RECORDER_ADVANCED_AUTHOR :
                                                        WLStrings.MESSAGE_CONFIRM_CANCEL_PLAYER_RECORDER_ADVANCED_TRAN;
                dialogbox.Icon = SystemIcons.Question;
                dialogbox.SetButtonOptions(0, WLStrings.MESSAGE_CONFIRM_CANCEL_PLAYER_RECORDER_ADVANCED_YES_TITLE,
                                           isAuthor ? WLStrings.MESSAGE_CONFIRM_CANCEL_PLAYER_RECORDER_ADVANCED_YES_DESC_AUTHOR :
                                                    WLStrings.MESSAGE_CONFIRM_CANCEL_PLAYER_RECORDER_ADVANCED_YES_DESC_TRAN,
                                           (int)DialogResult.Yes, null);
                dialogbox.SetButtonOptions(1, isAuthor ? WLStrings.MESSAGE_CONFIRM_CANCEL_PLAYER_RECORDER_ADVANCED_NO_TITLE_AUTHOR :
                                                        WLStrings.MESSAGE_CONFIRM_CANCEL_PLAYER_RECORDER_ADVANCED_NO_TITLE_TRAN,
                                           WLStrings.MESSAGE_CONFIRM_CANCEL_PLAYER_RECORDER_ADVANCED_NO_DESC,
                                           (int)DialogResult.No, null);

                // Playback or recording is stopped before the modal prompt, so it stays stopped
                // whatever the user answers.
                PlayRecController.I.stop();
                dialogbox.UseF1Help = false;
                // Returning inside the using block disposes the dialog after ShowDialog returns.
                return dialogbox.ShowDialog(FormManager.I.TopMostForm);
            }
        }

        /// <summary>
        /// Display finish confirmation dialog
        /// </summary>
        /// <param name="e"></param>
        /// <param name="transcriptionServicesEnabled">To indicate if transcription services availability and its options are checked.</param>
        /// <param name="voiceRecognitionEnabled">To indicate if voice recognition services availability and its options are checked.</param>
        /// <param name="sendToOfflineSREnabled">To indicate if local voice recognition(Dragon) services availability and its options are checked.</param>
        /// <returns>true if user pressed cancel (don't close dictation), otherwise false</returns>
        internal static bool DisplayFinishConfirmationDialog(PlayRecCancelEventArgs e, bool transcriptionServicesEnabled = true, bool voiceRecognitionEnabled = true, bool sendToOfflineSREnabled = true)
        {
            // Decides which finish options apply, then either applies the saved default without
            // asking or shows the options dialog. After that it may show a follow-up dialog for
            // the number of speakers or the recognition language. Every path where the user backs
            // out sets e.Cancel and returns true.
            Trace.LogEnter("WorkflowManager", "DisplayFinishConfirmationDialog", "transcriptionServicesEnabled = {0}, sendToOfflineSREnabled = {1}", transcriptionServicesEnabled, sendToOfflineSREnabled);

            // E-dictation for Author
            WebDriveSettingsController cont = ObjectFactory.GetInstance<WebDriveSettingsController>();
            // Transcription on finish needs all six conditions: the caller allows it, the file is
            // not DSS-encrypted, it is a web-driven dictation that is not already an SR dictation,
            // and both web drive and the transcription service are enabled.
            bool showSendForTranscriptionWhenFinish = transcriptionServicesEnabled &&
                                                      !e.PlayerRecorder.IsDSSEncrypted &&
                                                      _processingFileInfo.IsWebDrivenDictation &&
                                                      !_processingFileInfo.IsSrDictation &&
                                                      cont.IsWebDriveEnabled &&
                                                      cont.IsTranscriptionServiceEnabled;

            // Same conditions as transcription, except that the voice recognition service must be
            // enabled instead of the transcription service.
            bool showSendToVoiceRecognitionWhenFinish = voiceRecognitionEnabled &&
                                                      !e.PlayerRecorder.IsDSSEncrypted &&
                                                      _processingFileInfo.IsWebDrivenDictation &&
                                                      !_processingFileInfo.IsSrDictation &&
                                                      cont.IsWebDriveEnabled &&
                                                      cont.IsVoiceRecognitionEnabled;

            // Offline recognition needs the local recognition environment check to pass and the
            // user setting for local recognition to be on.
            bool showSendForOfflineSR = sendToOfflineSREnabled &&
                                        SingletonManager.DragonEnvironment.CheckDragon(false) &&
                                        UserSettController.QuickAccess.SR_UseDragonRecognition;

            bool isAuthor = AppType.I.IsAuthor;

            // The multi-speaker follow-up requires an author on the Professional level with a
            // web-driven dictation and transcription available. Unlike the two flags above, it
            // does not look at encryption or whether the file is an SR dictation.
            bool isMultiSpeakersTranscriptionEnabled = isAuthor &&
                                                       ApplicationInfo.I.Level == ApplicationLevel.Professional &&
                                                       _processingFileInfo.IsWebDrivenDictation &&
                                                       cont.IsWebDriveEnabled &&
                                                       cont.IsTranscriptionServiceEnabled &&
                                                       cont.IsMultiSpeakersTranscriptionAvailable;
            // Despite the name, true here means that the options dialog is skipped but a follow-up
            // dialog is still required. It is set only when the saved default needs a speaker
            // count or a language that is not already known.
            bool noNeedToShowDialog = false; // if we don't need to show the dialog for uncheck options behavior.

            try
            {
                PlayRecController.I.stop();

                // The saved default option is passed in, so an empty array means nothing needs to
                // be asked and the saved choice applies directly.
                FinishOption[] finishOptions = DictationFinishHelper.GetAvailableFinishOptions(isAuthor, showSendForOfflineSR, showSendForTranscriptionWhenFinish, showSendToVoiceRecognitionWhenFinish, UserSettController.QuickAccess.SR_DictFinishOptions);
                // If all of the need not be displayed, we don't show the dialog
                if (finishOptions.Length == 0)
                {
                    if (isAuthor) // For author
                    {
                        // Only authors take the saved default into _lastDictFinishOption. For
                        // transcriptionists that field keeps whatever value it already held.
                        _lastDictFinishOption = (DictFinishOption)UserSettController.QuickAccess.SR_DictFinishOptions;
                        if (_lastDictFinishOption == DictFinishOption.SendForTranscriptionAndOfflineVoiceRecognition)
                        {
                            var settings = ObjectFactory.GetInstance<WebDriveSettingsController>().Settings;
                            if (settings != null)
                            {
                                // The speaker count defaults to 1 when the setting is absent. A
                                // stored 0 requires the follow-up dialog. Any other value, for
                                // example 2, is written straight into the temp dictation XML
                                // without prompting.
                                int numberOfSpeakers = settings.APPSETTINGS.GetSettingValue("WebDrive_TSNumberOfSpeakers", 1);
                                if (numberOfSpeakers == 0) // If is to use number of speakers that HK account configured, that requires the dialog popping up.
                                {
                                    noNeedToShowDialog = true;
                                }
                                else
                                {
                                    var helper = new FunctionalityHandlersHelpers();
                                    helper.SaveSelectedNumberOfSpeakers(new[] { m_sTmpDictXMLFullFileSpec }, numberOfSpeakers);
                                }
                            }
                        }
                        if (_lastDictFinishOption == DictFinishOption.SendForTranscriptionAndVoiceRecognition) // The default value of HK account can only support one language.
                        {
                            var settings = ObjectFactory.GetInstance<WebDriveSettingsController>().Settings;
                            if (settings != null)
                            {
                                // "alw-ASK" is the default and means the user must pick a
                                // language, which sends the flow to the language follow-up dialog.
                                string language = settings.APPSETTINGS.GetSettingValue("WebDrive_SelectedVoiceRecognitionLanguage", "alw-ASK");
                                if (language == "alw-ASK") // If is to ask the user for the language, that requires the dialog popping up.
                                {
                                    noNeedToShowDialog = true;
                                }
                                else // Verify the language selected is supported or not, if not supported, then pop up the dialog.
                                {
                                    // Supported languages are a semicolon-separated list. For
                                    // example, "en-US;de-DE" splits into two entries, and the
                                    // stored language must match one of them exactly, otherwise
                                    // the follow-up dialog asks for it.
                                    string supportedLanguages = settings.APPSETTINGS.GetSettingValue("WebDrive_VoiceRecognitionSupportedLanguages", "");
                                    string[] languages = supportedLanguages.Split(';');
                                    if (!languages.Contains(language))
                                    {
                                        noNeedToShowDialog = true;
                                    }
                                    else // Valid language save it into the sidecar.
                                    {
                                        var helper = new FunctionalityHandlersHelpers();
                                        helper.SaveSelectedVoiceRecognitionLanguage(new[] { m_sTmpDictXMLFullFileSpec }, language);
                                    }
                                }
                            }
                        }
                    }

                    // No dialog is needed, so finishing proceeds with the saved option; the
                    // finally block still runs and may arm the offline queue.
                    if (!noNeedToShowDialog)
                    {
                        return false;
                    }
                }

                if (!noNeedToShowDialog) // Need to show dialog for uncheck options behavior
                {
                    // Builds one button per available option, each returning its OptionId, plus a
                    // "Do not finish" button at the next index that returns 999. With three
                    // options, they take indices 0 to 2 and "Do not finish" takes index 3.
                    using (FrmTaskDialog dialogbox = new FrmTaskDialog())
                    {
                        dialogbox.IsCancelable = true;
                        dialogbox.Title = isAuthor ? UICommon.Resources.UICommonStrings.DICT_FINISH_OPTIONS_MSGBOX_TITLE : UICommon.Resources.UICommonStrings.TRAN_FINISH_OPTIONS_MSGBOX_TITLE;
                        dialogbox.Message = isAuthor ? UICommon.Resources.UICommonStrings.DICT_FINISH_OPTIONS_MSGBOX_DESCRIPTION_AUTHOR :
                                                    UICommon.Resources.UICommonStrings.DICT_FINISH_OPTIONS_MSGBOX_DESCRIPTION_TRAN;
                        dialogbox.Icon = SystemIcons.Question;
                        dialogbox.HelpWrapperObject = Help.I;
                        dialogbox.HelpID = (int)Zentevik.GALNENIA.SpeechExec.UICommon.Content.Help.Contents.DID_DictationFinishOptionsDialog;
                        int iButton = 0;
                        // Set the options buttons.
                        for (iButton = 0; iButton < finishOptions.Length; iButton++)
                        {
                            dialogbox.SetButtonOptions(iButton, finishOptions[iButton].Title, "", finishOptions[iButton].OptionId, null);
                        }
                        // Set the "Do not finish" button.
                        dialogbox.SetButtonOptions(iButton, isAuthor ? UICommon.Resources.UICommonStrings.DICT_FINISH_DO_NOT_FINISH_TITLE : UICommon.Resources.UICommonStrings.TRAN_FINISH_DO_NOT_FINISH_TITLE, "", 999, null);
                        dialogbox.DoNotShowCheckBoxText = UICommon.Resources.UICommonStrings.TEXT_DO_NOT_SHOW_AGAIN;
                        // Choosing "Do not finish" sets e.Cancel before returning, which also
                        // stops the finally block from arming the offline queue.
                        if (999 == dialogbox.ShowDialog(FormManager.I.TopMostForm)) // Do not finish case
                        {
                            e.Cancel = true;
                            return true;
                        }
                        else if (isAuthor)
                        {
                            // The returned OptionId is cast straight to DictFinishOption, so
                            // option IDs must match that enum's values. Only authors store the
                            // choice.
                            _lastDictFinishOption = (DictFinishOption)dialogbox.DialogResult;
                        }

                        // Ticking "do not show again" saves the chosen result as the default. The
                        // next call passes it to GetAvailableFinishOptions and may then skip this
                        // dialog.
                        if (dialogbox.DoNotShowAgain)
                        {
                            UserSettController.QuickAccess.SR_DictFinishOptions = dialogbox.DialogResult;
                        }
                    }
                }

                // The multi-speaker follow-up appears only when the chosen or saved option is
                // SendForTranscriptionAndOfflineVoiceRecognition and multi-speaker transcription
                // is enabled for this dictation.
                if (_lastDictFinishOption == DictFinishOption.SendForTranscriptionAndOfflineVoiceRecognition && isMultiSpeakersTranscriptionEnabled) // Multi speakers auto-transcription.
                {
                    using (FrmTaskDialog dialogbox = new FrmTaskDialog())
                    {
                        dialogbox.Title = WLStrings.TITLE_SEND_FOR_TRANSCRIPTION_SERVICE_WHEN_FINISH;
                        dialogbox.Message = WLStrings.MESSAGE_SEND_FOR_TRANSCRIPTION_SERVICE_WHEN_FINISH;
                        dialogbox.Icon = SystemIcons.Question;
                        dialogbox.NumberOfSpeakersText = WLStrings.TEXT_TS_NUMBER_OF_SPEAKERS;
                        dialogbox.MultiSpeakerHelpLinkDisplayedText = WLStrings.TEXT_TS_MULTI_SPEAKER_HELP;
                        dialogbox.HelpWrapperObject = Help.I;
                        dialogbox.MultiSpeakerHelpID = (int)Zentevik.GALNENIA.SpeechExec.UICommon.Content.Help.Contents.DID_MultipleSpeakersTranscription;
                        dialogbox.SetButtonOptions(0, WLStrings.TEXT_SEND_FOR_TRANSCRIPTION_SERVICE_WHEN_FINISH_YES, "", WLStrings.TEXT_SEND_FOR_TRANSCRIPTION_SERVICE_YES_EXPLANATION_HIGHLIGHT, (int)DialogResult.Yes, null, true);
                        dialogbox.SetButtonOptions(1, WLStrings.TEXT_CANCEL, WLStrings.TEXT_SEND_FOR_TRANSCRIPTION_SERVICE_NO_EXPLANATION, (int)DialogResult.No, null);
                        dialogbox.IsCancelable = true;
                        var helper = new FunctionalityHandlersHelpers();
                        // Fills the speaker-count choices. On Yes, the selected option is saved to
                        // the temp dictation XML that is being created.
                        helper.FillNumberOfSpeakers(dialogbox);
                        // Any result other than Yes, including cancelling the dialog, cancels the
                        // finish.
                        if (dialogbox.ShowDialog(FormManager.I.TopMostForm) != (int)DialogResult.Yes) // Cancel
                        {
                            e.Cancel = true;
                            return true;
                        }
                        else // Yes
                        {
                            var helper1 = new FunctionalityHandlersHelpers();
                            helper1.SaveSelectedNumberOfSpeakers(new[] { m_sTmpDictXMLFullFileSpec }, dialogbox.SelectedNumberOfSpeakersOption);
                        }
                    }
                }
                else if (_lastDictFinishOption == DictFinishOption.SendForTranscriptionAndVoiceRecognition && showSendToVoiceRecognitionWhenFinish) // E-dictation for Author, language selection
                {
                    using (FrmTaskDialog dialogbox = new FrmTaskDialog())
                    {
                        dialogbox.Title = WLStrings.TITLE_SEND_TO_SPEECHLIVE_VOICE_RECOGNITION;
                        dialogbox.Message = WLStrings.MESSAGE_SEND_TO_SPEECHLIVE_VOICE_RECOGNITION;
                        dialogbox.Icon = SystemIcons.Question;
                        dialogbox.NumberOfSpeakersText = WLStrings.TEXT_SPEECHLIVE_VOICE_RECOGNITION_LANGUAGES;
                        dialogbox.MultiSpeakerHelpLinkDisplayedText = WLStrings.TEXT_SPEECHLIVE_VOICE_RECOGNITION_HELP;
                        dialogbox.HelpWrapperObject = Help.I;
                        dialogbox.MultiSpeakerHelpID = (int)Zentevik.GALNENIA.SpeechExec.UICommon.Content.Help.Contents.DID_VoiceRecognitionWhenFinish;
                        dialogbox.SetButtonOptions(0, WLStrings.TEXT_SEND_FOR_TRANSCRIPTION_SERVICE_WHEN_FINISH_YES, "", WLStrings.TEXT_SEND_FOR_TRANSCRIPTION_SERVICE_YES_EXPLANATION_HIGHLIGHT, (int)DialogResult.Yes, null, true);
                        dialogbox.SetButtonOptions(1, WLStrings.TEXT_CANCEL, WLStrings.TEXT_SEND_FOR_TRANSCRIPTION_SERVICE_NO_EXPLANATION, (int)DialogResult.No, null);
                        dialogbox.IsCancelable = true;
                        var helper = new FunctionalityHandlersHelpers();
                        // Fills the language choices. On Yes, the selected language is saved to
                        // the same temp dictation XML.
                        helper.FillVoiceRecognitionLanguages(dialogbox);
                        if (dialogbox.ShowDialog(FormManager.I.TopMostForm) != (int)DialogResult.Yes) // Cancel
                        {
                            e.Cancel = true;
                            return true;
                        }
                        else // Yes
                        {
                            var helper1 = new FunctionalityHandlersHelpers();
                            helper1.SaveSelectedVoiceRecognitionLanguage(new[] { m_sTmpDictXMLFullFileSpec }, dialogbox.SelectedVoiceRecLanguageOption);
                        }
                    }
                }
            }
            finally
            {
                // Runs on every exit, including the early return when no dialog is shown. It arms
                // the offline queue start only when the finish was not cancelled and the option is
                // offline recognition.
                if (!e.Cancel && _lastDictFinishOption == DictFinishOption.SendToOfflineVoiceRecognition)
                {
                    _startOfflineQueueAfterItemAdded = true;
                }
            }
            // false tells the caller to go ahead and close the dictation.
            return false;
        }

        /// <summary>
        /// A one-button error box; the result is always from the OK button or from closing the box.
        /// </summary>
        private static DialogResult displayDictStateSettingIsDeniedDialog()
        {
            Trace.LogEnter("WorkflowManager", "displayDictStateSettingIsDeniedDialog");
            return FormManager.MsgBox(WLStrings.MESSAGE_ERROR_CANT_SET_DICT_STATE_ACCESS_DENIED,
                        Strings.ERROR_GENERIC_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        /// <summary>
        /// The static flag blocks a second copy of this warning while one is already shown, in
        /// which case Cancel is returned at once. The flag is cleared in finally, so later calls
        /// show the warning again.
        /// </summary>
        private static DialogResult displayAccessToAttachedDocumentIsDenied()
        {
            Trace.LogEnter("WorkflowManager", "displayAccessToAttachedDocumentIsDenied");

            if (_attachDocumentIsDeniedErrorShown)
            {
                return DialogResult.Cancel;
            }

            bool isOpen = false;
            try
            {
                // Probes the shared main-document path by opening it for writing. Any failure,
                // whether the file is locked, missing or denied, sets isOpen.
                FileStream fs = new FileStream(m_sMainDocumentFileName, FileMode.Open, FileAccess.Write);
                fs.Close();
            }
            catch
            {
                isOpen = true;
            }

            try
            {
                _attachDocumentIsDeniedErrorShown = true;
                // Returns the user's OK or Cancel choice to the caller.
                return FormManager.MsgBox(WLStrings.MESSAGE_WARNING_ATTACHED_DOCUMENT_IS_IN_USE,
                        WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.OKCancel,
                        isOpen ? MessageBoxIcon.Warning : MessageBoxIcon.Warning);
            }
            finally
            {
                _attachDocumentIsDeniedErrorShown = false;
            }
        }

        /// <summary>
        /// Only transcriptionists get notifications; for other roles the call does nothing. Any
        /// exception is shown to the user instead of propagating.
        /// </summary>
        private static void sendMailNotifIfConfigured(string sDictationFile,
            enNotificationStates sendingState)
        {
            Trace.LogEnter("WorkflowManager", "sendMailNotifIfConfigured", "{0}", sDictationFile);
            try
            {
                if (RoleInfo.IsTranscriptionist)
                {
                    sendTranMailNotifIfConfigured(sDictationFile, sendingState);
                }
            }
            catch (Exception exception)
            {
                ErrorHelper.ShowErrorMessage(exception);
            }
        }

        private static void sendTranMailNotifIfConfigured(string sDictationFile,
            enNotificationStates sendingState)
        {
            Trace.LogEnter("WorkflowManager", "sendTranMailNotifIfConfigured", "{0}", sDictationFile);
            // Exits early when no e-mail account is available and quick send is off, when the
            // dictation has no property object, or when the dictation did not request notification
            // for this state.
            if (!DeliveryController.IsAnyEmailAvailable &&
                !UserSettController.QuickAccess.Del_EmailUseQuickSend)
            {
                return;
            }
            IDictationProperty dict = DictContWrapper.getDictationPropertyObject(sDictationFile);
            if (dict == null)
            {
                return;
            }
            if (!isNotificationRequested(dict, sendingState))
            {
                return;
            }

            // make sure that the DIC file is actual and up to date
            dict.SaveDictationProperties();

            DictFiles files = new DictFiles(sDictationFile);
            // Attachments are requested only if the dictation asks for them and the state is the
            // offline SR document-arrived state.
            bool askAttachments = dict.AskForNotificationAttachments &&
                                  sendingState == enNotificationStates.SR_Offline_Doc_Arrived_Ready_ToWork;

            // Collapses a doubled extension, so for example "x.xml.xml" becomes "x.xml"; a single
            // ".xml" is left unchanged.
            string xmlFile = files.OrigXmlFileSpec.Replace(".xml.xml", ".xml");
            DeliveryController.I.manualEMailTranscriptionistNotificationsIfConfigured(xmlFile, dict.NotificationReplyToAddresses, askAttachments);
        }

        /// <summary>
        /// Returns true when the dictation's requested notification states contain this state's int
        /// value, found by a linear scan; a null or empty list returns false.
        /// </summary>
        private static bool isNotificationRequested(IDictationProperty dict, enNotificationStates sendingState)
        {
            Trace.LogEnter("WorkflowManager", "isNotificationRequested");
            if (dict.SendNotifications == null || dict.SendNotifications.Length == 0)
            {
                return false;
            }

            for (int i = 0; i < dict.SendNotifications.Length; i++)
            {
                if (dict.SendNotifications[i] == (int)sendingState)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        /// <summary>
        /// When the carousel window is on top it is hidden; otherwise the main form is minimized to
        /// the tray.
        /// </summary>
        internal static void HideWL()
        {
            Trace.LogEnter("WorkflowManager", "HideWL");
            if (FormManager.I.TopMostForm is CarouselTest.CarouselWindow)
            {
                ((CarouselTest.CarouselWindow)FormManager.I.TopMostForm).HideCarousel();
            }
            else
            {
                WorklistMainClass.I.NormalMainForm.minimizeApplicationToTray();
            }
        }

        internal static void ShowWL()
        {
            Trace.LogEnter("WorkflowManager", "ShowWL");
            CarouselTest.CarouselWindow carousel = FormManager.I.TopMostForm as CarouselTest.CarouselWindow;
            // A carousel whose DialogResult is still null is treated as open and is brought back.
            // In every other case the main window is activated.
            if (carousel != null && carousel.DialogResult == null)
            {
                carousel.ShowCarousel();
                WorklistMainClass.I.NormalMainForm.activateTopMostForm();
            }
            else
            {
                WorklistMainClass.I.NormalMainForm.activateWindow();
            }

            try
            {
                // Hands the main window handle to the recognition wrapper as an int. A failure is
                // only logged, so showing the window still succeeds.
                DragonWrapper.MainWindowHandle = WorklistMainClass.I.NormalMainForm.Handle.ToInt32();
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
            }
        }

        /// <summary>
        /// Exposes the temp dictation XML path, which is the same file the finish dialog writes the
        /// speaker count and language into.
        /// </summary>
        internal static string DictationXMLBeingCreated
        {
            get { return m_sTmpDictXMLFullFileSpec; }
        }
    }
}
