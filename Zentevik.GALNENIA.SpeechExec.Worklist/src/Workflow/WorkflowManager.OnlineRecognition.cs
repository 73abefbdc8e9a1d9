/*
 * Runs a live Dragon recognition session for a dictation and then stores its outcome. The method
 * checks licensing, builds the Dragon profile from user settings and initializes the engine. It
 * then configures the recognition window held in the static _frmOnlineRecognition, opens the .dra
 * and its document, and shows the window. After the window closes, it saves properties according
 * to how it finished, which may mean extracting audio or exporting the text. A finally block
 * restores the UI culture and other global flags and always tears the window down through
 * DeinitializeOnlineRecorderWindow. Engine errors go to ShowErrorWithTroubleshootingLink, which
 * moves itself onto the main window's thread when called from a pool thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.EventHandling;
using Zentevik.GALNENIA.SpeechExec.Common.Exceptions;
using Zentevik.GALNENIA.SpeechExec.Common.Resources;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Core.Enums;
using Zentevik.GALNENIA.SpeechExec.Core.Exceptions;
using Zentevik.GALNENIA.SpeechExec.Core.Forms;
using Zentevik.GALNENIA.SpeechExec.Core.Trace;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Dictation.Licensing.WebLicensing;
using Zentevik.GALNENIA.SpeechExec.Dictcontroller;
using Zentevik.GALNENIA.SpeechExec.Dictcontroller.DictProperty;
using Zentevik.GALNENIA.SpeechExec.Recognition;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Helpers;
using Zentevik.GALNENIA.SpeechExec.Recognition.Models;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition;
using Zentevik.GALNENIA.SpeechExec.Recognition.RecognitionInformation;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Coordinators;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Galnenia.XmlExchange;
using SpeechExec.Common;
using SpExec.Controls.Wpf.Common.ViewModels;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.UI.Forms;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Core;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Recognition.Helpers;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Resources;
using FormFinishReason = Zentevik.GALNENIA.SpeechExec.Recognition.UI.Enums.FormFinishReason;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Forms;
using SpExec.Core.UI.Resources;
using Strings = SpExec.Core.UI.Resources.Strings;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using SR_Type = Zentevik.GALNENIA.SpeechExec.Worklist.Controllers.enDictationType;
using Xgse = Galnenia.XmlExchange.GeneralStatusEntry;
using Zentevik.GALNENIA.SpeechExec.Recognition.Resources;
using System.Threading;
using System.Globalization;
using RecPos = Zentevik.GALNENIA.SpeechExec.Recognition.UI.Enums.RecognitionPosition;
using Zentevik.GALNENIA.SpeechExec.Worklist.HelperForms;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Recognition.Core;
using Zentevik.GALNENIA.SpeechExec.Recognition.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Models;
using Zentevik.GALNENIA.SpeechExec.UICommon.Media;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.UserControls;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Recognition.UI.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon;
using SpeechExec.Recognition.Settings.UI;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Recognition.Models;
using Zentevik.GALNENIA.SpeechExec.Worklist.Device;
using Zentevik.GALNENIA.SpeechExec.Worklist.Localization;
using SpeechExec.Controls.Wpf.Toolbar.ItemsControls;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Controls;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.ViewModels;
using Zentevik.GALNENIA.SpeechExec.Dictation;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.Dialog;
using Zentevik.GALNENIA.SpeechExec.Dictcontroller.DictProperty.Core;
using Zentevik.GALNENIA.SpeechExec.Worklist.Integration.ApplicationManager;
using SpeechExec.Recognition.Resources;
using SpeechExec.Recognition.Settings.UI.Enums;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Workflow
{
	public static partial class WorkflowManager
	{
		/// <summary>
		/// Returns how the recognition window finished, or Abort when no session was shown. After a
		/// successful engine start, dictProp is replaced by properties reloaded from draFilePath.
		/// On AudioExtract, draFilePath becomes the extracted .wav path. dataExchangeFileCreated is
		/// true only if the file was requested and written. DragonCallException and
		/// SpeechExecLocalizedException are shown to the user and swallowed, while any other
		/// exception reaches the caller after cleanup.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification="ToDo: the behavior must be specified")]
        internal static FormFinishReason StartContinueOnlineRecognition(ref string draFilePath, ref IDictationProperty dictProp, bool simple, enNewDictRecordingState newDictationRecordingState, bool startedFromWaitingList, bool createDataExchangeFile,out bool dataExchangeFileCreated)
		{
			Trace.LogEnter("WorkflowManager", "StartContinueOnlineRecognition", "{0}, {1}, {2}, {3}", draFilePath, simple, startedFromWaitingList, createDataExchangeFile);
            // Set before anything can fail, so every return path reports false unless the exchange
            // file is written further down.
            dataExchangeFileCreated = false;
            PlayRecController.I.CheckLicense();
            // A missing SR license throws before the try block, so none of the cleanup in the
            // finally block runs for this case.
            if (!UserSettController.I.UpdateAndReturnSrLicenseState())
            {
                throw new WebLicenseNotFoundException();
            }

            SingletonManager.DragonWrapper.SmAudio = RecognitionHelper.SmAudio;
			// Captured now because dictProp is replaced later. A null dictProp marks a new
			// dictation whose properties come from m_sTmpDictXMLFullFileSpec.
			bool useSpeechMicAsDefaultInput = dictProp == null;
			FormFinishReason retVal = FormFinishReason.Abort;

			// Saved so the finally block can put back the caller's UI culture after it is switched
			// to the speaker's language.
			CultureInfo tmpCulture = Thread.CurrentThread.CurrentUICulture;
			try
			{
			    RecognitionHelper.IsRecognitionCorrectionVisible = true;
                // Turned off for the session; the finally block restores it from the
                // SpeechM_EOLDoubleClickForPriority setting.
                PlayRecController.I.PriorityForEOLDoublePress = false;

			    // Stays empty when roaming is off, and the same value goes into the profile and
			    // into the training check.
			    string strRoamingDirectory = "";
			    if (SingletonManager.DragonWrapper.IsRoamingUsed)
                    {
                        strRoamingDirectory = UserSettController.QuickAccess.SR_DragonRoamingDirectory;
                    }

                DragonProfile neededProfile = new DragonProfile(UserSettController.QuickAccess.SR_DragonUserName,
                    UserSettController.QuickAccess.SR_DragonTopic,
					UserSettController.QuickAccess.SR_DragonSpeaker,
					UserSettController.QuickAccess.SR_DragonOfflineSpeaker,
                    strRoamingDirectory);

                // Profiles whose dictation source is the wav speaker type are refused. The user
                // sees an error with a link to the SR settings page and the result is Abort, but
                // the finally block still runs.
                if (neededProfile.DictationSource == DragonWrapper.SPEAKER_TYPE_WAV)
                {
                    using (FrmMessageWithLink frmMessageWithLink = new FrmMessageWithLink())
                    {
                        frmMessageWithLink.Text = Strings.ERROR_GENERIC_TITLE;
                        frmMessageWithLink.Icon = SystemIcons.Error;
                        frmMessageWithLink.Message = RecognitionErrorStrings.MESSAGE_DICTATION_SOURCE_IS_NOT_ALLOWED + Environment.NewLine + Environment.NewLine +
                             Zentevik.GALNENIA.SpeechExec.Recognition.Resources.Strings.TEXT_GO_TO_SR_SETTINGS_PAGE;
                        frmMessageWithLink.MessageBoxButtons = MessageBoxButtons.OK;
                        frmMessageWithLink.LinkText = Zentevik.GALNENIA.SpeechExec.Recognition.Resources.Strings.TEXT_SHOW_RECOGNITION_SETTINGS;
                        frmMessageWithLink.LinkCallback += () => UserSettController.I.showGeneralSettingsDialog(enGeneralSettingsNode.SR);
                        frmMessageWithLink.ShowDialog(FormManager.I.TopMostForm);
                    }
                    return FormFinishReason.Abort;
                }

                if (RecognitionHelper.InitializeDragonWithProgress(neededProfile, RecognitionHelper.InitializingFor.Record))
                {
                    // Set again after initialization, so the wrapper uses the helper's audio
                    // object from here on.
                    SingletonManager.DragonWrapper.SmAudio = RecognitionHelper.SmAudio;
                    // The input volume is saved so it can be restored after the window closes. If
                    // reading it throws, it stays null and no restore is attempted.
                    int? activeRecordVolume = null;
                    try
                    {
                        activeRecordVolume = SingletonManager.DragonWrapper.SmAudio.GlobalWaveInVolume;
                    }
                    catch { }
                    // The training prompt appears only when audio setup is done for the opened
                    // profile, the profile is untrained, and the user answers Yes.
                    bool isAudioSetup = TrainManager.I.IsAudioSetupForOpenedProfile(FormManager.I.TopMostForm);
                    bool isProfileTrained = TrainManager.I.IsProfileTrained(strRoamingDirectory, UserSettController.QuickAccess.SR_DragonUserName, UserSettController.QuickAccess.SR_DragonSpeaker);
                    if (isAudioSetup
                        && !isProfileTrained
                        && DialogResult.Yes == MessageBox.Show(FormManager.I.TopMostForm, UICommonStrings.WARNING_SR_THE_SELECTED_PROFILE_IS_NOT_TRAINED,
                                   CommonStrings.WARNING, MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                    {
                        TrainManager.I.TrainUser(FormManager.I.TopMostForm, neededProfile);
                    }

                    // Paired with UnprepareRecognition in the finally block.
                    OnlineRecognizerModel.I.PrepareRecognition();
                    // SpeechMike behaviour is copied from the audio settings at the start of each
                    // session.
                    Zentevik.GALNENIA.SpeechExec.Recognition.UI.Recognition.Helpers.RecognitionSpeechMikeHelper.I.IsPushToTalk  = UserSettController.QuickAccess.Audio_PushToTalkEnabled;
                    Zentevik.GALNENIA.SpeechExec.Recognition.UI.Recognition.Helpers.RecognitionSpeechMikeHelper.I.IsRecordStandbyEnabled = UserSettController.QuickAccess.Audio_IsRecordStandByEnabled;
                    Zentevik.GALNENIA.SpeechExec.Recognition.UI.Recognition.Helpers.RecognitionSpeechMikeHelper.I.SpeechMikePremium_AutoStopAfterPutOnDesk  = UserSettController.QuickAccess.SpeechM_PremiumAutoStopAfterPutOnDesk;
                    // Two-letter code of the current speaker's culture, such as "de". When it
                    // differs from the previous session's language, the existing window is
                    // discarded so a new one is built for the new language.
                    string recordingLanguage = SingletonManager.DragonWrapper.GetCurrentSpeakerCulture().TwoLetterISOLanguageName;
                    if (!string.IsNullOrEmpty(_lastUsedProfileLanguage) && !recordingLanguage.compare(_lastUsedProfileLanguage, true))
                    {
                        DeinitializeOnlineRecorderWindow();
                    }

                    // Resources shown during the session resolve in the speaker's language; the
                    // saved tmpCulture is restored in the finally block.
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(recordingLanguage);
                    _lastUsedProfileLanguage = recordingLanguage;

                    // Created only when no window exists. The six handlers attached here are the
                    // ones DeinitializeOnlineRecorderWindow detaches, and the finally block calls
                    // that method on every exit.
                    if (_frmOnlineRecognition == null)
                    {
                        _frmOnlineRecognition = new FrmRecognition(_lastUsedProfileLanguage);
                        if (FormManager.I != null)
                        {
                            _frmOnlineRecognition.Icon = FormManager.I.WLMain.Icon;
                        }
                        _frmOnlineRecognition.EnableSpeechMikeSupport += EnableSpeechMikeSupport;
                        _frmOnlineRecognition.DisableSpeechMikeSupport += DisableSpeechMikeSupport;
                        _frmOnlineRecognition.PreviewCancelDialog += PreviewCancelDialog;
                        _frmOnlineRecognition.OnlineViewModel.ShowDicationPropertiesDialog += ShowDicationPropertiesDialog;
                        _frmOnlineRecognition.OnlineViewModel.EmailDocument += EmailDocument;
                        _frmOnlineRecognition.ProvideTopMostFormInApplication += _frmOnlineRecognition_ProvideTopMostFormInApplication;
                    }
                    
                    // Settings are copied onto the window for every session, whether the window is
                    // new or not.
                    _frmOnlineRecognition.IsAdaptationEnabled = UserSettController.QuickAccess.SR_CollectAdaptationEnabled;
                    _frmOnlineRecognition.OnlineViewModel.Initialize();
                    _frmOnlineRecognition.OnlineViewModel.EmailOption = (Zentevik.GALNENIA.SpeechExec.Recognition.Enums.EmailDocumentOption)UserSettController.QuickAccess.SR_Email_Document;
                    _frmOnlineRecognition.OnlineViewModel.IsRecordCustomColorsVisible = UserSettController.QuickAccess.SR_UseRecordingFrameAndBackgroundColor;
                    _frmOnlineRecognition.ExportOption = UserSettController.QuickAccess.SR_OnlineRecognitionFinishExportAction;
                    
                    _frmOnlineRecognition.InitializeUI(simple);
                    // Without a dictProp or a stored main document name, the document is the .dra
                    // path plus ".rtf", so "x.dra" gives "x.dra.rtf". Otherwise the stored file
                    // name is combined with the .dra's folder.
                    string mainDocPath = dictProp == null || dictProp.MainDocumentFileName == ""
                        ? draFilePath + ".rtf"
                        : Path.Combine(Path.GetDirectoryName(draFilePath), dictProp.MainDocumentFileName);
                    _frmOnlineRecognition.OnlineViewModel.TemplateDocumentPath = "";
                    string templateDocument = null;
                    bool isTemplateUsed = false;
                    IDictionary<string,string> dictPropValues = null;
                    // For a new dictation, the template and formatted property values come from
                    // the temporary XML spec, and isTemplateUsed stays false. For an existing one,
                    // values are formatted only when the session was started from the waiting
                    // list. A found template then sets isTemplateUsed, which keeps the stored
                    // cursor position from being restored.
                    if (dictProp == null)
                    {
                        var idp = DictContWrapper.getDictationPropertyObject(m_sTmpDictXMLFullFileSpec);
                        templateDocument = TemplateManager.I.GetTemplatePath(idp.Author, idp.Worktype, true);
                        dictPropValues = PropertyCollectionValueFormatter.I.GetFormattedPropertyValues(DictContWrapper.DictPropController, idp);
                        idp = null;
                    }
                    else
                    {
                        templateDocument = TemplateManager.I.GetTemplatePath(dictProp.Author, dictProp.Worktype, true);
                        if (startedFromWaitingList)
                        {
                            dictPropValues = PropertyCollectionValueFormatter.I.GetFormattedPropertyValues(DictContWrapper.DictPropController, dictProp);
                        }
                        if (!string.IsNullOrEmpty(templateDocument))
                        {
                            isTemplateUsed = true;
                        }
                    }

                    if (!string.IsNullOrEmpty(templateDocument))
                    {
                        _frmOnlineRecognition.OnlineViewModel.TemplateDocumentPath = templateDocument;
                    }

                    // The user-label setting is a comma-separated list of property IDs with empty
                    // entries dropped, so "a,,b" gives two IDs. An empty setting gives none and
                    // hides the properties panel.
                    _displayedProperties = UserSettController.I.getStringItem(SettingIDs.PR_UserLabelIDs).Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    var hasDisplayedDictationProperties = _displayedProperties != null && _displayedProperties.Length > 0;
                    _frmOnlineRecognition.OnlineViewModel.HasDisplayedDictationProperties = hasDisplayedDictationProperties;
                    _frmOnlineRecognition.OnlineViewModel.IsDictationPropertiesPanelVisible = UserSettController.QuickAccess.PR_UserLabelsEnabled & hasDisplayedDictationProperties;
                    // -1 stands for "no state" when there is no dictProp. It is later compared
                    // with OnlineDictated to decide whether an aborted session still saves custom
                    // properties.
                    var currentDictationState = (enDictationState)(dictProp != null ? (int)dictProp.State : -1);
                    _dictPropsVM = new DictationPropertiesVM() { UsedInOuterWindow = true };
                    // Properties are read from the temporary XML spec when one is set, otherwise
                    // from the dictation's own XML file.
                    foreach (var prop in DictContWrapper.GetProperties(DictContWrapper.getDictationPropertyObject(string.IsNullOrEmpty(m_sTmpDictXMLFullFileSpec) ? dictProp.XMLFileName : m_sTmpDictXMLFullFileSpec), _displayedProperties))
                    {
                        _dictPropsVM.AddProperty(prop);
                    }
                    _frmOnlineRecognition.OnlineViewModel.DictationPropertiesVM = _dictPropsVM;


                    _frmOnlineRecognition.OnlineViewModel.AutoSaveTime = UserSettController.QuickAccess.SR_Dragon_AutoSaveSeconds_Period;
                    _frmOnlineRecognition.OnlineViewModel.AutoSaveTimeAfterOpen = UserSettController.QuickAccess.SR_Dragon_AutoSaveSeconds_AfterOpen;


                    _frmOnlineRecognition.OnlineViewModel.OpenDictation(draFilePath, mainDocPath, dictPropValues);
                    // For a new dictation started in record-pause state with record standby
                    // enabled, a Record press is simulated so the session opens ready to record.
                    if (useSpeechMicAsDefaultInput && newDictationRecordingState == enNewDictRecordingState.RECORD_PAUSE && UserSettController.QuickAccess.Audio_IsRecordStandByEnabled)
                    {
                        _frmOnlineRecognition.OnlineViewModel.SimulateAction(RecorderToolbarItems.Record, isChecked:true,isOnlyInner:true);
                    }
                    // A simple session is opened read-only.
                    _frmOnlineRecognition.OnlineViewModel.IsReadOnly = simple;
                    _frmOnlineRecognition.OnlineViewModel.IsEmailDocumentEnabled = UserSettController.QuickAccess.Del_EmailUseQuickSend;

                    // A .dra that is not on disk yet is saved once before any properties are read
                    // from draFilePath.
                    if (!File.Exists(draFilePath))
                    {
                        _frmOnlineRecognition.OnlineViewModel.SaveDictation();
                    }
                    _frmOnlineRecognition.SetFormTitle(draFilePath, draFilePath + ".rtf");

                    _frmOnlineRecognition.SetAuthorText(string.Format(Zentevik.GALNENIA.SpeechExec.Recognition.UI.Resources.SRUIStrings.TEXT_RECOGNITION_STATUSBAR_PROFILE, SingletonManager.DragonWrapper.ActualDragonProfile.UserName));
                    // An existing dictation gets its last cursor position back unless a template
                    // supplies the document. A new one loads its properties from the .dra path
                    // instead.
                    if (dictProp != null)
                    {
                        if (!isTemplateUsed) _frmOnlineRecognition.CursorPosition = dictProp.RecognitionPosition;
                    }
                    else
                    {
                        dictProp = DictContWrapper.getDictationPropertyObject(draFilePath);
                    }

                    _frmOnlineRecognition.OnlineViewModel.PriorityButtonValue = dictProp.Priority;

                    // Before the window is shown, the dictation is stored as an SR .dra. Its main
                    // document is named after the .dra file plus ".rtf", and its SR information is
                    // the serialized Dragon profile details.
                    dictProp.IsSrDictation = true;
                    dictProp.DictationType = DictationType.dra;
                    dictProp.MainDocumentFileName = Path.GetFileName(draFilePath) + ".rtf";
                    var draProperties = new DragonRecognitionProperties(true
                        , neededProfile.UserName, neededProfile.Topic, neededProfile.DictationSource, neededProfile.RoamingFolderPath);
                    dictProp.SRInformation = draProperties.Serialize();
                    dictProp.SaveDictationProperties();
                    // The exchange file is written only when requested, and the out flag follows
                    // it.
                    if (createDataExchangeFile)
                    {
                        CreateDataExchangeFileIfNeeded(WorkflowManager.UIWorkflowStep.OnlineRecorderStarted, draFilePath, null, dictProp);
                        dataExchangeFileCreated = true;
                    }
                    ShowOnlineRecognitionWindow();
                    if(_frmCorrection != null)
                    {
                        try
                        {
                            _frmCorrection.CorrectionViewModel.ShowDicationPropertiesDialog -= ShowDicationPropertiesDialog;
                        }
                        catch
                        {
                        }
                    }
                    // Reloaded from draFilePath, so the code below works on the stored properties
                    // rather than the instance passed in.
                    dictProp = DictContWrapper.getDictationPropertyObject(draFilePath);
                    retVal = _frmOnlineRecognition.FinishReason;
                    try
                    {
                        // Puts back the input volume captured before the session; failures are
                        // ignored.
                        if (activeRecordVolume.HasValue)
                        {
                            SingletonManager.DragonWrapper.SmAudio.GlobalWaveInVolume = activeRecordVolume.Value;
                        }
                    }
                    catch { }
                    try
                    {
                        // Abort saves custom properties only for dictations already in
                        // OnlineDictated state. Every other finish reason saves custom properties,
                        // priority, the property file and the dictation itself.
                        if (retVal == FormFinishReason.Abort)
                        {
                            if (currentDictationState == enDictationState.OnlineDictated)
                            {
                                SaveCustomDictationProperties(dictProp, _dictPropsVM, _displayedProperties);
                            }
                        }
                        else
                        {
                            SaveCustomDictationProperties(dictProp, _dictPropsVM, _displayedProperties);
                            dictProp.Priority = _frmOnlineRecognition.OnlineViewModel.Priority;
                            dictProp.SaveDictationProperties();
                            _frmOnlineRecognition.OnlineViewModel.SaveDictation();
                            // AudioExtract runs the extraction inside a progress dialog through
                            // ExtractProgressForm_SecondPaint. The shared _extract fields carry
                            // the input paths and bring back any error. The target is the .dra
                            // path with a .wav extension, so "x.dra" gives "x.wav" and
                            // "x.wav.rtf". Any failure is logged and shown, and the result becomes
                            // Cancel.
                            if (retVal == FormFinishReason.AudioExtract)
                            {
                                try
                                {
                                    string mainFile = Path.ChangeExtension(draFilePath, "wav");
                                    string rtfFile = mainFile + ".rtf";
                                    if (_frmProgress == null)
                                    {
                                        _frmProgress = new FrmInitSREngine();
                                        _frmProgress.FormText = WLStrings.TEXT_EXTRACTING_TITLE;
                                        _frmProgress.LabelText = WLStrings.TEXT_EXTRACTING_TEXT;
                                    }
                                    _extractAudioDraPath = draFilePath;
                                    _extractRtfPath = rtfFile;
                                    // Cleared so an error left over from an earlier extraction is
                                    // not thrown again.
                                    _extractException = null;
                                    _frmProgress.SecondPaint += ExtractProgressForm_SecondPaint;
                                    _frmProgress.ShowDialog(FormManager.I.TopMostForm);
                                    // Dropped after closing, so the next extraction builds a new
                                    // dialog and subscribes SecondPaint on it.
                                    _frmProgress = null;
                                    if (_extractException != null)
                                    {
                                        throw _extractException;
                                    }
                                    // draFilePath is switched to the .wav only after cleanup
                                    // succeeds, so a failure leaves the caller's .dra path
                                    // unchanged.
                                    dictProp = CleanupAfterExtract(draFilePath, mainFile);
                                    draFilePath = mainFile;

                                }
                                catch (Exception ex)
                                {
                                    Trace.LogError(ex);
                                    retVal = FormFinishReason.Cancel;
                                    MessageBox.Show(FormManager.I.TopMostForm,
                                                    WLStrings.ERROR_DRAGON_SESSION_EXTRACT,
                                                    Strings.ERROR_GENERIC_TITLE,
                                                    MessageBoxButtons.OK,
                                                    MessageBoxIcon.Error);

                                }
                            }
                            dictProp.RecognitionPosition = _frmOnlineRecognition.CursorPosition;
                            // PathChanged triggers an export. If the setting says not to export
                            // automatically, the window's choice is used and, when the user asked
                            // not to be asked again, stored as the default. For Word or RTF only
                            // the folder of that choice is stored.
                            if (retVal == FormFinishReason.PathChanged)
                            {
                                SRFinishExportMode exportMode = UserSettController.QuickAccess.SR_OnlineRecognitionFinishExportAction;
                                string exportPath = UserSettController.QuickAccess.SR_OnlineRecognitionFinishExportPath;
                                if (exportMode == SRFinishExportMode.DoNotAutomaticallyExport)
                                {
                                    exportMode = _frmOnlineRecognition.ExportOption;
                                    exportPath = _frmOnlineRecognition.ExportPath;
                                    if (_frmOnlineRecognition.DoNotShowExportOptionAgain)
                                    {
                                        UserSettController.QuickAccess.SR_OnlineRecognitionFinishExportAction = exportMode;
                                        if (exportMode == SRFinishExportMode.WordFile || exportMode == SRFinishExportMode.RtfFile)
                                        {
                                            UserSettController.QuickAccess.SR_OnlineRecognitionFinishExportPath = Path.GetDirectoryName(exportPath);
                                        }
                                    }
                                }
                                else if (exportMode == SRFinishExportMode.WordFile || exportMode == SRFinishExportMode.RtfFile)
                                {
                                    try
                                    {
                                        string exportFileName = Path.ChangeExtension(Path.ChangeExtension(dictProp.MainDocumentFileName, null), exportMode == SRFinishExportMode.WordFile ? ".doc" : ".rtf");
                                        exportPath = Path.Combine(exportPath, exportFileName);
                                    }
                                    catch { }
                                }
                                ExportHelper.Export(exportMode, _frmOnlineRecognition.RTF, _frmOnlineRecognition.PlainText, exportPath);
                            }
                            // Recomputed from draFilePath, which points to the .wav after a
                            // successful extraction.
                            dictProp.MainDocumentFileName = Path.GetFileName(draFilePath) + ".rtf";
                            dictProp.SaveDictationProperties();
                        }
                    }
                    finally
                    {
                        // Runs even when the saves above throw, writing the window's email option
                        // back to settings only when it changed.
                        if ((int)_frmOnlineRecognition.OnlineViewModel.EmailOption != UserSettController.QuickAccess.SR_Email_Document)
                        {
                            UserSettController.QuickAccess.SR_Email_Document = (int)_frmOnlineRecognition.OnlineViewModel.EmailOption;
                        }
                    }
                }
                else
                {
                    // A ProfileRestoreException is rethrown into the catch below. Other
                    // initialization failures are reported on a pool thread with the helper's
                    // localized message, or DRAGON_CALL_RESET when that message is empty.
                    if (RecognitionHelper.LastException is ProfileRestoreException) throw RecognitionHelper.LastException;
                    ThreadPool.QueueUserWorkItem(ShowErrorWithTroubleshootingLink, string.IsNullOrEmpty(RecognitionHelper.ErrorLocalizedMessage) ? RecognitionErrorStrings.DRAGON_CALL_RESET : RecognitionHelper.ErrorLocalizedMessage);
                }
			}
			catch (Exception exc)
			{
				// DragonCallException is reported through the thread pool, so this method is not
				// blocked by the dialog. Localized exceptions are shown modally after pending
				// messages are pumped. All others are rethrown once the finally block has run.
				if(exc is DragonCallException)
                {
					ThreadPool.QueueUserWorkItem(ShowErrorWithTroubleshootingLink, (exc as DragonCallException).LocalizedMessage);
				}
				else if (exc is SpeechExecLocalizedException)
				{
					Application.DoEvents();
					MessageBox.Show(FormManager.I.TopMostForm, (exc as SpeechExecLocalizedException).LocalizedMessage, Strings.ERROR_GENERIC_TITLE
						, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Runs on every exit from the try block, including the early return for wav
				// profiles. It restores the culture, clears the recognition flags and last error,
				// and unprepares recognition, ignoring DragonCallException. It then discards the
				// window and restores the EOL double-press setting.
				Thread.CurrentThread.CurrentUICulture = tmpCulture;
                RecognitionHelper.IsRecognitionCorrectionVisible = false;
                RecognitionHelper.LastException = null;
                try
                {
                    OnlineRecognizerModel.I.UnprepareRecognition();
                }
                catch (DragonCallException)
                {
                }
                DeinitializeOnlineRecorderWindow();
                PlayRecController.I.PriorityForEOLDoublePress = UserSettController.QuickAccess.SpeechM_EOLDoubleClickForPriority;
            }
            return retVal;
		}

        /// <summary>
        /// Answers the window's request for the application's top-most form, or null when that
        /// object is not a Form.
        /// </summary>
        private static Form _frmOnlineRecognition_ProvideTopMostFormInApplication()
        {
            return FormManager.I.TopMostForm as Form;
        }

        /// <summary>
        /// Detaches every handler attached when the window was created, deinitializes its view
        /// model and drops the reference. Each step is guarded so one failure does not skip the
        /// rest, and nothing happens when no window exists.
        /// </summary>
        private static void DeinitializeOnlineRecorderWindow()
        {
            Trace.LogEnter("WorkflowManager", "DeinitializeOnlineRecorderWindow");
            if (_frmOnlineRecognition != null)
            {
                _frmOnlineRecognition.UnregisterEvents();
                if (_frmOnlineRecognition.OnlineViewModel != null)
                {
                    try
                    {
                        _frmOnlineRecognition.OnlineViewModel.ShowDicationPropertiesDialog -= ShowDicationPropertiesDialog;
                    }
                    catch { }
                    try
                    {
                        _frmOnlineRecognition.OnlineViewModel.EmailDocument -= EmailDocument;
                    }
                    catch { }
                    try
                    {
                        _frmOnlineRecognition.OnlineViewModel.DeInitialize();
                    }
                    catch { }
                }
                try
                {
                    _frmOnlineRecognition.EnableSpeechMikeSupport -= EnableSpeechMikeSupport;
                }
                catch { }
                try
                {
                    _frmOnlineRecognition.DisableSpeechMikeSupport -= DisableSpeechMikeSupport;
                }
                catch { }
                try
                {
                    _frmOnlineRecognition.PreviewCancelDialog -= PreviewCancelDialog;
                }
                catch { }
                try
                {
                    _frmOnlineRecognition.ProvideTopMostFormInApplication -= _frmOnlineRecognition_ProvideTopMostFormInApplication;
                }
                catch { }
                _frmOnlineRecognition = null;
            }
        }

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification="ToDo: the behavior must be specified")]
        internal static void ShowErrorWithTroubleshootingLink(object message)
		{
			Trace.LogEnter("WorkflowManager","ShowErrorWithTroubleshootingLink");
			if (FormManager.I.WLMain.InvokeRequired)
			{
				FormManager.I.WLMain.Invoke(new TemplatedVoidDelegate<object>(WorkflowManager.ShowErrorWithTroubleshootingLink), new object[] { message });
			}
			else
			{
				try
				{
					// The link opens the SR troubleshooting page of the general settings dialog.
					FrmMessageWithLink.ShowErrorWithTroubleshootingLink((string)message, FormManager.I.TopMostForm, () => UserSettController.I.showGeneralSettingsDialog(enGeneralSettingsNode.SR_Troubleshooting));
				}
				catch (Exception exception)
				{
					Trace.LogError(exception);
				}
			}
		}
	}
}
