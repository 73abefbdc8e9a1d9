namespace Zentevik.GALNENIA.SpeechExec.Worklist.Workflow
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Constants;
    using Controllers;
    using Zentevik.GALNENIA.SpeechExec.Common.Constants;
    using Zentevik.GALNENIA.SpeechExec.Core;
    using Zentevik.GALNENIA.SpeechExec.Delivery;
    using Zentevik.GALNENIA.SpeechExec.Dictation;
    using Zentevik.GALNENIA.SpeechExec.DictController;
    using Zentevik.GALNENIA.SpeechExec.Recognition.UI;
    using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Recognition.Helpers;
    using Zentevik.GALNENIA.SpeechExec.Recorder.Types;
    using Zentevik.GALNENIA.SpeechExec.Recording.Interfaces;
    using Zentevik.GALNENIA.SpeechExec.Shared;
    using Zentevik.GALNENIA.SpeechExec.Shared.ServiceContracts.Dictation;
    using Zentevik.GALNENIA.SpeechExec.UICommon;
    using Zentevik.GALNENIA.SpeechExec.UICommon.Enums;
    using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
    using Zentevik.GALNENIA.SpeechExec.UICommon.Resources;
    using Zentevik.GALNENIA.SpeechExec.Worklist.Controls;
    using Zentevik.GALNENIA.SpeechExec.Worklist.Entity;
    using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
    using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
    using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.Workflow;
    using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.Workflow.ParameterHelpers;
    using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

    using global::SpeechExec.WebDrive.Client;

    using global::SpeechExec.WebDrive.Common;

    using Zentevik.GALNENIA.SpeechExec.Core.UI;
    using SpExec.WebDrive.Client.Activation.ClientSettings;
    using Zentevik.GALNENIA.SpeechExec.Core.UI.WinForms.Forms;

    using global::SpeechExec.Analytics.Models.Engine;
    using Infragistics.Win;
    using global::SpeechExec.Core.UI.WinForms.Forms;

    /// <summary>
    /// Manages the actions occurring during the process of handling a
    /// dictation when a DictationItem or a Task is selected in the Worklist screen.
    /// </summary>
    public static partial class WorkflowManager
    {
        /// <summary>
        /// Value returned by the task dialog when it is closed without choosing an option.
        /// </summary>
        private const int DialogCancelUIResult = 999;

        /// <summary>
        /// Determines whether to copy the file to SpeechDrive, or move it to the selected folder.
        /// Takes into account the options user may have selected in the options dialog, and asks user if necessary.
        /// If returned value is null, the action is cancelled by user.
        /// </summary>
        /// <param name="withRecognition">Whether recognition workflow</param>
        /// <param name="showTranscriptionServiceText">Display the alternative transcription service text</param>
        internal static bool? DetermineTargetLocationType(bool withRecognition, bool showTranscriptionServiceText)
        {
            // With SpeechDrive disabled the setting stays None and the UI type stays LocalNetwork,
            // so the result is false and no dialog is shown.
            var returnValue = UICommon.Enums.NewDictTargetLocationSettingType.None;
            var targetLocationUIType = Constants.NewDictTargetLocationUIType.LocalNetwork;

            var webDriveSettingsController = ObjectFactory.GetInstance<WebDriveSettingsController>();
            if (webDriveSettingsController.IsWebDriveEnabled)
            {
                // The stored setting is only consulted when SpeechDrive is enabled.
                returnValue = (UICommon.Enums.NewDictTargetLocationSettingType)UserSettController.I.getIntItem(SettingIDs.Dict_NewDictTargetLocation).IntValue;
                if (returnValue == UICommon.Enums.NewDictTargetLocationSettingType.Ask)
                {
                    targetLocationUIType = ShowNewDictTargetLocationOptions(withRecognition, showTranscriptionServiceText);
                }
            }

            // Cancel can only come from the dialog, so a null result always means the user
            // cancelled it.
            if (targetLocationUIType == Constants.NewDictTargetLocationUIType.Cancel)
            {
                return null;
            }

            var copyToSpeechDrive = false;
            // Any setting other than CopyToSpeechDrive or Ask, None included, leaves the result
            // false, meaning local network.
            switch (returnValue)
            {
                case UICommon.Enums.NewDictTargetLocationSettingType.CopyToSpeechDrive:
                    copyToSpeechDrive = true;
                    break;
                case UICommon.Enums.NewDictTargetLocationSettingType.Ask:
                    // Under Ask, only an explicit SpeechDrive choice in the dialog copies to
                    // SpeechDrive; LocalNetwork yields false.
                    copyToSpeechDrive = targetLocationUIType == Constants.NewDictTargetLocationUIType.SpeechDrive;
                    break;
            }

            return copyToSpeechDrive;
        }

        /// <summary>
        /// Displays the dialog to select the new dictation target location.
        /// </summary>
        /// <param name="withRecognition">Whether recognition workflow</param>
        /// <param name="showTranscriptionServiceText">Display the alternative transcription service text</param>
        /// <returns>The selected location type, or Cancel if the dialog was cancelled.</returns>
        internal static Constants.NewDictTargetLocationUIType ShowNewDictTargetLocationOptions(bool withRecognition, bool showTranscriptionServiceText)
        {
            Trace.LogEnter("WorkflowManager", "ShowNewDictTargetLocationOptions");

            using (FrmTaskDialog frmTaskDialog = new FrmTaskDialog())
            {
                frmTaskDialog.Title = WLStrings.TITLE_TARGET_LOCATION_FOR_NEW_DICTATION;
                frmTaskDialog.Message = WLStrings.MESSAGE_TARGET_LOCATION_FOR_NEW_DICTATION;
                frmTaskDialog.Icon = SystemIcons.Question;
                frmTaskDialog.DoNotShowCheckBoxText = UICommonStrings.TEXT_DO_NOT_SHOW_AGAIN;
                frmTaskDialog.DoNotShowAgain = false;

                frmTaskDialog.SetButtonOptions((int)Constants.NewDictTargetLocationUIType.SpeechDrive, WLStrings.TEXT_NEW_DICT_TARGET_LOCATION_SPEECHDRIVE,
                    WLStrings.TEXT_NEW_DICT_TARGET_LOCATION_SPEECHDRIVE_EXPLANATION, (int)Constants.NewDictTargetLocationUIType.SpeechDrive);
                frmTaskDialog.SetButtonOptions((int)Constants.NewDictTargetLocationUIType.LocalNetwork, WLStrings.TEXT_NEW_DICT_TARGET_LOCATION_LOCAL_NETWORK,
                    WLStrings.TEXT_NEW_DICT_TARGET_LOCATION_LOCAL_NETWORK_EXPLANATION, (int)Constants.NewDictTargetLocationUIType.LocalNetwork);
                // The cancel text depends on which window will not be opened: the online recorder
                // for recognition, otherwise the recorder/player.
                frmTaskDialog.SetButtonOptions((int)Constants.NewDictTargetLocationUIType.Cancel, WLStrings.TEXT_CANCEL,
                    withRecognition ? WLStrings.TEXT_DO_NOT_OPEN_ONLINE_RECORDER : WLStrings.TEXT_DO_NOT_OPEN_RECORDER_PLAYER,
                    (int)Constants.NewDictTargetLocationUIType.Cancel);
                // The dialog can be closed without choosing, which produces DialogCancelUIResult.
                frmTaskDialog.IsCancelable = true;

                var result = (Constants.NewDictTargetLocationUIType)frmTaskDialog.ShowDialog(FormManager.I.TopMostForm);

                // Closing the dialog without picking an option yields DialogCancelUIResult, which
                // is not a NewDictTargetLocationUIType member, so it is folded into Cancel before
                // being used or stored.
                if ((int)result == DialogCancelUIResult)
                {
                    result = Constants.NewDictTargetLocationUIType.Cancel;
                }

                // A cancel is never saved, so the dialog keeps appearing after "do not show again"
                // until a real location is picked.
                if (frmTaskDialog.DoNotShowAgain && result != Constants.NewDictTargetLocationUIType.Cancel)
                {
                    // The dialog value goes straight into Dict_NewDictTargetLocation, which
                    // DetermineTargetLocationType reads back as a
                    // NewDictTargetLocationSettingType, so the two enums must agree on the numbers
                    // for SpeechDrive and LocalNetwork.
                    UserSettController.I.setIntItemValue(SettingIDs.Dict_NewDictTargetLocation, (int)result, false);
                }

                return result;
            }
        }

        /// <summary>
        /// Creates data exchange file if needed.
        /// </summary>
        /// <param name="workflowAction">Workflow action (product specific)</param>
        /// <param name="started">If <c>true</c> - processing started, otherwise processing ended</param>
        /// <param name="originalFilePath">Original speech file (source)</param>
        /// <param name="workingFilePath">Working file (destination)</param>
        /// <param name="dictProp">The dictation property.</param>
        private static void CreateDataExchangeFileIfNeeded(WorkflowAction workflowAction, bool started, string originalFilePath, string workingFilePath, IDictationProperty dictProp)
        {
            Trace.LogEnter("WorkflowManager", "CreateDataExchangeFileIfNeeded", "{0}, {1}, {2}", started, originalFilePath, workingFilePath);

            UIWorkflowStep workflowStep;
            // Only these actions map to a data exchange step; all the player variants share the
            // DigitalPlayer step.
            switch (workflowAction)
            {
                case WorkflowAction.OnlineRecognizer:
                    workflowStep = UIWorkflowStep.OnlineRecorderStarted;
                    break;
                case WorkflowAction.CorrectionWindow:
                    workflowStep = UIWorkflowStep.CorrectionWindowStarted;
                    break;
                case WorkflowAction.Player:
                case WorkflowAction.PlayerLimited:
                case WorkflowAction.SimplePlayer:
                    workflowStep = UIWorkflowStep.DigitalPlayerStarted;
                    break;
                case WorkflowAction.Recorder:
                    workflowStep = UIWorkflowStep.DigitalRecorderStarted;
                    break;
                default:
                    // indicates a workflow step that doesn't create a msx
                    return;
            }

            // The end step is taken to be the enum member right after its start step, e.g.
            // OnlineRecorderStarted + 1; the UIWorkflowStep members must keep each start/end pair
            // adjacent in that order.
            CreateDataExchangeFileIfNeeded(started ? workflowStep : workflowStep + 1, originalFilePath, workingFilePath, dictProp);
        }

        /// <summary>
        /// Creates data exchange file if needed.
        /// </summary>
        /// <param name="step">UI workflow step (product specific)</param>
        /// <param name="originalFilePath">Original speech file (source)</param>
        /// <param name="workingFilePath">Working file (destination)</param>
        /// <param name="dictProp">The dictation property.</param>
        internal static void CreateDataExchangeFileIfNeeded(UIWorkflowStep step, string originalFilePath, string workingFilePath, IDictationProperty dictProp)
        {
            Trace.LogEnter("WorkflowManager", "CreateDataExchangeFileIfNeeded", "{0}, {1}", originalFilePath, workingFilePath);
        }

        #region Event handlers

        /// <summary>
        /// Handles the second Paint event of the ExtractProgressForm control.
        /// </summary>
        /// <param name="sender">Standard sender parameter.</param>
        /// <param name="e">Standard event args.</param>
        private static void ExtractProgressForm_SecondPaint(object sender, EventArgs e)
        {
            Trace.LogEnter("WorkflowManager", "ExtractProgressForm_SecondPaint");

            try
            {
                // The handler detaches itself first so the extraction runs only once, even if the
                // form fires SecondPaint again.
                _frmProgress.SecondPaint -= ExtractProgressForm_SecondPaint;
            }
            catch
            {
                // ignore, we are removing event handler
            }

            try
            {
                // Extraction runs inside the paint handler so the progress form is already visible
                // while it works.
                _frmOnlineRecognition.OnlineViewModel.ExtractDictation(_extractAudioDraPath, _extractRtfPath);
            }
            catch (Exception ex)
            {
                // The exception is stored rather than rethrown, so it does not escape the event
                // dispatch; it is kept in _extractException.
                _extractException = ex;
            }
            finally
            {
                ((FrmCoreBase)_frmProgress).Close();
                // Clearing the field marks the progress form as gone; the finally block closes it
                // whether or not extraction threw.
                _frmProgress = null;
            }
        }

        /// <summary>
        /// Event handler that enables the speech mike support.
        /// </summary>
        /// <param name="sender">Standard sender parameter.</param>
        /// <param name="args">Standard events args.</param>
        private static void EnableSpeechMikeSupport(object sender, EventArgs args)
        {
            // The helper is bound to the current online recognition view model together with the
            // hotkeys, command bindings and the dictation loaded in PlayRecController.
            RecognitionSpeechMikeHelper.I.Initialize(_frmOnlineRecognition.OnlineViewModel, UserSettController.I.getAllHotkeyItems(), UserSettController.I.getDragonCommandBindings(), PlayRecController.I.Dictation);
        }

        /// <summary>
        /// Disables the speech mike support.
        /// </summary>
        /// <param name="sender">Standard sender parameter.</param>
        /// <param name="args">Standard event args.</param>
        private static void DisableSpeechMikeSupport(object sender, EventArgs args)
        {
            RecognitionSpeechMikeHelper.I.Deinitialize();
        }

        /// <summary>
        /// This event handler determines whether to display the confirmation form
        /// when user attempts to leave the online recognition form.
        /// </summary>
        /// <param name="sender">The object sending the event.</param>
        /// <param name="args">The event arguments.</param>
        private static void PreviewCancelDialog(object sender, System.ComponentModel.CancelEventArgs args)
        {
            // Leaving is blocked only when the user answers No; any other dialog result lets the
            // form close.
            args.Cancel = DisplayCancelConfirmationDialog(closeTitle: false, isOnline: true) == (int)DialogResult.No;
        }

        #endregion
    }
}
