using Zentevik.GALNENIA.SpeechExec.Analytics;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.Audio;
using Zentevik.GALNENIA.SpeechExec.Common.Audio.SupportedFormats;
using Zentevik.GALNENIA.SpeechExec.Common.Comm;
using Zentevik.GALNENIA.SpeechExec.Common.DataExchangeFileAppendParameters;
using Zentevik.GALNENIA.SpeechExec.Common.DictationProperty;
using Zentevik.GALNENIA.SpeechExec.Common.DS2File;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Common.Store;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Core.UI;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Dictation;
using Zentevik.GALNENIA.SpeechExec.Dictation.Exceptions;
using Zentevik.GALNENIA.SpeechExec.DictPropUI;
using Zentevik.GALNENIA.SpeechExec.LogHelper;
using Zentevik.GALNENIA.SpeechExec.PropertyInterface.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Enums;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.Shared.Exceptions;
using Zentevik.GALNENIA.SpeechExec.SR;
using Zentevik.GALNENIA.SpeechExec.UICommon.Enums;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using SpExec.WebDrive.Client;
using SpExec.WebDrive.Client.Activation;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.ViewModels.SingleDictationOperations;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Workflow
{
    public static partial class WorkflowManager
    {
        #region Methods

        /// <summary>
        /// Creates a new dictation with recording, then displays the dictation properties window
        /// </summary>
        /// <returns>
        /// Reason for finish
        /// </returns>
        /// <remarks></remarks>
        private static enDictationState createNewDictationInner(bool withRecognition, BarcodeScanArgs barcodeScanArgs)
        {
            Trace.LogEnter("WorkflowManager", "createNewDictationInner", "{0}", withRecognition);

            // Assigned on every path that returns it: the final dictation state, or stateError on
            // any cancel or failure.
            enDictationState enNewDictationState;

            // DisplaySpeechOneRecStbyWarningIfNeeded can set the cancel flag, so the flag is
            // cleared first and then checked right after the call.
            m_bNewDictCanceled = false;

            DisplaySpeechOneRecStbyWarningIfNeeded();

            if (m_bNewDictCanceled)
            {
                return enDictationState.stateError;
            }

            // Remember whether we shall do a Web-driven dictation or a local one
            bool? bWebDriveDictationNotLocalFolderType = DetermineTargetLocationType(withRecognition, true);
            // An SR dictation is refused while any recognition type other than NONE is active. A
            // null location type also ends here, so the later .Value calls on
            // bWebDriveDictationNotLocalFolderType cannot throw.
            if ((withRecognition && Recognition.Helpers.SingletonManager.DragonEnvironment.RecognitionType != Recognition.RecognitionType.NONE) || bWebDriveDictationNotLocalFolderType == null)
            {
                return enDictationState.stateError;
            }
            _processingFileInfo.IsWebDrivenDictation = bWebDriveDictationNotLocalFolderType.Value;
            _processingFileInfo.IsSrDictation = withRecognition;

            string sMainDictationFileNameForRecordedFileNameList = null;
            string sAddDictationFileNameForRecordedFileNameList = null;

            m_sTmpDictXMLFullFileSpec = ""; // Full file specifier of XML file, e.g. "c:\abc\filename.wav.xml"
            string sNewDictationFullFileSpec = "";
            // The cancel flag is set to true on purpose. Any early return or exception from here
            // on leaves it true, so the finally block deletes the temp audio and XML and gives
            // back the file counter. Only an accepted property dialog or a finished recording
            // clears it.
            m_bNewDictCanceled = true;
            m_bNewDictSuspended = false;
            m_bExistingDictPriorityClicked = m_bNewDictPriorityClicked = false;
            m_collScannedPropertyIDs.Clear();
            PlayRecController.I.clearStatusLabel();

            _startOfflineQueueAfterItemAdded = false;
            _lastDictFinishOption = null;

            ErrorRecoveryHelper.clearLastFileInfo();

            // Set only once a DigitalRecorderStarted data exchange file has been written, or when
            // online recognition reports that one is due. The finally block then writes the
            // matching "finished" step on every exit, including errors.
            bool bDataExchangeFileNeedsToBeCreatedInFinally = false;

            // Everything up to the final return runs under m_SyncRoot. The m_ and _ fields reset
            // above are shared with event handlers and other workflow paths, and this keeps a
            // second new dictation from mixing with this one.
            lock (m_SyncRoot)
            {
                try
                {
                    // We can't use the WORKAREA folder anymore, and we never used the MYDICTATION or MYDOCUMENTS folders
                    bool bUseTempFolder = UserSettController.QuickAccess.PR_UseTempPathForDictationEnabled;
                    string sTargetPathForNewDictation = "";
                    FolderType enFolderType = bUseTempFolder ? FolderType.TEMP_FOLDER : FolderType.AUTH_SUSPENDED_FOLDER;

                    // If the Temp folder shall not be used for new dictations, and we want to work Web-driven, write the dictation to the "LocalWork" folder
                    if (enFolderType == FolderType.AUTH_SUSPENDED_FOLDER)
                    {
                        // The folder order is: Authors Suspended (or Temp, by setting), then
                        // LocalWork if that is not writable, then Temp if LocalWork is not
                        // writable. The blocks run one after another, so a change made in one
                        // block is picked up by the next.
                        sTargetPathForNewDictation = UserSettController.QuickAccess.GetAppropriateFolderPathForDictation(bWebDriveDictationNotLocalFolderType.Value, FolderType.AUTH_SUSPENDED_FOLDER);

                        if (!DirectoryHelper.directoryWritable(sTargetPathForNewDictation))
                        {
                            // Recording to the Authors Suspended folder does not work --> Let's write to the WorkArea folder, maybe that works
                            // New April 2014
                            enFolderType = FolderType.LOCAL_WORK_FOLDER;
                            sTargetPathForNewDictation = UserSettController.QuickAccess.USER_LOCALWORK_PATH;
                        }
                    }

                    if (enFolderType == FolderType.LOCAL_WORK_FOLDER)
                    {
                        sTargetPathForNewDictation = UserSettController.QuickAccess.USER_LOCALWORK_PATH;

                        if (!DirectoryHelper.directoryWritable(sTargetPathForNewDictation))
                        {
                            // Recording to the WorkArea folder does not work --> Let's write to the Temp folder, maybe that works
                            // New April 2014
                            enFolderType = FolderType.TEMP_FOLDER;
                            sTargetPathForNewDictation = UserSettController.QuickAccess.USER_TEMP_PATH;
                        }
                    }

                    if (enFolderType == FolderType.TEMP_FOLDER)
                    {
                        sTargetPathForNewDictation = UserSettController.QuickAccess.USER_TEMP_PATH;
                    }

                    // This is the last check after the fallbacks. Only the error message is shown
                    // here, and the cancel flag is still true, so the finally block runs its
                    // cleanup.
                    if (!DirectoryHelper.directoryWritable(sTargetPathForNewDictation))
                    {
                        displayTempFolderNotAvailableError(sTargetPathForNewDictation);
                        return enDictationState.stateError;
                    }

                    // until buffer Recording is implemented, FILENAME Structure not neccessary for recording
                    WAVEFORMATEX stWaveFormatEx = UserSettController.QuickAccess.NewDict_WAVAudioFormatBinary.WaveFormatEX;
                    // In DSS mode a QualityPlay format is downgraded to StandardPlay before
                    // recording. For example, a QualityPlay setting still produces a StandardPlay
                    // file here.
                    if (UserSettController.QuickAccess.Dict_ModeDSS)
                    {
                        if (SupportedAudioFormats.isQualityPlay(stWaveFormatEx))
                        {
                            stWaveFormatEx = SupportedAudioFormats.STANDARDPLAY.WaveFormatEx; // DSS does not support QUALITYPLAY
                        }
                    }

                    // Only a trick:  We want to get the extension to calculate the NewDictationFileName, so we generate one.
                    // We do not use DS2 directly here, because we want to have a SpeechControl-compatible filename
                    string sDefaultExtension = withRecognition ? "dra" : AudioFormatHelper.getFileExtensionByAudioFormat(stWaveFormatEx).ToLower();

                    string tmpTempDictationFileName = "";
                    string tmpTempDictationName = "";

                    // Try some times for the unlikely case that a dictation with the same name already exists, should work in the second try
                    for (int counter = 1; counter < 10; counter++)
                    {
                        tmpTempDictationFileName = generateTempDictationName(sDefaultExtension, false);

                        // Get name w/o extension
                        tmpTempDictationName = DirectoryHelper.getFileNameWithoutExtension(tmpTempDictationFileName);  // cut ".dss / .ds2 / wav"

                        // The XML spec is built by plain concatenation, so
                        // sTargetPathForNewDictation must already end with a path separator.
                        m_sTmpDictXMLFullFileSpec = sTargetPathForNewDictation + tmpTempDictationFileName;

                        UserSettController.I.increaseFileCounter();
                        if (DirectoryHelper.CommonFastFileExists(m_sTmpDictXMLFullFileSpec) == false)
                        {
                            break;
                        }

                        // Reset so that a failed final try leaves no name of an existing file
                        // behind. Otherwise the cancel path in finally could delete that existing
                        // file.
                        m_sTmpDictXMLFullFileSpec = tmpTempDictationFileName = "";
                    }

                    DirectoryHelper.validateUNCPathWithEx(m_sTmpDictXMLFullFileSpec);

                    // create a Dictation XML file with the default data
                    createDictationXML(m_sTmpDictXMLFullFileSpec);
                    // Read before the Worklist is brought forward, so the recorder can later
                    // restore how the window looked before recording.
                    bool bMainWindowVisibleBeforeRecStart = !WorklistMainClass.I.NormalMainForm.MinimizedOrInvisible;

                    // show Worklist
                    FormManager.I.WLMain.activateWindow(true);

                    if (needToDisplayDictPropDlg(DictContWrapper.getDictationPropertyObject(m_sTmpDictXMLFullFileSpec), true, true, enDictationState.DR_RECORDING))
                    {
                        try
                        {
                            // While the start dialog is open, a record click on the SpeechMike
                            // counts as accepting the dialog. The finally block makes sure this
                            // mode never outlives the dialog.
                            PlayRecController.I.NextSpeechMikeRecordClickAcceptsDictPropDlg = true;

                            displayDictPropDlg(m_sTmpDictXMLFullFileSpec, onNewDictBeginPropDlgButtonClick, false, WLStrings.BUTTON_CAPTION_CONTINUE_ON_DICTPROP, false);
                        }
                        finally
                        {
                            PlayRecController.I.NextSpeechMikeRecordClickAcceptsDictPropDlg = false;
                        }

                        // changed properties are saved by clicking OK button...
                        if (m_bNewDictCanceled == false)
                        {
                            DictContWrapper.DictPropUI.SaveDictationProperties();
                        }
                    }
                    else
                    {
                        m_bNewDictCanceled = false;
                    }

                    if (m_bNewDictCanceled)
                    {
                        ErrorRecoveryHelper.clearLastFileInfo();

                        return enDictationState.stateError;
                    }

                    // Removing the last extension from "x.wav.xml" gives the audio file spec
                    // "x.wav". The XML and audio files therefore always share a base name.
                    sNewDictationFullFileSpec = DirectoryHelper.getFullFileNameWithoutExtension(m_sTmpDictXMLFullFileSpec);
                    string sNewDictationSpecialInstrFullFileSpec = createSpecInstrFileNameFromDictFileName(sNewDictationFullFileSpec);

                    Trace.Log($"Creating new audio file: {sNewDictationFullFileSpec}");

                    string sDssPassword = "";
                    // A new DS2 recording is encrypted only when both DSS Pro encryption settings
                    // are on. The password comes from the author's settings, and the user is asked
                    // only if none is stored.
                    if (    Path.GetExtension(sNewDictationFullFileSpec).ToLower() == ".ds2"
                         && UserSettController.QuickAccess.Encr_UseDssProEncryptionWhenRecordingNewDss   // 74722
                         && UserSettController.QuickAccess.Dict_ModeDSSPro)   // 39358
                    {
                        sDssPassword = UserSettController.I.getActivePasswordFromSettings(EncryptionHelper.getAuthorNameForDictFile(sNewDictationFullFileSpec));
                        if (sDssPassword == null || sDssPassword == "")
                        {
                            sDssPassword = EncryptionHelper.askForPassword(WLStrings.FORM_TITLE_ENTER_ENCR_PASSWORD + " - " +
                                                                           DirectoryHelper.getFileName(sNewDictationFullFileSpec),
                                                                           UserSettController.QuickAccess.Encr_UseAuthorProfilePwd
                                                                           ? WLStrings.TEXT_AUTHOR_PROFILE_PASSWORD_EXPLANATION
                                                                           : "", true, true);     // 158042 Also display cancel button
                            // The password prompt has a cancel button. Null means cancel, while an
                            // empty string is passed on unchanged.
                            if (sDssPassword == null)       // The user pressed the cancel button
                            {
                                m_bNewDictCanceled = true;
                                ErrorRecoveryHelper.clearLastFileInfo();

                                return enDictationState.stateError;
                            }
                        }
                    }

                    try
                    {
                        // For SR dictations no audio file is created here; recognition creates its
                        // own file later, during StartContinueOnlineRecognition.
                        if (withRecognition == false)
                        {
                            PlayRecController.I.createNewDictationFile(sNewDictationFullFileSpec, stWaveFormatEx, sDssPassword);
                        }
                    }
                    catch (Exception e)
                    {
                        ErrorHelper.ShowErrorMessage(e);
                        return enDictationState.stateError;
                    }

                    // Both names start as the recorded file. The "add" name is updated later after
                    // conversion, copying or renaming, and the "main" name is updated only by
                    // encryption. The finished data exchange step receives both.
                    sMainDictationFileNameForRecordedFileNameList = sAddDictationFileNameForRecordedFileNameList = sNewDictationFullFileSpec;

                    if (withRecognition == false)
                    {
                        CreateDataExchangeFileIfNeeded(UIWorkflowStep.DigitalRecorderStarted, sMainDictationFileNameForRecordedFileNameList, null, null);
                        bDataExchangeFileNeedsToBeCreatedInFinally = true;
                    }

                    // Set back to true for the recording phase. Only a completed recording or a
                    // non-cancel SR finish reason clears it.
                    m_bNewDictCanceled = true;

                    FormFinishReason enSRFinishReason = FormFinishReason.UNKNOWN;
                    PlayRecResult stRecResult = null;
                    bool bDictFinishedWithoutStartingAQueueManually = false;

                    // The recorder events are registered just for this recording, and the finally
                    // block below always unregisters them, even when recording throws.
                    registerNewDictationRecorderEvents();

                    try
                    {
                        // The file is recorded as "in progress" for error recovery, so a crash
                        // during recording can be detected. Every exit clears it again.
                        ErrorRecoveryHelper.storeLastFileInfo(sNewDictationFullFileSpec, "");

                        if (withRecognition)
                        {
                            IDictationProperty tmpDictationProperty = null;
                            // This call may change the file spec and decides on its own whether
                            // the data exchange file is due in finally.
                            enSRFinishReason = StartContinueOnlineRecognition(ref sNewDictationFullFileSpec, ref tmpDictationProperty, false, PlayRecController.I.NewDictRecordingState, false, true, out bDataExchangeFileNeedsToBeCreatedInFinally);

                            // NOW we can set that the dictation did not need to be cancelled
                            m_bNewDictCanceled = false;
                            m_bNewDictSuspended = false;
                            bDictFinishedWithoutStartingAQueueManually = false;

                            // A FormFinishReason.PROBLEM finish leaves both flags false, so the
                            // dictation continues and is later saved as SR suspended rather than
                            // lost.
                            switch (enSRFinishReason)
                            {
                                case FormFinishReason.HIDDEN:
                                    bDictFinishedWithoutStartingAQueueManually = true;      // Finish button
                                    break;
                                case FormFinishReason.SUSPENDED:
                                    m_bNewDictSuspended = true;
                                    break;
                                case FormFinishReason.CLOSED:
                                case FormFinishReason.UNKNOWN:
                                    m_bNewDictCanceled = true;
                                    break;
                            }
                        }
                        else
                        {
                            PlayRecStartingInfo stRecStartingInfo = new PlayRecStartingInfo(); // NOT withRecognition
                            stRecStartingInfo.DictationFileSpec = sNewDictationFullFileSpec;
                            stRecStartingInfo.DSSPassword = sDssPassword;
                            string sNewDictationFileExtension = System.IO.Path.GetExtension(sNewDictationFullFileSpec);
                            if (sNewDictationFileExtension == ".wav" || sNewDictationFileExtension == ".dss" || sNewDictationFileExtension == ".ds2")
                            {
                                stRecStartingInfo.SpecialInstructionFileSpec = sNewDictationSpecialInstrFullFileSpec;
                            }
                            stRecStartingInfo.NewDictationRecordingState = PlayRecController.I.NewDictRecordingState;
                            stRecStartingInfo.WLWindowVisibleBeforeRecStart = bMainWindowVisibleBeforeRecStart;
                            stRecStartingInfo.BarcodeScanArgs = barcodeScanArgs;
                            stRecStartingInfo.DictationProperty = DictContWrapper.getDictationPropertyObject(sNewDictationFullFileSpec);

                            PlayRecController.I.UpdateHotkeys(UserSettController.I.getAllHotkeyItems());

                            // This blocks until recording ends. The recorder events set
                            // m_bNewDictCanceled and m_bNewDictSuspended, and those flags are read
                            // right after.
                            stRecResult = PlayRecController.I.recordFile(stRecStartingInfo);

                            System.Console.WriteLine("after RECORD");
                        }
                    }
                    catch (ExAudioComException ex)
                    {
                        m_bNewDictCanceled = true;
                        ErrorHelper.ShowErrorMessage(ex);
                        return enDictationState.stateError;
                    }
                    finally
                    {
                        unregisterNewDictationRecorderEvents();
                    }

                    // A cancel detected here leaves the temp files to the finally block.
                    if (m_bNewDictCanceled)
                    {
                        ErrorRecoveryHelper.clearLastFileInfo();

                        return enDictationState.stateError;     // New Oct 2002: Recording can be cancelled (must be after the function protocol control, clears the protocol flag)
                    }

                    // The XML is refreshed from the recorded audio, including its length, before
                    // any property is changed, so later property reads see the recorded data.
                    updateXMLFromSoundFile(m_sTmpDictXMLFullFileSpec, sNewDictationFullFileSpec, true, stRecResult);

                    // now mark it as a Digital, SR or Sony Dictation
                    IDictationProperty tmpDictationPropertyForSetting;

                    tmpDictationPropertyForSetting = DictContWrapper.getDictationPropertyObject(sNewDictationFullFileSpec);
                    tmpDictationPropertyForSetting.RecordedWith = withRecognition ? RecordingSource.SR : RecordingSource.REALTIME;
                    tmpDictationPropertyForSetting.SaveDictationProperties();

                    // Now by default we save Dictations recorded with SpeechExec SpeechMikes as "Transcribed"
                    // We MUST NOT overwrite the state Unknown with this, otherwise Unknown will never show up anymore
                    enNewDictationState = m_bNewDictSuspended ? enDictationState.stateSuspended : enDictationState.stateTranscribed;

                    // New Oct 2006 We set the state here first even if dictation is finished, because it may also happen that the Dictprop dialog is cancelled;
                    // However, after that we also set this different at the final OK of DictProp, and when changing the state of multiple dictations

                    if (withRecognition)
                    {
                        switch (enSRFinishReason)
                        {
                            case FormFinishReason.HIDDEN:
                                // Finished
                                enNewDictationState = enDictationState.stateSRComplete;

                                // 46252 Assum if the SR dictation has finished that we did transcibe  (should also be ok for normal dictations)
                                IDictationProperty tmpSrCompleteProperty = DictContWrapper.getDictationPropertyObject( sNewDictationFullFileSpec );
                                tmpSrCompleteProperty.Transcriptionist = SpeechExecEnvironment.I.UserName;
                                tmpSrCompleteProperty.SaveDictationProperties();
                                break;
                            case FormFinishReason.SUSPENDED:
                                // Suspended
                                enNewDictationState = enDictationState.stateSuspended;
                                break;
                            case FormFinishReason.PROBLEM:
                                // We shall NEVER set the dictation to "Unknown", because then no SR operations are available anymore, finally set it to "Suspended" what SR started with
                                enNewDictationState = enDictationState.stateSRSuspended;
                                break;
                        }
                    }

                    // Oct 2006: Calling DictPropUI.showDictationOperations() (happens only when action is called via toolbar or main menu button)
                    // sets the dictation state with information taken from showDictationOperations() GUI
                    // when this returns, we have to set back the state with data taken here! Yess, ugly.
                    IDictationProperty tmpDictationPropertyNEW;
                    tmpDictationPropertyNEW = null;
                    tmpDictationPropertyNEW = DictContWrapper.getDictationPropertyObject(sNewDictationFullFileSpec);

                    // A template is added only to Transcribed digital dictations that do not yet
                    // have a main document, so an existing document is never replaced.
                    if (enNewDictationState == enDictationState.stateTranscribed && UserSettController.QuickAccess.Rules_EnableTemplates && string.IsNullOrEmpty(tmpDictationPropertyNEW.MainDocumentFileName))
                    {
                        bool? bEncrypt = AddTemplateToDigitalDictation(sNewDictationFullFileSpec, tmpDictationPropertyNEW, false);

                        if (bEncrypt != null && bEncrypt.Value == true && tmpDictationPropertyNEW.Encrypted == true)
                        {
                            // when enabling templates, a dictation accompanying document is not encrypted
                            string sTextFileName = Path.Combine(Path.GetDirectoryName(sNewDictationFullFileSpec), tmpDictationPropertyNEW.MainDocumentFileName);
                            // The accompanying document is encrypted with the same password as the
                            // audio. When no password was used, sDssPassword is the empty string.
                            DictContWrapper.DictFileMan.EncryptFileWithSpeechExecEncryption(sTextFileName, FrmPwdDlg.EncryptionObject.DecryptString(sDssPassword));
                        }
                    }

                    // Now change state depending on last settings of DictProps GUI
                    if (enNewDictationState == enDictationState.stateTranscribed || enNewDictationState == enDictationState.stateSRSuspended)
                    {
                        if (UserSettController.QuickAccess.AutoConv_AtFinishAutoConvEnabled && !withRecognition)
                        {
                            // Now, at dictation END, we can possibly convert the file (all silences and recorded with QualityPlay were removed on the fly)
                            if (!((_lastDictFinishOption is DictFinishOption dictFinishOption) && dictFinishOption == DictFinishOption.ADD_TO_SR_QUEUE)) // skip convert if added to queue
                            {
                                try
                                {
                                    NameValueCollection converted = ConvertHelper.convertDictations( new string[] { sNewDictationFullFileSpec }, true, true, UserSettController.QuickAccess.AutoConv_AtFinishWAVAudioFormatBinary, false, enWebDriveSynchronizationMode.Off );
                                    // A conversion counts as a change only if the path differs,
                                    // ignoring case. The XML spec then follows the new audio file,
                                    // because the XML is always the audio spec plus ".xml".
                                    if (converted != null && converted.Count != 0 && converted[ 0 ].ToLower() != sNewDictationFullFileSpec.ToLower())
                                    {
                                        // Success! Change full file name and Set the final variable to be used, and de facto remove the OLD file from the worklist, and replace it with the new one
                                        sNewDictationFullFileSpec = converted[ 0 ];

                                        sAddDictationFileNameForRecordedFileNameList = sNewDictationFullFileSpec;
                                        m_sTmpDictXMLFullFileSpec = sNewDictationFullFileSpec + ".xml";
                                    }
                                }
                                catch( Exception convertException ) // Autoconvert failed, we continue with original file
                                {
                                    Trace.PublishException( convertException );
                                    FormManager.MsgBox( WLStrings.MESSAGE_ERROR_WHEN_CONVERTING_DICT, SpExec.Core.UI.Resources.Strings.ERROR_GENERIC_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error );
                                }
                            }
                        }
                    }

                    // Oct 2006: Calling the DictProp GUI only at the END, may stick the dictation to Transcribe, only if GUI is called later
                    if (needToDisplayDictPropDlg(DictContWrapper.getDictationPropertyObject(sNewDictationFullFileSpec), true, true, enNewDictationState))
                    {
                        displayDictPropDlg(sNewDictationFullFileSpec, onNewDictEndPropDlgButtonClick);

                        if (DictContWrapper.DictPropUI.DialogCanceled == false)
                        {
                            DictContWrapper.DictPropUI.SaveDictationProperties();
                        }
                    }

                    // New 02-2015 Apply optionally the value for all properties, that we have saved before when the DictPropDialog was closed
                    StorePropertyController.I.SaveEditablePropertiesIfEnabled(DictContWrapper.getDictationPropertyObject(sNewDictationFullFileSpec));

                    string sDssPasswordTempUsedToEncryptBeforeMoving = "";

                    // DS2 files already encrypted at recording are not encrypted again. Other
                    // files are encrypted by policy, but not when they go to the SR queue or to
                    // e-mail or FTP delivery.
                    if (sDefaultExtension != "ds2" ||
                        UserSettController.QuickAccess.Encr_UseDssProEncryptionWhenRecordingNewDss == false)
                    {
                        if (    UserSettController.QuickAccess.Encr_EncryptAllSuspendedFinishedAuth
                             || (    enNewDictationState == enDictationState.stateTranscribed
                                  && UserSettController.QuickAccess.Encr_EncryptSentByMailFtpAuth
                                  && (DeliveryController.IsDictFinishDelEmailAvailable || DeliveryController.IsDictFinishDelFTPAvailable)))
                        {
                            // Mar 2012: Only encrypt when the option was not "Start SR queue" in the SR queue popup
                            if (_lastDictFinishOption == null || (_lastDictFinishOption != DictFinishOption.ADD_TO_SR_QUEUE && _lastDictFinishOption != DictFinishOption.DELIVER_WITH_EMAIL && _lastDictFinishOption != DictFinishOption.DELIVER_WITH_FTP))
                            {
                                string sDictationFileNameEncrBeforeMoving = EncryptionHelper.encryptDictationByAuthor(sNewDictationFullFileSpec, EncryptionHelper.enUseTmpPassword.YES);
                                // The temporary password is kept only in this local, for
                                // archiving, and is then cleared from EncryptionHelper at once.
                                sDssPasswordTempUsedToEncryptBeforeMoving = EncryptionHelper.TempPassword;
                                EncryptionHelper.clearTempPassword();
                                // An empty result means encryption produced no new file, and the
                                // current name is kept.
                                sNewDictationFullFileSpec = sDictationFileNameEncrBeforeMoving != "" ? sDictationFileNameEncrBeforeMoving : sNewDictationFullFileSpec;

                                sMainDictationFileNameForRecordedFileNameList = sAddDictationFileNameForRecordedFileNameList = sNewDictationFullFileSpec;
                            }
                        }
                    }

                    // Move the new dictation from temporary work area/AuthAudioSusp folder to another folder, while preserving full path

                    // Determine destination folder  (yes we do this a second time)
                    string sNewTargetFolderPath = "";

                    // Finish is the default target. Suspended dictations go to the Suspended
                    // folder only if the policy asks for it. A finish without queue goes to the
                    // archive and overrides both.
                    FolderType enDictFinishTargetFolderType = FolderType.AUTH_FINISH_FOLDER;     // Authors Finish by default

                    if (m_bNewDictSuspended && UserSettController.QuickAccess.Dict_MoveSuspDictToDictSuspFolder)
                    {
                        // Authors Suspended folder required by policy
                        enDictFinishTargetFolderType = FolderType.AUTH_SUSPENDED_FOLDER;
                    }

                    if (bDictFinishedWithoutStartingAQueueManually)      // Instead of Authors Finished take archive folder
                    {
                        enDictFinishTargetFolderType = FolderType.AUTH_ARCHIVE_FOLDER;
                    }

                    sNewTargetFolderPath = DirectoryHelper.resolvePath(UserSettController.QuickAccess.GetAppropriateFolderPathForDictation(bWebDriveDictationNotLocalFolderType.Value, enDictFinishTargetFolderType));

                    // The archive target is replaced by today's dated subfolder, which is created
                    // here if needed.
                    if (enDictFinishTargetFolderType == FolderType.AUTH_ARCHIVE_FOLDER)
                    {
                        // Create Archive Subfolder: YEAR / Month / Day
                        sNewTargetFolderPath = ArchiveHelper.createTodaysArchiveFolder(bWebDriveDictationNotLocalFolderType.Value);
                    }

                    // Author-profile and property-based subfolders apply to normal finished
                    // dictations, or to any dictation when suspended ones are not moved to their
                    // own folder.
                    if ((m_bNewDictSuspended == false && enDictFinishTargetFolderType == FolderType.AUTH_FINISH_FOLDER) ||
                        UserSettController.QuickAccess.Dict_MoveSuspDictToDictSuspFolder == false)
                    {
                        // Check whether we have to sort into author folders
                        IDictationProperty tmpDictationPropertyForFileCopy = DictContWrapper.getDictationPropertyObject(sNewDictationFullFileSpec);

                        // For Web/Company-driven dictations, we do not want to move the dictation to author folders, since that is currently still worklist-only functionality
                        if (tmpDictationPropertyForFileCopy.Author != null && tmpDictationPropertyForFileCopy.Author != "" && bWebDriveDictationNotLocalFolderType == false)
                        {
                            // Check whether we have to sort into templates, depending on active author and template rule
                            string sDestinationFolderFromAuthorProfile = UserSettController.I.getDestinationFolderFromAuthorProfile(tmpDictationPropertyForFileCopy.Author);

                            if (sDestinationFolderFromAuthorProfile != "")
                            {
                                sNewTargetFolderPath = DPMAutoDownloadHelper.determineFolder(sDestinationFolderFromAuthorProfile, sNewTargetFolderPath);
                            }
                        }

                        // If so, should the XML attributes determine a sub folder?
                        sNewTargetFolderPath = getAndCreatePropertyBasedSubFolder(sNewTargetFolderPath, tmpDictationPropertyForFileCopy);
                    }

                    // Store whether the destination folder was the archive folder
                    bool bCreateArchiveDocument = enDictFinishTargetFolderType == FolderType.AUTH_ARCHIVE_FOLDER;

                    // 209864 The Archive directory was unwriteable, then created report was also invisible in folder tree. 
                    if (!DirectoryHelper.directoryWritable(sNewTargetFolderPath))
                    {
                        enDictFinishTargetFolderType = FolderType.LOCAL_WORK_FOLDER;
                        sNewTargetFolderPath = UserSettController.QuickAccess.USER_LOCALWORK_PATH;
                    }

                    // 20813 archive invisible
                    if (enDictFinishTargetFolderType == FolderType.AUTH_ARCHIVE_FOLDER)
                    {
                        Common.SystemSettings.SettingItems.FolderItem folderItem = null;
                        bool isArchiveVisibleInFolderTree = false;
                        // Now we check if Archive really shows up.
                        if (!bWebDriveDictationNotLocalFolderType == true)
                        {
                            folderItem = UserSettController.I.getFolderItem(FolderType.AUTH_ARCHIVE_FOLDER);
                            isArchiveVisibleInFolderTree = folderItem.Visible;
                        }
                        else
                        { //Company Archive
                            try
                            {
                                isArchiveVisibleInFolderTree = Core.ObjectFactory.GetInstance<WebDriveSettingsController>().GetSELiveFolderVisibility(WebDriveFolderTypes.Archive);
                            }
                            catch
                            {
                                isArchiveVisibleInFolderTree = false;
                            }
                        }
                        // folderItem is set only on the local branch, and the Yes branch uses it
                        // only there. A failure while reading web visibility counts as "not
                        // visible". The user can switch the warning off with the checkbox.
                        if (!isArchiveVisibleInFolderTree && UserSettController.QuickAccess.WL_DisplayArchiveFolderVisibilityWarning)
                        {
                            UICommon.Forms.FrmMessageWithDisableChk frmMessage = new UICommon.Forms.FrmMessageWithDisableChk();
                            frmMessage.CheckBoxText = WLStrings.TEXT_DO_NOT_SHOW_THIS_WARNING_AGAIN;
                            frmMessage.Title = WLStrings.MESSAGE_ARCHIVE_FOLDER_NOT_VISIBLE_CAPTION;
                            frmMessage.MessageBoxButtons = MessageBoxButtons.YesNo;
                            frmMessage.Message = string.Format(WLStrings.MESSAGE_DICTATION_MOVED_TO_ARCHIVE_SHALL_ARCHIVE_BE_DISPLAYED, Path.GetFileName(sNewDictationFullFileSpec));
                            frmMessage.Icon = System.Drawing.SystemIcons.Question;
                            if (DialogResult.Yes == frmMessage.ShowDialog())
                            {
                                if (!bWebDriveDictationNotLocalFolderType.Value)
                                {
                                    folderItem.Visible = true;
                                    UserSettController.I.setFolderItem(folderItem);
                                }
                                else
                                { //Company Archive
                                    try
                                    {
                                        Core.ObjectFactory.GetInstance<WebDriveSettingsController>().SetSELiveFolderVisibility(WebDriveFolderTypes.Archive, true);
                                    }
                                    catch
                                    { }
                                }
                            }
                            UserSettController.QuickAccess.WL_DisplayArchiveFolderVisibilityWarning = !frmMessage.CheckBoxChecked;
                        }
                    }

                    // Check wether we have to Archive the Document AFTER having written the file to its destination folder, and just before instantly hide it by Archive auto policy policy
                    if (bCreateArchiveDocument == true)
                    {
                        // Archiving receives the temporary encryption password, or an empty string
                        // if the file was not encrypted before moving.
                        ArchiveHelper.ArchiveDocument(sNewDictationFullFileSpec, sDssPasswordTempUsedToEncryptBeforeMoving);
                    }

                    string sTargetFileFullSpec = sNewDictationFullFileSpec;

                    // The file is only moved when the target folder type differs from the one it
                    // was recorded into. Otherwise the file stays where it is.
                    if (enDictFinishTargetFolderType != enFolderType)
                    {
                        // tmpTempDictationName has no extension, so this full spec rarely equals
                        // the source. In practice a copy is then made whenever the folder type
                        // changes.
                        sTargetFileFullSpec = Path.Combine(sNewTargetFolderPath, tmpTempDictationName);
                        // Check wether the directory name was changed during creation
                        if (sTargetFileFullSpec.ToLower() != sNewDictationFullFileSpec.ToLower())
                        {
                            // Directory name changed, copy file to new folder
                            FileOperationResult stResult = copyFile(sNewDictationFullFileSpec, sNewTargetFolderPath, true, true, Forms.FileOpDialogs.enFileOpDialogResult.NO, false);
                            if (stResult.OperationHappened)
                            {
                                sTargetFileFullSpec = stResult.DestinationFileInfo.FullName;
                                sAddDictationFileNameForRecordedFileNameList = sTargetFileFullSpec;
                            }
                            else
                            {
                                // Problem copying or taking it from the temp folder  => we have to cancel at this point!
                                return enDictationState.stateError;
                            }
                        }
                    }

                    bool bIsWebDrivePath = Core.ObjectFactory.GetInstance<WebDriveUtility>().IsWebDrivePath( sTargetFileFullSpec );

                    string sActiveAuthorProfileName = UserSettController.QuickAccess.Rules_ActiveAuthorProfileName;

                    // Dictation was recorded - finished - now save what is required
                    // "SRFinish" option without add to queue otherwise we set it to Unknown
                    enNewDictationState = GetFinalDictationState( enNewDictationState );
                    // A finish without queue always stores SR complete on the file. The returned
                    // state still comes from GetFinalDictationState.
                    setDictationState(sTargetFileFullSpec, 
                                        bDictFinishedWithoutStartingAQueueManually ? enDictationState.stateSRComplete : enNewDictationState, 
                                        true,
                                        sActiveAuthorProfileName, false);

                    // check for auto rename
                    FileOperationResult tmpResult = null;

                    // Renaming by properties happens only for finished-type states, and for SR
                    // complete only when this was an SR dictation.
                    if (    enNewDictationState == enDictationState.stateTranscribed
                        ||  enNewDictationState == enDictationState.stateSRSuspended
                        ||  enNewDictationState == enDictationState.stateArchived
                        ||  enNewDictationState == enDictationState.stateReadyForDeliver
                        ||  ((enNewDictationState == enDictationState.stateSRComplete) && withRecognition))
                    {
                        tmpResult = RenameByDictPropsHelper.I.renameByDictProps(sTargetFileFullSpec);
                        if (tmpResult.OperationHappened)
                        {
                            // Change destination filename
                            sTargetFileFullSpec = tmpResult.DestinationFileInfo.FullName;
                            sAddDictationFileNameForRecordedFileNameList = sTargetFileFullSpec;
                        }
                    }

                    try
                    {
                        // Telemetry is sent only for a finished dictation: an SR finish via the
                        // Finish button, or a non-suspended recording. A telemetry failure is only
                        // logged.
                        if (withRecognition ? enSRFinishReason == FormFinishReason.HIDDEN : !m_bNewDictSuspended)
                        {
                            SEProTelemetryArguments telemetryArguments = SEProTelemetryHelper.GetTelemetryArguments(sTargetFileFullSpec, tmpDictationPropertyForSetting.DictationLength, tmpDictationPropertyForSetting.Encrypted, withRecognition);
                            SEProTelemetryDictationType telemetryDictationType = withRecognition ? SEProTelemetryDictationType.SRDragonNaturallySpeaking : SEProTelemetryDictationType.ClassicRecording;

                            SEProTelemetry.TrackEvent(SEProTelemetryHelper.SEProTelemetryEvent_TranscriptionFinished,
                                                      new (string, object)[]
                                                      {
                                                          ("dictationType", telemetryDictationType.ToString()),
                                                          ("fileExtension", telemetryArguments.FileExtension),
                                                          ("dictationLength", telemetryArguments.DictationLength),
                                                          ("encrypted", telemetryArguments.IsEncrypted),
                                                          ("DragonNaturallySpeakingEdition", telemetryArguments.DragonNaturallySpeakingEdition),
                                                          ("DragonNaturallySpeakingVersion", telemetryArguments.DragonNaturallySpeakingVersion)
                                                      });
                        }
                    }
                    catch (Exception telemetryException)
                    {
                        Trace.LogError(telemetryException);
                    }

                    // Backup and delivery happen only for finished-type states. Suspended
                    // dictations and SR complete dictations are skipped.
                    if (    enNewDictationState == enDictationState.stateTranscribed
                        ||  enNewDictationState == enDictationState.stateSRSuspended
                        ||  enNewDictationState == enDictationState.stateArchived
                        ||  enNewDictationState == enDictationState.stateReadyForDeliver)
                    {
                        createBackupCopies(new string[] { sTargetFileFullSpec }, WLStrings.MESSAGE_TITLE_DICT_FINISH_BACKUP);

                        bool bDeliverySuccessful = false;

                        // trigger automatic delivery if configured
                        if (    bIsWebDrivePath == false
                            &&  DeliveryController.IsDeliverySubsystemAvailable == true
                            &&  enDictFinishTargetFolderType != FolderType.LOCAL_WORK_FOLDER // Do not trigger delivery for files moved to "LocalWork"
                            &&  _lastDictFinishOption != DictFinishOption.ADD_TO_SR_QUEUE    // 16139 do not deliver if added to SR queue
                           )
                        {
                            bDeliverySuccessful = DeliveryController.I.dictFinishEMailDeliverDictationIfConfigured(sTargetFileFullSpec);
                            // The delivery counts as successful if either e-mail or FTP succeeded.
                            // A successful delivery can remove the file from Finish, by setting.
                            bDeliverySuccessful |= DeliveryController.I.dictFinishFTPDeliverDictationIfConfigured(sTargetFileFullSpec);
                        }

                        if (bDeliverySuccessful && UserSettController.QuickAccess.Dict_RemoveSuccessfulDeliveriesFromFinish)
                        {
                            DictContWrapper.deleteDictation(sTargetFileFullSpec);
                        }
                    }

                    RecognitionItemInformationBase srQueueManagerError = null;

                    if (_lastDictFinishOption != null && _lastDictFinishOption == DictFinishOption.ADD_TO_SR_QUEUE)
                    {
                        // A non-null result is a rejection, and it also stops the queue from being
                        // started automatically below.
                        srQueueManagerError = SRController.I.QueueManager.Add(sTargetFileFullSpec);

                        if (srQueueManagerError != null)
                        {
                            FormManager.MsgBox(WLStrings.MESSAGE_ERROR_DICTATION_CANNOT_BE_ADDED_TO_SR_QUEUE_WITH_REASON +
                                               Environment.NewLine +
                                               srQueueManagerError.RejectionReason, WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }

                    // If this was a WebDrive Dictation, perform cloud operations
                    // Send an info to the WebDrive-driven file operations system that finishing its job for now was ok, and delete the temp file.
                    if (bIsWebDrivePath && !ProcessDictationOnWebDrive( sTargetFileFullSpec, RecordOrTranscribeDictationType.FILE_RECORDING ) )
                    {
                        return enDictationState.stateError;
                    }

                    // This must go after the auto SR-Queue adding, because it is in fact no queueing but launching the SR; After this, the dictation became Rec Progress, not queued
                    if (_lastDictFinishOption != null && _lastDictFinishOption == DictFinishOption.ADD_TO_SR_QUEUE && srQueueManagerError == null && _startOfflineQueueAfterItemAdded)
                    {
                        SRController.I.StartQueueAutomaticallyAfterDictationWasAdded();
                    }

                    FolderManagement.FolderDSManager.I.refreshDictationEntry(sTargetFileFullSpec);

                    return enNewDictationState;
                }
                finally
                {
                    // Runs on every exit, including early returns, so every DigitalRecorderStarted
                    // data exchange entry gets a matching finished entry.
                    if (bDataExchangeFileNeedsToBeCreatedInFinally)
                    {
                        CreateDataExchangeFileIfNeeded(withRecognition ? UIWorkflowStep.SRFinished : UIWorkflowStep.DigitalRecorderFinished,
                                                       sMainDictationFileNameForRecordedFileNameList,
                                                       sAddDictationFileNameForRecordedFileNameList, null);
                    }

                    ErrorRecoveryHelper.clearLastFileInfo();
                    
                    // The flag is still true on every cancel or early failure made before the
                    // recording is accepted. Only files of this dictation are removed, and the
                    // counter step from the naming loop is undone.
                    if (m_bNewDictCanceled)
                    {
                        // New: If dictation has been cancelled, we only want to delete the needed temp files, and not every random ULong32 named file
                        if (sNewDictationFullFileSpec != "")
                        {
                            DeleteHelper.deleteDictations( new string[] { sNewDictationFullFileSpec }, false, false );
                        }

                        DirectoryHelper.deleteFileSafe( m_sTmpDictXMLFullFileSpec );

                        // Decrease file counter because this file was never completed
                        UserSettController.I.decreaseFileCounter();
                    }
                    
                    m_sTmpDictXMLFullFileSpec = "";
                } // try/finally
            } // lock
        } // createNewDictationInner()
        #endregion
    }
}
