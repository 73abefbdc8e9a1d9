/*
 * Carries one existing dictation through its whole processing run. It first picks a workflow
 * action from the dictation properties and may exit early. It can then work on a temporary copy,
 * decrypt the audio or linked document, show the properties dialog and convert at open. It opens
 * the recorder, player, correction window or online recognizer, and from the outcome it derives a
 * final state. It then re-encrypts, chooses a finish, archive or suspended folder, copies,
 * deletes, renames, delivers, queues and synchronizes with the web drive. Static flags such as
 * m_bProcExistingCanceled, m_bProcExistingSuspended and _lastDictFinishOption are reset at entry
 * and read after dialogs and the player return. The outer finally either restores the earlier
 * state (on abort or error) or deletes the temporary copies.
 */
using System;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.Audio.SupportedFormats;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.DictPropUI;
using Zentevik.GALNENIA.SpeechExec.Recognition;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Enums;
using Zentevik.GALNENIA.SpeechExec.Dictation.Exceptions;
using Zentevik.GALNENIA.SpeechExec.Recognition.RecognitionInformation;
using Zentevik.GALNENIA.SpeechExec.Recognition.Helpers;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.UICommon.Enums;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.Workflow;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.ThreadParams;
using System.IO;
using System.Threading;
using System.Drawing;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using SpExec.WebDrive.Client.ViewModels.SingleDictationOperations;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive;
using Zentevik.GALNENIA.SpeechExec.Analytics;
using DictFileMan = Zentevik.GALNENIA.SpeechExec.Worklist.Controllers.DictContWrapper.DictFileMan;
using CommonEnv = Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SpeechExecEnvironment;
using PathHlp=Zentevik.GALNENIA.SpeechExec.Common.Utility.DirectoryHelper;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Workflow
 {
   public static partial class WorkflowManager
   {

    /// <summary>
    /// sDictFileSpec is the dictation as listed in the worklist, and bDictating selects the author
    /// path over the transcriptionist path. startingDictPropObj supplies the stored state,
    /// positions and SR data. startedFromWaitingList is only passed on to online recognition and
    /// the trace. synchronizeFromSpeechDrive decides whether a web drive dictation is checked out
    /// through an upload thread before any local work starts.
    /// </summary>
    private static void processExistingDictationInner(string sDictFileSpec, bool bDictating, IDictationProperty startingDictPropObj, bool startedFromWaitingList, bool synchronizeFromSpeechDrive)
    {
      // This function is responsible for:
      // All steps from start final path calculating, record, play, data exchange, 
      // Convert, correction, encryption, archiving, data exchange, eMail, FTP, waiting list, distribution,...


      // For Faster Debug, put this line right at the beginning
      Trace.LogEnter(nameof(WorkflowManager), nameof(processExistingDictationInner), "{0}, {1}, {2}",
                     sDictFileSpec, bDictating, startedFromWaitingList);

      // Later steps read this option: when it is SendLater they skip convert at close, author
      // encryption and mail/FTP delivery, and they add the file to the recognition queue instead.
      // Clearing it here makes those steps take their default branch unless something sets it
      // during this run.
      _lastDictFinishOption = null;          

      // Both flags are cleared before the early returns below, so an exit on a locked or
      // simple-player dictation does not leave values from an earlier run. The cancel flag is
      // cleared again inside the lock.
      m_bProcExistingCanceled = false;
      m_bProcExistingSuspended = false;

      // The chosen Action drives most branches further down: which tool opens, which state is
      // written first, and whether data exchange files are created directly here or by the player.
      // SimplePlayer is served right away, without the lock, state changes or temporary copies.
      WorkflowDetails detailsOfCurrentWorkflow = WorkflowHelper.GetWorkflowDetails(startingDictPropObj);
      if (detailsOfCurrentWorkflow.Action == WorkflowAction.SimplePlayer)
      {
        // The simple player returns here, so none of the state, archive or delivery steps below
        // run for it.
        FunctionalityHandlers.openSimplePlayer(sDictFileSpec, true);
        return;
      }
      // For both "None" actions nothing has been touched yet. The only visible effect is the
      // optional warning, for example when another user holds the dictation.
      if (detailsOfCurrentWorkflow.Action == WorkflowAction.None || detailsOfCurrentWorkflow.Action == WorkflowAction.None_DictationUsedBySomeoneElse)
      {
        // MR: "DictationUsedBySomeoneElse"
        if (detailsOfCurrentWorkflow.HasWarningMessage == true)
        {
          // Only shown when the details carry a warning text. Otherwise the dictation is skipped
          // silently.
          FormManager.MsgBox(detailsOfCurrentWorkflow.WarningMessage, WLStrings.MESSAGE_TITLE_LOCKED_DICT, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        return;
      }

      // Check if Online Recognizer can be started
      if (detailsOfCurrentWorkflow.Action == WorkflowAction.OnlineRecognizer &&
          SingletonManager.DragonEnvironment.RecognitionType != RecognitionType.SimplifiedSR)
      {
        // The online recognizer only runs when the configured recognition type is SimplifiedSR.
        // For any other type the request ends here with no message.
        return;
      }

      // Workaround for m4a audio file
      bool bIsM4aFile = M4AConvertHelper.IsM4aFile(sDictFileSpec);



      bool bIsDragonQueueDictation = false;
      // A dictation in the Dragon queue folder is handled differently throughout: it always gets a
      // temporary copy when dictating, is never converted at open, gets its own final state
      // mapping, and is not delivered by mail or FTP.
      bIsDragonQueueDictation = PathHlp.IsDragonDictation(sDictFileSpec);
      // MR Dragon Queue
      if (detailsOfCurrentWorkflow.Action == WorkflowAction.OnlineRecognizer &&
          detailsOfCurrentWorkflow.IsReadOnly == false && startingDictPropObj != null && string.IsNullOrEmpty(startingDictPropObj.SRInformation) == false)
      {
        // The stored SR information is deserialized and the 'as' cast yields null for any other
        // recognition-properties type, which skips the settings comparison below.
        DragonRecognitionProperties drp = RecognitionProperties.DeSerialize(startingDictPropObj.SRInformation) as DragonRecognitionProperties;
        if (drp != null)
        {
          // An empty string stands for "no roaming". A stored RoamingDirectoryPath only matches
          // when roaming is active now and points to the same folder; for example a stored path
          // with roaming switched off differs from "" and blocks the open.
          string currentlyUsedRoamingPath = "";
          if (SingletonManager.DragonWrapper.IsRoamingUsed == true)
          {
            currentlyUsedRoamingPath = UserSettController.QuickAccess.SR_DragonRoamingDirectory;
          }

          // The speaker is compared through its ToString form against the stored DictationSource
          // string. A difference in speaker, user name, topic or roaming path stops processing
          // before any state is changed, because the queue item was prepared under different
          // recognizer settings.
          if (UserSettController.QuickAccess.SR_DragonSpeaker.ToString() != drp.DictationSource
            || UserSettController.QuickAccess.SR_DragonUserName != drp.UserName
            || UserSettController.QuickAccess.SR_DragonTopic != drp.Topic
            || currentlyUsedRoamingPath != drp.RoamingDirectoryPath)
          {
            MessageBox.Show(FormManager.I.TopMostForm,
            WLStrings.MESSAGE_ERROR_SELECTED_DRA_HAS_DIFFERENT_SETTINGS_THAN_USER_SETTINGS,
            SpExec.Core.UI.Resources.Strings.ERROR_GENERIC_TITLE,
            MessageBoxButtons.OK, MessageBoxIcon.Error);

            return;
          }
        }
      }
      // MR Dragon Queue


      ErrorRecoveryHelper.clearLastFileInfo();

      // Everything from here runs while holding m_SyncRoot, so only one thread that locks the same
      // object at a time can change the shared static flags and dialog results used by this run.
      lock (m_SyncRoot)
      {
        // canceled marks an error or an aborted web drive checkout: the finally block then keeps
        // the recovery info and restores the earlier state. userAborted also restores the state
        // but lets the recovery info be cleared.
        bool canceled = false;
        bool userAborted = false;
        // Set once a conversion has produced a new working file. It later allows the
        // transcriptionist's original to be deleted and lets a missing destination fall back to
        // the original folder.
        bool convertedWebDeleteAllowed = false;

        m_bProcExistingCanceled = false;
        // The pre and post dialog flags are read right after the properties dialogs return, so
        // they must start false for this run.
        m_bPreProcExistingDialogCanceled = false;
        m_bPostProcExistingDialogCanceled = false;
        m_bExistingDictPriorityClicked = m_bNewDictPriorityClicked = false;
        // Cleared per run so property IDs collected for an earlier dictation do not carry over.
        m_collScannedPropertyIDs.Clear();

        PlayRecController.I.clearStatusLabel();

        CheckDictationIdentifier(startingDictPropObj);


        // When no property object is passed in, the encryption flag is read from the file itself.
        bool encryptedDictSource = (startingDictPropObj != null) ? startingDictPropObj.Encrypted : isDictationEncrypted(sDictFileSpec);
        // True only when the dictation counts as encrypted and DictFileMan.IsFileDSSEncrypted
        // reports false for the source file. This flag forces a temporary copy, selects the
        // decrypt-at-start branch and later picks the Convert encryption mode.
        bool DSSencryptedDictSource = encryptedDictSource && !DictFileMan.IsFileDSSEncrypted(sDictFileSpec);
        string encryptionPassword = "";

        // A temporary copy is also used whenever the user setting asks for it, independent of
        // encryption.
        bool needToCreateTmpDictation = DSSencryptedDictSource || UserSettController.QuickAccess.PR_UseTempPathForDictationEnabled;

        // Null properties count as a non-SR dictation here. Dragon queue files and SR dictations
        // are never converted at open.
        bool needToConvertAtOpen = UserSettController.QuickAccess.AutoConv_AtOpenAutoConvEnabled 
          && !bIsDragonQueueDictation && ((startingDictPropObj == null) || !startingDictPropObj.IsSrDictation);


        if ((bDictating == true) && (bIsDragonQueueDictation == true))
        {
          // Need tmp dictation for SR dragon dictations,
          // because we need to intercept API messages to XML file,
          // and if original path is used, read-only flag also make problem.
          needToCreateTmpDictation = true;
        }

        // Convert at finish also needs the temporary copy, because the conversion replaces the
        // working file and the original must remain as it was until the end.
        if (needToConvertAtOpen || (UserSettController.QuickAccess.AutoConv_AtFinishAutoConvEnabled 
          && ((startingDictPropObj == null) || !startingDictPropObj.IsSrDictation)))
        {
          // For convert at open or convert at close auto convert
          needToCreateTmpDictation = true;
        }


        string sDestFolderPath = "";
        // The value -1 is a sentinel for "old state unknown". The finally block only restores a
        // state when setDictationState has replaced it with a real previous state.
        enDictationState currentState = (enDictationState)(-1);
        // Default start state by role; the switch below overrides it for each known action, and
        // actions not listed keep this value.
        enDictationState originalState = bDictating ? enDictationState.aarAuthorRecording : enDictationState.atrTransRecording;
        // Only used for the template check further down, which applies when the stored state is
        // aarAuthorFinished.
        enDictationState intendedState = (startingDictPropObj != null) ? (enDictationState)startingDictPropObj.State : (enDictationState)(-1); 

        switch (detailsOfCurrentWorkflow.Action)
        {
          case WorkflowAction.OnlineRecognizer:
          case WorkflowAction.Recorder:
            originalState = enDictationState.aarAuthorRecording;
            break;
          case WorkflowAction.CorrectionWindow:
            originalState = enDictationState.ccnCorrecting;
            break;
          case WorkflowAction.Player:
          case WorkflowAction.PlayerLimited:
            originalState = enDictationState.atrTransRecording;
            break;
        }

        // Placeholder until the working path is known inside the try block; the finally block
        // reads it, so it must not be null.
        DictFiles _workingDictFiles = new DictFiles("");
        sDestFolderPath = "";
        // Rebuilt right after with sDestFolderPath, which stays "" unless a temporary copy is
        // needed. OrigDictFileSpec then names the source and TmpDictFileSpec the corresponding
        // file in the destination folder.
        DictFiles _deleteFiles = new DictFiles(sDictFileSpec);


        if (needToCreateTmpDictation == true)
        { // we will work only with a temporary file
          // With a temporary copy, the user temp folder becomes the destination used when the copy
          // is made.
          sDestFolderPath = UserSettController.QuickAccess.USER_TEMP_PATH;
          if (!DirectoryHelper.directoryWritable(sDestFolderPath))
          {
            // This check runs before the try block and before any state change, so returning here
            // skips the finally block and leaves the dictation untouched.
            displayTempFolderNotAvailableError(sDestFolderPath);
            return;
          }
        }


        // Create _deleteFiles structure
        _deleteFiles = new DictFiles(sDictFileSpec, sDestFolderPath);

        // Remains null if the first state change yields nothing. The restore steps then pass a
        // null user name and, with currentState still -1, skip the state reset.
        SetDictationStateReturnValue oldDictationStates = null;

        // The active author profile name fills an empty author and is stamped as last user on
        // every state change made in this run.
        string lastUserName = UserSettController.QuickAccess.Rules_ActiveAuthorProfileName;
        // Names the file passed to CreateDataExchangeFileIfNeeded in the finally block. It is
        // updated each time the dictation is converted, encrypted, copied or renamed, so the
        // exchange file refers to where the dictation ends up.
        string lastCreatedDataExchangeFile = null;
        bool dataExchangeFileCreated = false;

        try
        {

          // store the startup location of the file, to try to recover if anything goes wrong
          ErrorRecoveryHelper.storeLastFileInfo(_deleteFiles.OrigDictFileSpec, sDictFileSpec);

          // Obtain the last user name
          if ((bDictating) && (startingDictPropObj != null))
          { 
            {
              if (string.IsNullOrEmpty(startingDictPropObj.Author))
              {
                // avoid empty author name at digital dictations, 
                // as the author is used to calculate final folder path
                startingDictPropObj.Author = lastUserName;
              }
            }
          }


          // Modify output folder path if necessary
          _processingFileInfo.IsSrDictation = startingDictPropObj.IsSrDictation;
          // Without a temporary copy, work happens directly on the original file; otherwise on its
          // copy in the temp folder. The copy itself is made further down.
          _workingDictFiles = new DictFiles(!needToCreateTmpDictation ? _deleteFiles.OrigDictFileSpec : _deleteFiles.TmpDictFileSpec); 
          // Puts the original into the recording, transcribing or correcting state before any file
          // is moved. The returned object keeps the previous state and last user, which the cancel
          // path and the finally block use to undo this change.
          oldDictationStates = setDictationState(_deleteFiles.OrigDictFileSpec, startingDictPropObj, originalState, false, lastUserName, false);

          if (oldDictationStates != null)
          {
            // Captured so the cancel path and the finally block can write this exact state back.
            currentState = oldDictationStates.OldDictationState;
          }

          // now move the dictation files
          SpExec.WebDrive.Client.ThreadParams.RecordOrTranscribeDictationThreadParam transferParam = null;

          SpExec.WebDrive.Client.WebDriveUtility mWebDriveUtility = ObjectFactory.GetInstance<SpExec.WebDrive.Client.WebDriveUtility>();
          // Decides both the checkout at start and the upload or offline cancel at the end.
          bool isWebDriveDictation = mWebDriveUtility.IsWebDrivePath(_deleteFiles.OrigDictFileSpec);

          _processingFileInfo.IsWebDrivenDictation = isWebDriveDictation;


          // Handle recording of online dictation
          if (isWebDriveDictation == true && synchronizeFromSpeechDrive)
          {
            // The Start request is handed to UploadDictationToWebDrive through a WebDriveProcess,
            // and its result flags are read right after Start returns.
            transferParam = new SpExec.WebDrive.Client.ThreadParams.RecordOrTranscribeDictationThreadParam(_deleteFiles.OrigDictFileSpec, RecordOrTranscribeDictationType.Start);
            WebDriveProcess process = new WebDriveProcess();
            process.Start(new ParameterizedThreadStart(UploadDictationToWebDrive), transferParam, false, true);

            if (transferParam.IsCheckOutStopped == true)
            {
              // Returns with neither canceled nor userAborted set. The finally block therefore
              // clears the recovery info and, with a temporary copy, deletes the temporary files
              // instead of restoring the state.
              return;
            }

            if (transferParam.IsAborted == true)
            {
              // Marks the run as canceled, so the finally block keeps the recovery info, restores
              // the previous state and sends a web drive Cancel.
              canceled = true;
              return;
            }
          }


          // Update database (and user interface)
          FolderManagement.FolderDSManager.I.refreshDictationEntry(sDictFileSpec);

          // rename temporary locations
          if (needToCreateTmpDictation && _deleteFiles.OrigDictFileSpec != _deleteFiles.TmpDictFileSpec)
          {
            // The copy below targets this same name, so a temporary dictation left from an earlier
            // run must be removed first.
            DictContWrapper.deleteDictation(_deleteFiles.TmpDictFileSpec); // always delete previous temporary dictation for _dictationFileSpec

            // Hint: The copy is launched without speech mike support as we need to know the dictation is gone when the event is received
            //       And speech mike event may be lost as it is not relevant for the dictation object
            var copyResult = DictCopyHelper.copyDictations(sDestFolderPath, new string[] { _deleteFiles.OrigDictFileSpec }, false, true);
            // The copy result reports whether the user stopped the copy, for example when the
            // dictation is in use elsewhere.
            userAborted = copyResult.UserAborted;

            // MR: "DictationUsedBySomeoneElse"
            if (userAborted == true)
            {
              // copy operation may fail
              try
              {
                // A partly written copy is removed on a best-effort basis; failures are ignored
                // because the run is ending anyway and the finally block restores the state.
                DictContWrapper.deleteDictation(_deleteFiles.TmpDictFileSpec);
              }
              catch { }
              return;
            }
            // The copy may carry the source's read-only flag, which would block recording into it
            // and saving properties on it.
            DictContWrapper.clearReadOnlyDictationFlagSafe(_deleteFiles.TmpDictFileSpec);
          }

          // Store last file info again
          ErrorRecoveryHelper.storeLastFileInfo(_workingDictFiles.OrigDictFileSpec, sDictFileSpec);

          // Read from the working file, so with a temporary copy it reflects the copy's
          // properties.
          IDictationProperty workingDictPropObject = DictContWrapper.getDictationPropertyObject(_workingDictFiles.OrigDictFileSpec);

          // if dictation property is not valid, exit processing the dictation
          if (workingDictPropObject == null)
          {
            // Unreadable properties end the run as a user abort, so the finally block puts the
            // original back into its previous state.
            ErrorRecoveryHelper.clearLastFileInfo();
            userAborted = true;
            return;
          }

          // Decrypt if encrypted
          if (DSSencryptedDictSource)
          {
            // this dictation is DSS encrypted
            Trace.Log("processExistingDictation: decrypt ");

            EncryptionHelper.EncryptionOperationResultBase _encryptionResult =
                        bDictating == true ?
                          EncryptionHelper.decryptDictationByAuthor(_workingDictFiles.OrigDictFileSpec) :
                          EncryptionHelper.decryptDictationByTranscriptionist(_workingDictFiles.OrigDictFileSpec);
            // A null result is treated like an empty file name, and either one means decryption
            // failed or the password prompt was dismissed.
            if ((_encryptionResult == null ? "" : _encryptionResult.FileName) == "")
            {
              ErrorRecoveryHelper.clearLastFileInfo();
              userAborted = true;
              return;
            }
            // Kept for the player and for encrypting again at finish, so the user is not asked
            // twice.
            encryptionPassword = _encryptionResult.Password;
          }
          else if (!String.IsNullOrEmpty(workingDictPropObject.MainDocumentFileName))
          {
            // SpeechExec encryption handling
            string fullPathOfDocOrigPath = _workingDictFiles.OrigDictFileSpec +
              System.IO.Path.GetExtension(workingDictPropObject.MainDocumentFileName);

            // The document path is the dictation path plus the document's extension; for example
            // C:\w\d1.dss with MainDocumentFileName "x.docx" gives C:\w\d1.dss.docx. Only an
            // existing, encrypted document is decrypted.
            if (PathHlp.CommonFastFileExists(fullPathOfDocOrigPath) &&
                DictContWrapper.DictFileMan.IsFileSpeechExecEncrypted(fullPathOfDocOrigPath))
            {
              // The author profile password is only consulted when Encr_UseAuthorProfilePwd is
              // set. An empty result means no password was obtained, and the run aborts.
              encryptionPassword = EncryptionHelper.GetPasswordForFile(fullPathOfDocOrigPath, workingDictPropObject.Author,
                UserSettController.QuickAccess.Encr_UseAuthorProfilePwd ?
                EncryptionHelper.enCheckAuthorProfiles.YES : EncryptionHelper.enCheckAuthorProfiles.NO,
                EncryptionHelper.enUseTmpPassword.NO, false);

              if (String.IsNullOrEmpty(encryptionPassword))
              {
                ErrorRecoveryHelper.clearLastFileInfo();
                userAborted = true;
                return;
              }

              // The stored password is passed through FrmPwdDlg.EncryptionObject.DecryptString
              // before use. The document is decrypted in place so the editor can open it, and the
              // finish steps encrypt it again.
              DictContWrapper.DictFileMan.DecryptFileWithSpeechExecEncryption(fullPathOfDocOrigPath, FrmPwdDlg.EncryptionObject.DecryptString(encryptionPassword));
            }
          }
          // end of - decrypt

          // MR - Documents / Templates
          bool templateWasAdded = false;
          // A template is only attached when a transcriptionist opens a dictation whose stored
          // state is aarAuthorFinished and that has no main document yet.
          if (!bDictating && UserSettController.QuickAccess.Rules_EnableTemplates &&
            (intendedState == enDictationState.aarAuthorFinished) &&
            String.IsNullOrEmpty(workingDictPropObject.MainDocumentFileName))
          {
            // add template only once
            bool? addResult = AddTemplateToDigitalDictation(_workingDictFiles.OrigDictFileSpec, workingDictPropObject, true);
            // Null means nothing was changed. True records that a template was attached, so it can
            // be unlinked again after an audio error. False aborts the run.
            if (addResult != null)
            { // null - digital dictation or dictation with main document was opened
              if (addResult == true)
              {
                templateWasAdded = true;
              }
              else
              {
                userAborted = true;
                return;
              }
            }
          }


          // MR - Calculate PropDlgMustBeDisplayed
          // check if we need to show the properties dialog
          if (needToDisplayDictPropDlg(workingDictPropObject, false, bDictating, originalState))
          {
            // The dialog opens before the tool when needToDisplayDictPropDlg asks for it given the
            // properties, role and start state.
            Trace.Log("processExistingDictation: show prop. dlg at start ");

            try
            {
              // Allows the next record click on the hand-held mike to confirm the dialog. The
              // finally block resets this even if the dialog throws, so later record clicks behave
              // normally.
              PlayRecController.I.NextSpeechMikeRecordClickAcceptsDictPropDlg = true;
              displayDictPropDlg(_workingDictFiles.OrigDictFileSpec, new DictPropDialogButtonPressedEventHandler(onProcExistingBeginPropDlgButtonClick), false,
                WLStrings.BUTTON_CAPTION_CONTINUE_ON_DICTPROP, detailsOfCurrentWorkflow.Action == WorkflowAction.SimplePlayer);
            }
            finally
            {
              PlayRecController.I.NextSpeechMikeRecordClickAcceptsDictPropDlg = false;
            }
            if (m_bPreProcExistingDialogCanceled == false)
            {
              // The dialog's edits are saved and the first entry of its property list replaces the
              // working object, so the later steps see the edited values.
              DictContWrapper.DictPropUI.SaveDictationProperties();

              workingDictPropObject = DictContWrapper.DictPropUI.DictationProperties[0];
            }
            else
            {
              // Cancelling the start dialog ends the run as a user abort and restores the previous
              // state.
              userAborted = true;
              ErrorRecoveryHelper.clearLastFileInfo();
              return;
            }
          }

          if (needToConvertAtOpen)
          {
            // Convert at open
            Trace.Log("processExistingDictation: convert at open ");

            _workingDictFiles = new DictFiles((!needToCreateTmpDictation) ? _deleteFiles.OrigDictFileSpec : _deleteFiles.TmpDictFileSpec);
            // A dictation that is encrypted but not on the DSSencryptedDictSource path is only
            // decrypted when the target format is not a quality-play format (checked with
            // isQualityPlay), because only then does the conversion need plain audio.
            if (encryptedDictSource && !DSSencryptedDictSource)
            {
              // decrypt only if the target format requires a conversion
              if (!SupportedAudioFormats.isQualityPlay(UserSettController.QuickAccess.AutoConv_AtOpenWAVAudioFormatBinary))
              {
                // decrypt first because we will have to convert
                EncryptionHelper.EncryptionOperationResultBase _encryptionResult =
                    bDictating ? EncryptionHelper.decryptDictationByAuthor(_workingDictFiles.OrigDictFileSpec) :
                    EncryptionHelper.decryptDictationByTranscriptionist(_workingDictFiles.OrigDictFileSpec);
                if ((_encryptionResult == null ? "" : _encryptionResult.FileName) == "")
                {
                  ErrorRecoveryHelper.clearLastFileInfo();
                  userAborted = true;
                  return;
                }

                // From here on the working files point to the decrypted output, so the conversion
                // below reads that file.
                _workingDictFiles = new DictFiles(_encryptionResult.FileName);
                encryptionPassword = _encryptionResult.Password;
              }
            }

            // The conversion updates _workingDictFiles through the ref parameter, and every later
            // step reads the converted file's paths from it.
            convertExistingDictation(UserSettController.QuickAccess.AutoConv_AtOpenWAVAudioFormatBinary, ref _workingDictFiles, false, enWebDriveSynchronizationMode.Off);

            // The working file now differs from the original, which later allows the original to
            // be deleted even when the transcriptionist's settings would keep it.
            convertedWebDeleteAllowed = true;
          }

          // Open the linked document automatically if configured
          if (UserSettController.QuickAccess.Dict_AutomaticallyOpenLinkedDocument)
          {
            // A linked document is opened either when pending SR dictations use the digital
            // transcription flow outside correction, or for a plain dictation that is neither a
            // queue item nor SR.
            if ((UserSettController.QuickAccess.SR_CorrectionUseDigitalTranscriptionWorkflowForPending && originalState != enDictationState.ccnCorrecting)
              || (!bIsDragonQueueDictation && !startingDictPropObj.IsSrDictation))
            {
              if (!bIsDragonQueueDictation && !String.IsNullOrEmpty(workingDictPropObject.MainDocumentFileName))
              {
                // Open document if possible
                string strTemp = workingDictPropObject.MainDocumentFileName;

                strTemp = _workingDictFiles.OrigDictFileSpec +
                  System.IO.Path.GetExtension(strTemp);

                // Remembered in shared state while the tool runs. Both the cancel path and the
                // normal path clear it once the tool has closed.
                m_sMainDocumentFileName = strTemp;
                FunctionalityHandlers.openDocument(m_sMainDocumentFileName);
              }
            }
          }

          // MR - STT Start
          if (!bDictating && !startingDictPropObj.IsSrDictation)
          {
            // Only a transcriptionist working on a non-SR dictation gets the external
            // transcription application.
            startExternalTranscriptionApplication(startingDictPropObj);
          }

          if (!bDictating)
          {
            // A transcriptionist's start is reported as PlayingStarted; the matching suspended or
            // finished notice follows once the final folder is known.
            sendMailNotifIfConfigured(_workingDictFiles.OrigDictFileSpec, enNotificationStates.PlayingStarted);
          }

          // When set, every state written at the end is atdTransDeliv instead of finalState. Only
          // a FinishAsFinished outcome of the online recognizer or the correction window sets it.
          bool firstChkDlgDisplayAtEnd = false;
          if (bIsDragonQueueDictation == false && startingDictPropObj.IsSrDictation == true)  // MR Dragon Queue
          {
            // SR dictations outside the queue register the player handlers as for a
            // transcriptionist, even when bDictating is true.
            registerProcExistingPlayerEventHandlers(false);
          }
          else
          {
            registerProcExistingPlayerEventHandlers(bDictating);
          }

          PlayRecResult recPlayResult = null;
          PlayRecStartingInfo prsi = new PlayRecStartingInfo();
          prsi.DictationFileSpec = _workingDictFiles.OrigDictFileSpec;
          string extension = System.IO.Path.GetExtension(_workingDictFiles.OrigDictFileSpec);
          // A special instruction file is only attached for wav, dss and ds2 files. The comparison
          // is exact, so an extension in upper case takes the branch without instructions.
          if (extension == ".wav" || extension == ".dss" || extension == ".ds2")
          {
            prsi.SpecialInstructionFileSpec = _workingDictFiles.OrigSpecInstrFileSpec;
          }
          prsi.UseStartingFilePosition = true;
          // Read fresh from the working file, so it includes any edits from the start dialog or
          // the conversion.
          prsi.DictationProperty = DictContWrapper.getDictationPropertyObject(prsi.DictationFileSpec);
          prsi.DSSPassword = encryptionPassword; // may be that the Decrypt password and the Play password differs if recording from an unencrypted dictation (encrypted on Stop)
          if (startingDictPropObj != null)
          {
            // An author continues at the stored dictation position, a transcriptionist at the
            // transcription position.
            prsi.StartingFilePosition = bDictating ? startingDictPropObj.DictationPosition : startingDictPropObj.TranscriptionPosition;
          }
          // Left as NoChoice for the recorder and player. Only the recognizer and correction
          // branches fill it, and later the final state, destination and telemetry all depend on
          // it.
          FormFinishReason recorderFormFinishReason = FormFinishReason.NoChoice;
          bool isCorrectionProcess = false;
          string tempDictFileSpecForAdaptationSSM = string.Empty;
          // Starts at the listed file and follows the file when the recognizer changes its path,
          // or when a later step converts, encrypts, copies or renames it.
          lastCreatedDataExchangeFile = sDictFileSpec;


          try
          {
            // Set while the tool is open and reset in the inner finally block, so it only holds a
            // path during recording or playback.
            m_sTmpDictXMLFullFileSpec = _workingDictFiles.OrigXmlFileSpec;
            Trace.Log("processExistingDictation: start recorder");

            switch (detailsOfCurrentWorkflow.Action)
            {
              case WorkflowAction.OnlineRecognizer:
                // Online Recognition
                {
                  string final = _workingDictFiles.OrigDictFileSpec;
                  // The recognizer and correction branches create the data exchange file
                  // themselves here, while the recorder and player do so through
                  // CreateDataExchangeFileAtStart.
                  CreateDataExchangeFileIfNeeded(detailsOfCurrentWorkflow.Action, true, sDictFileSpec, prsi.DictationFileSpec, prsi.DictationProperty);
                  // The dictation path is passed by ref because the recognizer can change it. The
                  // working files and the data exchange file then follow the returned path.
                  recorderFormFinishReason = StartContinueOnlineRecognition(ref final, ref workingDictPropObject, false, enNewDictRecordingState.STOP,
                    startedFromWaitingList, false, out dataExchangeFileCreated);

                  _workingDictFiles.OrigDictFileSpec = final;
                  lastCreatedDataExchangeFile = final;

                  recPlayResult = new PlayRecResult();
                  // Forced true even though the call also sets it through its out parameter, so
                  // the finally block always finalizes the data exchange file after online
                  // recognition.
                  dataExchangeFileCreated = true;
                  recPlayResult.DataExchangeFileCreated = true;
                  firstChkDlgDisplayAtEnd = false;
                  // Finished and undefined results adopt the edited properties. Suspended keeps
                  // the local work and sets the suspended flag. Canceled and NoChoice trigger the
                  // cancel path after the tool closes. Any other result changes nothing here.
                  switch (recorderFormFinishReason)
                  {
                    case FormFinishReason.FinishAsFinished:
                      // not completed, but since we only recorded, we assume that the author is ready and has pressed Finish
                      startingDictPropObj = workingDictPropObject;
                      // Makes the end-of-run states atdTransDeliv, so the dictation is handed on
                      // as delivered.
                      firstChkDlgDisplayAtEnd = true; // normally, the prop. dlg must be displayed later
                      break;
                    case FormFinishReason.CloseAsSuspended:
                      startingDictPropObj = workingDictPropObject;
                      m_bProcExistingSuspended = true;
                      // keep localwork for suspended
                      break;
                    case FormFinishReason.FinishAsUndefined:
                      startingDictPropObj = workingDictPropObject;
                      // no other action than finishing was defined, may be a hotkey succeeded
                      break;
                    case FormFinishReason.Canceled:
                    case FormFinishReason.NoChoice:
                      m_bProcExistingCanceled = true;
                      break;
                  }
                  break;
                }
              case WorkflowAction.CorrectionWindow:
                {
                  // Marks this run as correction, which later replaces the final state with
                  // atdTransDeliv or ccnCorrectionSuspended and sends a finished correction to the
                  // archive.
                  isCorrectionProcess = true;

                  string voice = null;
                  if (!String.IsNullOrEmpty(workingDictPropObject.MainDocumentFileName))
                  {
                    // The full document path sits in the working file's folder under the stored
                    // document name, not under the dictation name plus extension as used
                    // elsewhere.
                    voice = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(_workingDictFiles.OrigDictFileSpec), workingDictPropObject.MainDocumentFileName);
                  }

                  CreateDataExchangeFileIfNeeded(detailsOfCurrentWorkflow.Action, true, sDictFileSpec, prsi.DictationFileSpec, prsi.DictationProperty);

                  // copy dictation and CTM file for adaptation
                  string tempCtmFileSpecForAdaptationSSM = string.Empty;
                  string existingFinalXMLspec = string.Empty;
                  string voiceSaveSSM = voice;

                  if (bIsM4aFile == true)
                  {
                    // An m4a source is first converted into the user temp folder, and the
                    // correction window works on that converted file.
                    ConvertHelper.ConvertDictationAsynchronously(sDictFileSpec, UserSettController.QuickAccess.USER_TEMP_PATH, WAVEFORMATEX.Empty, ref tempDictFileSpecForAdaptationSSM, false, null);

                    // Move the XML file of the original dictation next to the converted dictation
                    tempCtmFileSpecForAdaptationSSM = Path.Combine(Path.GetDirectoryName(tempDictFileSpecForAdaptationSSM), Path.GetFileName(sDictFileSpec) + ".xml");

                    existingFinalXMLspec = tempDictFileSpecForAdaptationSSM + ".xml";
                    if (PathHlp.CommonFastFileExists(tempCtmFileSpecForAdaptationSSM))
                    {
                      PathHlp.moveFile(tempCtmFileSpecForAdaptationSSM, existingFinalXMLspec);
                    }

                    // Move original document file
                    string tempVoiceChatSpecForAdaptationSSM = string.Empty;
                    // The document travels with the converted dictation under the converted name
                    // plus the document's extension, and voice is updated to point to it.
                    if (PathHlp.CommonFastFileExists(voice))
                    {
                      tempVoiceChatSpecForAdaptationSSM = tempDictFileSpecForAdaptationSSM + Path.GetExtension(voice);
                      PathHlp.moveFile(voice, tempVoiceChatSpecForAdaptationSSM);
                      voice = tempVoiceChatSpecForAdaptationSSM;
                    }

                    // Without a moved document this stores an empty name, because GetFileName of
                    // an empty path is empty.
                    workingDictPropObject.MainDocumentFileName = Path.GetFileName(tempVoiceChatSpecForAdaptationSSM);
                  }

                  // The correction window opens the converted file for m4a and the working file
                  // otherwise. For m4a it also receives the original path.
                  string resultDictationFullPath = bIsM4aFile == true ? tempDictFileSpecForAdaptationSSM : _workingDictFiles.OrigDictFileSpec;

                  recorderFormFinishReason = StartCorrectionWindow(resultDictationFullPath, voice, ref workingDictPropObject, bIsM4aFile == true ? sDictFileSpec : null);

                  if (bIsM4aFile == true)
                  {
                    // Update with new audio file name
                    if (UserSettController.QuickAccess.SR_CollectAdaptationEnabled == true)
                    {
                      workingDictPropObject.MainDocumentFileName = System.IO.Path.GetFileName(voice);
                      workingDictPropObject.Transcriptionist = CommonEnv.I.UserName;
                      workingDictPropObject.SaveDictationProperties();
                    }

                    // Bring the XML file back to its original location
                    if (PathHlp.CommonFastFileExists(existingFinalXMLspec))
                    {
                      // Adaptation needs the XML next to the converted copy, so it is copied back;
                      // otherwise it is moved back and no copy stays in the temp folder.
                      if (UserSettController.QuickAccess.SR_CollectAdaptationEnabled == true)
                      {
                        PathHlp.copyFile(existingFinalXMLspec, tempCtmFileSpecForAdaptationSSM);
                      }
                      else
                      {
                        PathHlp.moveFile(existingFinalXMLspec, tempCtmFileSpecForAdaptationSSM);
                      }
                    }

                    // Bring the document file back to its original location
                    if (PathHlp.CommonFastFileExists(voice))
                    {
                      // The same copy-or-move rule applies to the document. It ends up at its
                      // original path, saved in voiceSaveSSM before the move.
                      if (UserSettController.QuickAccess.SR_CollectAdaptationEnabled == true)
                      {
                        PathHlp.copyFile(voice, voiceSaveSSM);
                      }
                      else
                      {
                        PathHlp.moveFile(voice, voiceSaveSSM);
                      }
                      voice = voiceSaveSSM;
                    }

                    // Without adaptation the converted copy is no longer needed. With adaptation
                    // it stays until it has been copied for adaptation at finish.
                    if (UserSettController.QuickAccess.SR_CollectAdaptationEnabled == false)
                    {
                      // Delete tmp dictation for adaptation
                      DictContWrapper.deleteDictation(tempDictFileSpecForAdaptationSSM);
                    }

                    // Update props
                    workingDictPropObject = DictContWrapper.getDictationPropertyObject(_deleteFiles.TmpDictFileSpec, false);
                    // The properties are reloaded from the temporary dictation, and the document
                    // name is set back to the original document's name so later steps find it.
                    workingDictPropObject.MainDocumentFileName = System.IO.Path.GetFileName(voiceSaveSSM);
                    workingDictPropObject.SaveDictationProperties();
                  }

                  recPlayResult = new PlayRecResult();
                  recPlayResult.DataExchangeFileCreated = true;
                  dataExchangeFileCreated = true;
                  firstChkDlgDisplayAtEnd = false;
                  // Same mapping as for the online recognizer, except that FinishAsUndefined is
                  // not handled: it neither adopts the properties nor cancels.
                  switch (recorderFormFinishReason)
                  {
                    case FormFinishReason.FinishAsFinished:
                      // not completed, but since we only recorded, we assume that the author is ready and has pressed Finish
                      startingDictPropObj = workingDictPropObject;
                      firstChkDlgDisplayAtEnd = true; // normally, the prop. dlg must be displayed later
                      break;
                    case FormFinishReason.CloseAsSuspended:
                      startingDictPropObj = workingDictPropObject;
                      m_bProcExistingSuspended = true;
                      // keep localwork for suspended
                      break;
                    case FormFinishReason.Canceled:
                    case FormFinishReason.NoChoice:
                      m_bProcExistingCanceled = true;
                      break;
                  }

                  break;
                }
              case WorkflowAction.Recorder:
                // MR: "EDataExchangeFileParameterized"
                PlayRecController.I.UpdateHotkeys(UserSettController.I.getAllHotkeyItems());
                // For recorder and player the PlayRecController creates the data exchange file at
                // start, and PlayRecResult.DataExchangeFileCreated reports whether it did.
                prsi.CreateDataExchangeFileAtStart = true;
                prsi.OriginalDictationFileSpec = sDictFileSpec;
                prsi.WorkflowStep = UIWorkflowStep.DigitalRecorderStarted;

                // An m4a file cannot be recorded into. The user gets a warning, and the run takes
                // the cancel path with an empty result, so the password check below still has an
                // object to read.
                if (M4AConvertHelper.IsM4aFile(sDictFileSpec))
                {
                  using (FrmMessageWithDisableChk frmMessageWithDisableChk = new FrmMessageWithDisableChk())
                  {
                    frmMessageWithDisableChk.Title = WLStrings.MESSAGE_WARNING_TITLE_M4A_FILE_CANNOT_BE_RECORDED;
                    frmMessageWithDisableChk.Message = WLStrings.MESSAGE_WARNING_M4A_FILE_CANNOT_BE_RECORDED;
                    frmMessageWithDisableChk.CheckBoxText = string.Empty;
                    frmMessageWithDisableChk.MessageBoxButtons = MessageBoxButtons.OK;
                    frmMessageWithDisableChk.Icon = SystemIcons.Warning;
                    frmMessageWithDisableChk.ShowDialog();
                    if (frmMessageWithDisableChk.CheckBoxChecked)
                    {
                      // Ticking the box turns off DisplayM4aRecordingNotSupportedWarning; an
                      // unticked box leaves the setting unchanged.
                      UserSettController.QuickAccess.DisplayM4aRecordingNotSupportedWarning = !frmMessageWithDisableChk.CheckBoxChecked;
                    }
                  }
                  m_bProcExistingCanceled = true;
                  recPlayResult = new PlayRecResult();
                }
                else
                {
                  recPlayResult = PlayRecController.I.recordFile(prsi);
                }
                break;
              case WorkflowAction.Player:
              case WorkflowAction.PlayerLimited:
                // MR: "EDataExchangeFileParameterized"
                PlayRecController.I.UpdateHotkeys(UserSettController.I.getAllHotkeyItems());
                prsi.CreateDataExchangeFileAtStart = true;
                prsi.OriginalDictationFileSpec = sDictFileSpec;
                prsi.WorkflowStep = UIWorkflowStep.DigitalPlayerStarted;

                var recordedWavFilePlayerPerRequest = String.Empty;
                var tmpDictFileSpecForPlayerBeforeConversion = String.Empty;
                var tempCtmFileSpec = String.Empty;

                // An m4a file is played from a converted copy in the temp folder.
                // DictationFileSpec is switched to the copy for playback and set back afterwards.
                if (bIsM4aFile == true)
                {
                  tmpDictFileSpecForPlayerBeforeConversion = prsi.DictationFileSpec;
                  ConvertHelper.ConvertDictationAsynchronously(tmpDictFileSpecForPlayerBeforeConversion, UserSettController.QuickAccess.USER_TEMP_PATH, WAVEFORMATEX.Empty, ref recordedWavFilePlayerPerRequest, false, null);
                  tempCtmFileSpec = recordedWavFilePlayerPerRequest + ".xml";
                  prsi.DictationFileSpec = recordedWavFilePlayerPerRequest;
                }

                recPlayResult = PlayRecController.I.playFileVisible(prsi);

                if (bIsM4aFile == true)
                {
                  prsi.DictationFileSpec = tmpDictFileSpecForPlayerBeforeConversion;
                  // The converted copy and its XML are deleted after playback, because they exist
                  // only for this session.
                  if (PathHlp.CommonFastFileExists(recordedWavFilePlayerPerRequest))
                  {
                    DirectoryHelper.deleteFileSafe(recordedWavFilePlayerPerRequest);
                  }

                  if (PathHlp.CommonFastFileExists(tempCtmFileSpec))
                  {
                    DirectoryHelper.deleteFileSafe(tempCtmFileSpec);
                  }
                }
                break;
              default:
                m_bProcExistingCanceled = true;
                break;
            }

            // A cancelled or wrong password, or the backup mechanism named below, ends in the
            // cancel path, and clearing the suspended flag keeps it from choosing a suspended
            // destination.
            if (recPlayResult.PasswordCanceled == true)
            {
              m_bProcExistingCanceled = true;
              m_bProcExistingSuspended = false;
              // canceled may be because of the .#*. backup mechanism or wrong/canceled password
            }
            else
            {
              // Use the file for player
              if (DictFileMan.IsFileDSSEncrypted(sDictFileSpec) || String.IsNullOrEmpty(encryptionPassword))
              {
                // Password may have changed during play (in case the .#*. mechanism is applied)
                encryptionPassword = recPlayResult.DSSPassword;
              }


              // Taken from the player's result, so the finally block only finalizes a data
              // exchange file that the player actually created.
              dataExchangeFileCreated = recPlayResult.DataExchangeFileCreated;
            }

          }
          catch (ConvertM4AException ex)
          {
            // A failed m4a conversion shows the localized help and then goes through the normal
            // cancel path below.
            m_bProcExistingCanceled = true;
            new M4AConvertHelper().ShowHelp(ex.LocalizedMessage);
          }
          catch (ExAudioComException e)
          {
            // a template added at start is unlinked again
            if (templateWasAdded == true)
            {
              // Unlinking the template is best effort; a failure here must not hide the audio
              // error shown below.
              try
              {
                workingDictPropObject.MainDocumentFileName = "";
                workingDictPropObject.SaveDictationProperties();
              }
              catch { }
            }

            // An audio error ends the run as a user abort. The data exchange file is not
            // finalized, and the finally block restores the previous state.
            userAborted = true;
            dataExchangeFileCreated = false;
            ErrorHelper.ShowErrorMessage(e);
            return;
          }
          finally
          {
            // Runs even on the error return above, so the temporary XML path is cleared and the
            // player event handlers are unregistered whatever way the tool closed.
            m_sTmpDictXMLFullFileSpec = "";

            unregisterProcExistingPlayerEventHandlers();
          }


          // MR - Aborted
          if (m_bProcExistingCanceled == true)
          {
            // MR: "DictationUsedBySomeoneElse"
            Trace.Log("processExistingDictation: set canceled dictation states");
            // On cancel the data exchange file, if one was created, is finalized for the listed
            // file rather than for a converted copy.
            lastCreatedDataExchangeFile = sDictFileSpec;
            {
              // set back state
              string optionalUserName = oldDictationStates == null ? null : oldDictationStates.OldLastUserName;
              // Writes back the state and last user captured before the tool opened, so the
              // dictation shows as it did before.
              setDictationState(_deleteFiles.OrigDictFileSpec, startingDictPropObj, currentState, false, optionalUserName, false);

              // If the web drive cancel reports false, the run returns here and skips the refresh
              // and cleanup below; the finally block still runs.
              if (ProcessDictationOnWebDrive(_deleteFiles.OrigDictFileSpec, RecordOrTranscribeDictationType.Cancel) == false)
              {
                return;
              }

              FolderManagement.FolderDSManager.I.refreshDictationEntry(_deleteFiles.OrigDictFileSpec);

              // When a conversion produced a separate working file, it gets the same restored
              // state and list entry.
              if (_workingDictFiles.OrigDictFileSpec != _deleteFiles.OrigDictFileSpec)
              {
                // set back state for converted _workingDictFiles
                setDictationState(_workingDictFiles.OrigDictFileSpec, currentState, optionalUserName, false);
                FolderManagement.FolderDSManager.I.refreshDictationEntry(_workingDictFiles.OrigDictFileSpec);
              }

              ErrorRecoveryHelper.clearLastFileInfo();
              m_sMainDocumentFileName = "";
            }
            // Returns with userAborted and canceled both false, so the finally block deletes the
            // temporary copies instead of restoring the state again.
            return;
          }
          m_sMainDocumentFileName = "";

          // save and update the dictation info in the XML file, if exists
          updateXMLFromSoundFile(_workingDictFiles.OrigXmlFileSpec, _workingDictFiles.OrigDictFileSpec, false, recPlayResult);
          if (bDictating)
          {
            // Only the author's run stores audio properties taken from the dictation object the
            // PlayRecController used.
            saveAudioRelatedDictationProperties(_workingDictFiles.OrigDictFileSpec, PlayRecController.I.Dictation);
          }

          // MR - Set Final State
          enDictationState finalState;
          if (bDictating)
          {
            // For the author, suspended gives aarAuthorSuspended and anything else
            // aarAuthorFinished, unless the queue mapping below replaces it.
            finalState = m_bProcExistingSuspended ? enDictationState.aarAuthorSuspended : enDictationState.aarAuthorFinished;
            if (bIsDragonQueueDictation)
            {
              // MR Dragon Queue
              switch (recorderFormFinishReason)
              {
                // A finished queue item is treated as delivered and the current user is stamped as
                // transcriptionist. An undefined finish becomes ccnCorrectionInitiated.
                case FormFinishReason.FinishAsFinished:
                  finalState = enDictationState.atdTransDeliv;
                  IDictationProperty dragonDictProps = DictContWrapper.getDictationPropertyObject(_workingDictFiles.OrigDictFileSpec);
                  dragonDictProps.Transcriptionist = CommonEnv.I.UserName;
                  dragonDictProps.SaveDictationProperties();
                  break;
                case FormFinishReason.CloseAsSuspended:
                  finalState = enDictationState.aarAuthorSuspended;
                  break;
                case FormFinishReason.FinishAsUndefined:
                  finalState = enDictationState.ccnCorrectionInitiated;
                  break;
              }
            }
          }
          else
          {
            // For the transcriptionist, suspended gives atrTransSuspended and anything else
            // atdTransDeliv.
            finalState = m_bProcExistingSuspended ? enDictationState.atrTransSuspended : enDictationState.atdTransDeliv;
          }

          if (isCorrectionProcess)
          {
            switch (recorderFormFinishReason)
            {
              // A finished correction is delivered with the current user as transcriptionist. With
              // adaptation collection on, the corrected file (or for m4a its converted copy,
              // deleted afterwards) is copied for adaptation.
              case FormFinishReason.FinishAsFinished:
                finalState = enDictationState.atdTransDeliv;
                IDictationProperty correctedDictProps = DictContWrapper.getDictationPropertyObject(_workingDictFiles.OrigDictFileSpec);
                correctedDictProps.Transcriptionist = CommonEnv.I.UserName;
                correctedDictProps.SaveDictationProperties();
                if (UserSettController.QuickAccess.SR_CollectAdaptationEnabled)
                {
                  DictCopyHelper.copyDictationsForAdaptation(bIsM4aFile ? tempDictFileSpecForAdaptationSSM : _workingDictFiles.OrigDictFileSpec);
                  if (bIsM4aFile)
                  {
                    DictContWrapper.deleteDictation(tempDictFileSpecForAdaptationSSM);
                  }
                }
                break;
              case FormFinishReason.CloseAsSuspended:
                finalState = enDictationState.ccnCorrectionSuspended;
                break;
            }
          }

          // Convert at close
          if (isStateInFinish(finalState) && UserSettController.QuickAccess.AutoConv_AtFinishAutoConvEnabled && !startingDictPropObj.IsSrDictation)
          {
            // SendLater skips the conversion at close; the file goes to the recognition queue as
            // it is.
            if (_lastDictFinishOption.HasValue == false || _lastDictFinishOption.Value != DictFinishOption.SendLater)
            {
              Trace.Log("processExistingDictation: convert at close");
              convertExistingDictation(UserSettController.QuickAccess.AutoConv_AtFinishWAVAudioFormatBinary, ref _workingDictFiles, false, enWebDriveSynchronizationMode.Off);
              convertedWebDeleteAllowed = true;
              // The converted file becomes the one the data exchange file refers to.
              lastCreatedDataExchangeFile = _workingDictFiles.OrigDictFileSpec;
            }
          }
          Trace.Log("processExistingDictation: final state:" + finalState.ToString());


          // MR - Dependent Properties
          IDictationProperty currDictProps = DictContWrapper.getDictationPropertyObject(_workingDictFiles.OrigDictFileSpec); // *** it must be after controller EXIT !!!

          // MR Dragon Queue
          if (bDictating == false && currDictProps.IsSrDictation == true && detailsOfCurrentWorkflow.Action == WorkflowAction.Player &&
            UserSettController.QuickAccess.SR_CorrectionUseDigitalTranscriptionWorkflowForPending)
          {
            // A pending SR dictation played in the Player under the digital transcription setting
            // is turned into a Live dictation without the SR mark.
            currDictProps.IsSrDictation = false;
            currDictProps.DictationType = DictationType.Live;
            currDictProps.SaveDictationProperties();
          }
          // MR Dragon Queue

          // MR: "PropertiesDialogMustBeClosed"
          if (needToDisplayDictPropDlg(currDictProps, false, bDictating, finalState))
          {
            // The closing dialog is decided with the final state rather than the start state.
            Trace.Log("processExistingDictation: show dict. prop dialog at close ");
            displayDictPropDlg(_workingDictFiles.OrigDictFileSpec, new DictPropDialogButtonPressedEventHandler(onProcExistingEndPropDlgButtonClick), true, null,
              detailsOfCurrentWorkflow.Action == WorkflowAction.SimplePlayer);

            // Cancelling this dialog only discards its edits; processing goes on.
            if (m_bPostProcExistingDialogCanceled == false)
            {
              DictContWrapper.DictPropUI.SaveDictationProperties();
            }
          }

          // Properties are read again because the dialog may have saved changes, and editable
          // properties are then applied if that feature is enabled.
          currDictProps = DictContWrapper.getDictationPropertyObject(_workingDictFiles.OrigDictFileSpec); // *** it must be after controller EXIT !!!
          // MR: "DR_AutoApplyEditableProperties"
          StorePropertyController.I.SaveEditablePropertiesIfEnabled(currDictProps);

          // MR - Document / Template
          if (bDictating == true && finalState == enDictationState.aarAuthorFinished
            && UserSettController.QuickAccess.Rules_EnableTemplates &&
            String.IsNullOrEmpty(currDictProps.MainDocumentFileName))
          {
            // add template only once
            AddTemplateToDigitalDictation(_workingDictFiles.OrigDictFileSpec, currDictProps, false);
          }

          // MR - Encrypt Final
          // DSS encryption part
          bool needToEncryptMainDocument = false;

          if (bDictating == true)
          {
            // The && parts bind tighter than ||, so the block runs when no finish option was
            // chosen or when it is none of SendLater, Misrecognized and BadAudioQuality.
            if (_lastDictFinishOption.HasValue == false ||
                  _lastDictFinishOption.Value != DictFinishOption.SendLater &&
                  _lastDictFinishOption.Value != DictFinishOption.Misrecognized &&
                  _lastDictFinishOption.Value != DictFinishOption.BadAudioQuality)
            {
              bool needToEncryptDSS = false;
              // For an unencrypted or DSSencryptedDictSource source, encryption follows the
              // settings: always for finished or suspended dictations, for DSSencryptedDictSource,
              // or when mail or FTP delivery is available and that setting asks for it.
              if ((encryptedDictSource == false) || DSSencryptedDictSource)
              {
                // convert this dictation to DSS, if necessary
                if (UserSettController.QuickAccess.Encr_EncryptAllSuspendedFinishedAuth || DSSencryptedDictSource ||
                   ((finalState == enDictationState.aarAuthorFinished || finalState == enDictationState.aarAuthorSuspended) &&
                    UserSettController.QuickAccess.Encr_EncryptSentByMailFtpAuth &&
                    (DeliveryController.IsDictFinishDelEmailAvailable || DeliveryController.IsDictFinishDelFTPAvailable)))
                {
                  needToEncryptDSS = true;
                }
              }
              else if (encryptedDictSource && (DictFileMan.IsFileEncrypted(_workingDictFiles.OrigDictFileSpec) == false))
              {
                needToEncryptDSS = true;
              }

              if (needToEncryptDSS == true)
              { // check whether original audio file is encrypted / encrypt it if necessary with speechexec encryption as check used upper one
                // The file may first be converted from DS2 and get a new path. An empty result
                // from encryptDictationByAuthor keeps the previous path.
                _workingDictFiles.OrigDictFileSpec = ConvertHelper.convertDS2ToDSSIfNeeded(_workingDictFiles.OrigDictFileSpec, true, false);
                string encryptedFileFullPath = EncryptionHelper.encryptDictationByAuthor(_workingDictFiles.OrigDictFileSpec, EncryptionHelper.enUseTmpPassword.NO, encryptionPassword,
                  DSSencryptedDictSource ? enEncryptMode.Convert : enEncryptMode.Encrypt);
                _workingDictFiles.OrigDictFileSpec = encryptedFileFullPath != "" ? encryptedFileFullPath : _workingDictFiles.OrigDictFileSpec;

                lastCreatedDataExchangeFile = _workingDictFiles.OrigDictFileSpec;
              }
              else if (encryptedDictSource && !String.IsNullOrEmpty(currDictProps.MainDocumentFileName))
              {
                // Without audio encryption, only a linked document that exists and is not yet
                // encrypted is encrypted again, using the password from the start.
                string fullPathOfDocOrigPath = _workingDictFiles.OrigDictFileSpec +
                  System.IO.Path.GetExtension(currDictProps.MainDocumentFileName);
                // SpeechExec encryption handling
                if (PathHlp.CommonFastFileExists(fullPathOfDocOrigPath) &&
                  DictContWrapper.DictFileMan.IsFileSpeechExecEncrypted(fullPathOfDocOrigPath) == false)
                {
                  DictContWrapper.DictFileMan.EncryptFileWithSpeechExecEncryption(fullPathOfDocOrigPath, FrmPwdDlg.EncryptionObject.DecryptString(encryptionPassword));
                }
              }
            }
          }
          else // transcriptionist
          {
            // The transcriptionist only re-encrypts the linked document. DSSencryptedDictSource
            // sources are left out of this step.
            if (encryptedDictSource && !DSSencryptedDictSource && !String.IsNullOrEmpty(currDictProps.MainDocumentFileName))
            {
              needToEncryptMainDocument = true;
            }
          }

          if (needToEncryptMainDocument)
          {
            string fullPathOfDocOrigPath = _workingDictFiles.OrigDictFileSpec +
              System.IO.Path.GetExtension(currDictProps.MainDocumentFileName);
            // SpeechExec encryption handling
            if (PathHlp.CommonFastFileExists(fullPathOfDocOrigPath) &&
              DictContWrapper.DictFileMan.IsFileSpeechExecEncrypted(fullPathOfDocOrigPath) == false)
            {
              // The password comes from the start of the run, else from the player's result, and
              // only when both are empty is the user asked through GetPasswordForFile with a
              // temporary password allowed.
              string encryptPwd2Use = !string.IsNullOrEmpty(encryptionPassword) ? encryptionPassword :
                (recPlayResult != null && !string.IsNullOrEmpty(recPlayResult.DSSPassword)) ? recPlayResult.DSSPassword : null;
              if (string.IsNullOrEmpty(encryptPwd2Use))
              {
                encryptPwd2Use = EncryptionHelper.GetPasswordForFile(fullPathOfDocOrigPath, currDictProps.Author,
                                                                               UserSettController.QuickAccess.Encr_UseAuthorProfilePwd ? EncryptionHelper.enCheckAuthorProfiles.YES : EncryptionHelper.enCheckAuthorProfiles.NO,
                                                                               EncryptionHelper.enUseTmpPassword.YES, false);
              }

              DictContWrapper.DictFileMan.EncryptFileWithSpeechExecEncryption(fullPathOfDocOrigPath, FrmPwdDlg.EncryptionObject.DecryptString(encryptPwd2Use));
            }
          }

          // MR - Move Final
          // automatic move to a finish directory
          string finalDictationDestinationFolderPath = "";
          // Used whenever the chosen destination folder cannot be written.
          string localWorkFolderPath = UserSettController.QuickAccess.USER_LOCALWORK_PATH;
          bool noFinalDestinationGivenCreateArchive = false;
          bool dictationArchived = false;
          bool suspendedDictationsInSuspFolder = false;

          // A transcriptionist who finishes always goes through ArchiveDocument below. Whether the
          // file is also moved to today's archive folder depends on Dict_ArchiveWhenFinishedTrans.
          if ((bDictating == false) && (m_bProcExistingSuspended == false))
          {
            dictationArchived = UserSettController.QuickAccess.Dict_ArchiveWhenFinishedTrans;
            noFinalDestinationGivenCreateArchive = true;
          }

          if (m_bProcExistingSuspended == true)
          {
            // A suspended dictation stays where it came from unless the role's setting sends
            // suspended work to its suspended folder.
            finalDictationDestinationFolderPath = _deleteFiles.OrigDictFileFullPath;

            suspendedDictationsInSuspFolder = bDictating ? 
              UserSettController.QuickAccess.Dict_MoveSuspDictToDictSuspFolder : UserSettController.QuickAccess.Dict_MoveSuspTransToTransSuspFolderTrans;
            if (suspendedDictationsInSuspFolder == true)
            {
              finalDictationDestinationFolderPath = bDictating ?
                UserSettController.QuickAccess.GetAppropriateFolderPathForDictation(
                  _deleteFiles.OrigDictFileSpec, Zentevik.GALNENIA.SpeechExec.Common.IDs.FolderType.AUTH_SUSPENDED_FOLDER)
                : UserSettController.QuickAccess.GetAppropriateFolderPathForDictation(
                  _deleteFiles.OrigDictFileSpec, Zentevik.GALNENIA.SpeechExec.Common.IDs.FolderType.TRAN_SUSPENDED_FOLDER);
            }
          }
          else
          {
            bool isSpeechDrive = mWebDriveUtility.IsWebDrivePath(_deleteFiles.OrigDictFileSpec);

            // The author goes to the finish folder. The transcriptionist goes to today's archive
            // folder when archiving, or gets "" meaning no move.
            finalDictationDestinationFolderPath =
                      bDictating ? UserSettController.QuickAccess.GetAppropriateFolderPathForDictation(
                        _deleteFiles.OrigDictFileSpec, Zentevik.GALNENIA.SpeechExec.Common.IDs.FolderType.AUTH_FINISH_FOLDER) :
                      dictationArchived ? ArchiveHelper.createTodaysArchiveFolder(isSpeechDrive) : "";

            // A plain author recording, or a queue item finished as undefined, may be redirected
            // to the folder of the author profile, and then to a subfolder built from its
            // properties. For web drive files the profile folder is not used.
            if (bDictating == true && isCorrectionProcess == false &&
              (bIsDragonQueueDictation == false || recorderFormFinishReason == FormFinishReason.FinishAsUndefined))
            {
              IDictationProperty propObj = DictContWrapper.getDictationPropertyObject(_workingDictFiles.OrigDictFileSpec);
              if ((propObj.Author != null) && (propObj.Author != "") && (!isSpeechDrive))
              {
                string _sEmailReturnAddress = UserSettController.I.getDestinationFolderFromAuthorProfile(propObj.Author);

                if (_sEmailReturnAddress != "")
                {
                  finalDictationDestinationFolderPath = DPMAutoDownloadHelper.determineFolder(_sEmailReturnAddress, finalDictationDestinationFolderPath);
                }
              }
              finalDictationDestinationFolderPath = getAndCreatePropertyBasedSubFolder(finalDictationDestinationFolderPath, propObj);
            }
            else if (bDictating == true && (isCorrectionProcess || bIsDragonQueueDictation) && recorderFormFinishReason == FormFinishReason.FinishAsFinished)
            {
              // A finished correction or queue item from the author is archived, so
              // ArchiveDocument also runs for it.
              finalDictationDestinationFolderPath = ArchiveHelper.createTodaysArchiveFolder(isSpeechDrive);
              noFinalDestinationGivenCreateArchive = true;
            }
            else
            {
              finalDictationDestinationFolderPath = getAndCreatePropertyBasedSubFolder(finalDictationDestinationFolderPath, DictContWrapper.getDictationPropertyObject(_workingDictFiles.OrigDictFileSpec));
            }
          }

          bool finalDestinationIsWritable = true;
          
          Trace.Log("processExistingDictation: final path:" + finalDictationDestinationFolderPath);

          if (bDictating)
          {
            // The author's destination is checked for write access; when it fails the dictation
            // goes to the local work folder instead.
            if (finalDictationDestinationFolderPath != "" && DirectoryHelper.directoryWritable(finalDictationDestinationFolderPath) == false)
            {
              finalDestinationIsWritable = false;
              finalDictationDestinationFolderPath = localWorkFolderPath;
              Trace.Log("processExistingDictation: final path changed to LOCALWORK:" + localWorkFolderPath);
            }
          }
          else
          {
            // For the transcriptionist, write access is checked for a non-archive destination, and
            // for an empty destination when archiving or a suspended folder was expected.
            if (((dictationArchived == false) && (finalDictationDestinationFolderPath != "")) ||
              ((finalDictationDestinationFolderPath == "") && (dictationArchived || suspendedDictationsInSuspFolder)))
            {
              if (DirectoryHelper.directoryWritable(finalDictationDestinationFolderPath) == false)
              {
                finalDestinationIsWritable = false;
                finalDictationDestinationFolderPath = localWorkFolderPath;
                Trace.Log("processExistingDictation: final path changed to LOCALWORK:" + localWorkFolderPath);
              }
            }
            // With no destination but a converted temporary copy, the original's folder becomes
            // the destination, so the converted result replaces the original there.
            if (finalDictationDestinationFolderPath == "" && convertedWebDeleteAllowed == true && needToCreateTmpDictation == true)
            {
              finalDictationDestinationFolderPath = DirectoryHelper.getDirectory(_deleteFiles.OrigDictFileFullPath);
            }
          }

          // move the file to the final destination
          DictFiles _finalDictFiles = new DictFiles(_workingDictFiles.OrigDictFileSpec, finalDictationDestinationFolderPath);

          // GetFinalDictationState may still change the state before it is written.
          finalState = GetFinalDictationState(finalState);

          // The state is written both on the original and on the file name in the destination
          // folder, before the copy, so each of them reflects the outcome.
          setDictationState(_deleteFiles.OrigDictFileSpec, firstChkDlgDisplayAtEnd ? enDictationState.atdTransDeliv : finalState, lastUserName, false);

          setDictationState(_finalDictFiles.OrigDictFileSpec, firstChkDlgDisplayAtEnd ? enDictationState.atdTransDeliv : finalState, lastUserName, false);

          if (noFinalDestinationGivenCreateArchive == true)
          {
            // The archive step gets the password so that encrypted dictations can be handled.
            ArchiveHelper.ArchiveDocument(_finalDictFiles.OrigDictFileSpec, encryptionPassword);

            // reset hidden Archive folder
            if (finalDestinationIsWritable == true)
            {
              // MR - Archive
              bool isArchiveFolderIsNotVisible = false;
              // The archive folder's visibility comes from the local folder item or, for web drive
              // paths, from the web drive settings. Any failure reading the web drive setting
              // counts as not visible.
              SpExec.WebDrive.Client.Activation.ClientSettings.WebDriveSettingsController mWebDriveSettingsController = ObjectFactory.GetInstance<SpExec.WebDrive.Client.Activation.ClientSettings.WebDriveSettingsController>();
              Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems.FolderItem si = null;

              bool isWebDrivePath = ObjectFactory.GetInstance<SpExec.WebDrive.Client.WebDriveUtility>().IsWebDrivePath(finalDictationDestinationFolderPath);
              if (!isWebDrivePath)
              {
                si = bDictating ? UserSettController.I.getFolderItem(Zentevik.GALNENIA.SpeechExec.Common.IDs.FolderType.AUTH_ARCHIVE_FOLDER)
                                : UserSettController.I.getFolderItem(Zentevik.GALNENIA.SpeechExec.Common.IDs.FolderType.TRAN_ARCHIVE_FOLDER);

                isArchiveFolderIsNotVisible = !si.Visible;
              }
              else
              {
                try
                {
                  isArchiveFolderIsNotVisible = mWebDriveSettingsController.GetSELiveFolderVisibility(WebDriveFolderTypes.Archive) == false;
                }
                catch
                {
                  isArchiveFolderIsNotVisible = true;
                }
              }

              // show warning dialog once
              if (isArchiveFolderIsNotVisible && UserSettController.QuickAccess.WL_DisplayArchiveFolderVisibilityWarning)
              {
                // The question is asked only while WL_DisplayArchiveFolderVisibilityWarning is on.
                // Answering Yes makes the archive folder visible, and ticking the box turns off
                // the question for later runs.
                FrmMessageWithDisableChk frmMessageWithDisableChk = new FrmMessageWithDisableChk();
                frmMessageWithDisableChk.CheckBoxText = WLStrings.TEXT_DO_NOT_SHOW_THIS_WARNING_AGAIN;
                frmMessageWithDisableChk.Title = WLStrings.MESSAGE_ARCHIVE_FOLDER_NOT_VISIBLE_CAPTION;
                frmMessageWithDisableChk.MessageBoxButtons = MessageBoxButtons.YesNo;
                frmMessageWithDisableChk.Message = string.Format(WLStrings.MESSAGE_DICTATION_MOVED_TO_ARCHIVE_SHALL_ARCHIVE_BE_DISPLAYED,
                                                                   (System.IO.Path.GetFileName(_finalDictFiles.OrigDictFileSpec)));

                frmMessageWithDisableChk.Icon = SystemIcons.Question;

                if (frmMessageWithDisableChk.ShowDialog() == DialogResult.Yes)
                {
                  if (!isWebDrivePath)
                  {
                    si.Visible = true;

                    UserSettController.I.setFolderItem(si);
                  }
                  else
                  {
                    try
                    {
                      mWebDriveSettingsController.SetSELiveFolderVisibility(WebDriveFolderTypes.Archive, true);
                    }
                    catch
                    {
                    }
                  }
                }

                UserSettController.QuickAccess.WL_DisplayArchiveFolderVisibilityWarning = !frmMessageWithDisableChk.CheckBoxChecked;
              }
              // end of archive visibility
            }
          }

          // maybe we need to keep at least one copy for finish
          bool keepCopyForFinish = (finalDictationDestinationFolderPath != "" && _finalDictFiles.OrigDictFileFullPath.ToLower() != finalDictationDestinationFolderPath.ToLower());


          // MR - To Final Folder
          if (keepCopyForFinish == true)
          {
            // A copy is made when a destination exists and the working file's folder differs from
            // it, compared case-insensitively. For example work in C:\temp with destination
            // D:\finish makes a copy; an identical folder does not.
            if (bDictating == true)
            {
              // The copy helpers return the updated DictFiles. From here on TmpDictFileSpec names
              // the file in the destination, and later steps use it as the final file.
              _finalDictFiles = copyToFinalForAuthor(sDictFileSpec, _finalDictFiles, finalDictationDestinationFolderPath);
            }
            else
            {
              _finalDictFiles = copyToFinalForTrans(encryptedDictSource, convertedWebDeleteAllowed, sDictFileSpec, _finalDictFiles,
                finalDictationDestinationFolderPath, encryptionPassword, noFinalDestinationGivenCreateArchive);
            }

            FolderManagement.FolderDSManager.I.refreshDictationEntry(_finalDictFiles.OrigDictFileSpec);
            lastCreatedDataExchangeFile = _finalDictFiles.TmpDictFileSpec;
          }

          if (finalDictationDestinationFolderPath != "") // MR
          {
            // The copied file gets the final state as well, because the state written earlier may
            // not have carried over to the copy.
            setDictationState(_finalDictFiles.TmpDictFileSpec, firstChkDlgDisplayAtEnd ? enDictationState.atdTransDeliv : finalState, lastUserName, false);
          }

          if (!bDictating)
          {
            // The transcriptionist's notification reports suspended or finished, using the final
            // file's path.
            sendMailNotifIfConfigured(_finalDictFiles.OrigDictFileSpec,
              m_bProcExistingSuspended ? enNotificationStates.PlayingSuspended : enNotificationStates.PlayingFinished);
          }

          bool origDictationDeleted = false;
          Trace.Log("processExistingDictation: delete orig files");

          // suspended files moved to the Suspended folder should be deleted
          bool deleteSuspendedOriginal = finalState == enDictationState.ccnCorrectionSuspended ||
            (!bDictating && finalState == enDictationState.atrTransSuspended);

          // A suspended correction, or a transcriptionist's suspended dictation placed in a
          // separate suspended folder, removes the original so it is not listed twice.
          if (deleteSuspendedOriginal && suspendedDictationsInSuspFolder && _finalDictFiles.TmpDictFileSpec.ToLower() != _deleteFiles.OrigDictFileSpec.ToLower())
          {
            DictContWrapper.deleteDictation(_deleteFiles.OrigDictFileSpec);
            origDictationDeleted = true;
          }

          bool dictationFinished;
          // Finished means: for the author, one of four author states; for the transcriptionist,
          // only atdTransDeliv; for an SR author, delivered or correction initiated. For example
          // an author's atdTransDeliv counts only if the dictation is SR.
          if (bDictating && (finalState == enDictationState.aarAuthorFinished ||
                             finalState == enDictationState.aarAuthorSuspended ||
                             finalState == enDictationState.lrcLocalRecording ||
                             finalState == enDictationState.ctyStandardAuthor))
          {
            dictationFinished = true;
          }
          else if (!bDictating && finalState == enDictationState.atdTransDeliv)
          {
            dictationFinished = true;
          }
          else if (startingDictPropObj.IsSrDictation && bDictating)
          {
            dictationFinished = finalState == enDictationState.atdTransDeliv || finalState == enDictationState.ccnCorrectionInitiated;
          }
          else
          {
            dictationFinished = false;
          }

          if (dictationFinished)
          {
            // delete original dictation if it is no more needed to prevent "transcribed dictation
            // reset to pending" bug
            if (_deleteFiles.OrigDictFileSpec.ToLower() != _finalDictFiles.TmpDictFileSpec.ToLower())
            {
              // The original is deleted unless the transcriptionist keeps originals and the file
              // was neither archived nor converted.
              bool deleteOK = true;
              if (bDictating == false && UserSettController.QuickAccess.Dict_DeleteWhenFinishedTrans == false
                && dictationArchived == false && convertedWebDeleteAllowed == false)
              {
                deleteOK = false;
              }
              if (deleteOK == true)
              {
                DictContWrapper.deleteDictation(_deleteFiles.OrigDictFileSpec);
                origDictationDeleted = true;
              }
              else if ((bDictating == false) && (keepCopyForFinish == false) && (needToCreateTmpDictation == true))
              {
                // if the final file is deleted without moving, the MainDocumentFileName may be different than voice file
                // name and voice and dss may be located in different places for transcriptionist user

                string voiceName = currDictProps.MainDocumentFileName;
                // When the original stays and the work happened on a temporary copy that was not
                // moved, the document is copied back next to the original, because its name may
                // differ from the audio file.
                if (!String.IsNullOrEmpty(voiceName))
                {
                  try
                  {
                    string voiceFilePath = _finalDictFiles.OrigDictFileSpec + System.IO.Path.GetExtension(voiceName);
                    string voiceCopyPath = _deleteFiles.OrigDictFileSpec + System.IO.Path.GetExtension(voiceName);
                    DirectoryHelper.copyFile(voiceFilePath, voiceCopyPath);
                  }
                  catch
                  { }
                }

                try
                {
                  // The finished XML is copied over the original's XML, and for encrypted sources
                  // the Encrypted property is set on it again.
                  DirectoryHelper.copyFile(_finalDictFiles.OrigXmlFileSpec, _deleteFiles.OrigXmlFileSpec);
                  // update dictation encyption info
                  if (encryptedDictSource == true)
                  {
                    IDictationProperty _propObj = DictContWrapper.getDictationPropertyObject(_deleteFiles.OrigXmlFileSpec);
                    _propObj.SetCustomProperty("Encrypted", true);
                    _propObj.SaveDictationProperties();
                  }
                }
                catch
                { }
              }
            }

            if (bDictating)
            {
              Trace.Log("processExistingDictation: rename file when author finished");
              // An author's finished file may be renamed from its properties. The final DictFiles
              // are rebuilt from the new name, and when that folder is the original's folder the
              // original counts as gone.
              FileOperationResult renameResult = RenameByDictPropsHelper.I.renameByDictProps(_finalDictFiles.TmpDictFileSpec, true, false);
              if (renameResult.OperationHappened)
              {
                _finalDictFiles = new DictFiles(renameResult.DestinationFileInfo.FullName, _finalDictFiles.TmpDictFileFullPath);
                lastCreatedDataExchangeFile = _finalDictFiles.TmpDictFileSpec;
                if (String.Compare(_deleteFiles.OrigDictFileFullPath, _finalDictFiles.TmpDictFileFullPath, true) == 0)
                {
                  origDictationDeleted = true;
                }
              }
              // Backup copies are made of the final file under the finish-backup title.
              createBackupCopies(new string[] { _finalDictFiles.OrigDictFileSpec }, WLStrings.MESSAGE_TITLE_DICT_FINISH_BACKUP);
            }
          }

          // Telemetry for finished dictations
          try
          {
            // SR dictations are reported only when finished through the tool; other dictations
            // whenever they are not suspended. Any telemetry error is logged and ignored.
            if (currDictProps.IsSrDictation ? recorderFormFinishReason == FormFinishReason.FinishAsFinished : !m_bProcExistingSuspended)
            {
              currDictProps = DictContWrapper.getDictationPropertyObject(_finalDictFiles.TmpDictFileSpec);
              SEProTelemetryArguments telemetryArguments = SEProTelemetryHelper.GetTelemetryArguments(_finalDictFiles.TmpDictFileSpec,
                currDictProps.DictationLength, currDictProps.Encrypted, currDictProps.IsSrDictation);
              SEProTelemetry.TrackEvent(SEProTelemetryHelper.SEProTelemetryEvent_TranscriptionFinished, new (string, object)[]
              {
                ("dictationType", currDictProps.IsSrDictation ? SEProTelemetryDictationType.SRDragonNaturallySpeaking.ToString() : SEProTelemetryDictationType.ClassicRecording.ToString()),
                ("fileExtension", telemetryArguments.FileExtension),
                ("dictationLength", telemetryArguments.DictationLength),
                ("encrypted", telemetryArguments.IsEncrypted),
                ("DragonNaturallySpeakingEdition", telemetryArguments.DragonNaturallySpeakingEdition),
                ("DragonNaturallySpeakingVersion", telemetryArguments.DragonNaturallySpeakingVersion)
              });
            }
          }
          catch (Exception _ex)
          {
            Trace.LogError(_ex);
          }

          // MR - e-Mail / FTP
          if (dictationFinished)
          {
            bool deliveryDone = false;

            // Mail and FTP delivery run only for local files with the delivery subsystem
            // available, not SendLater, and not in the Dragon queue. The |= makes both deliveries
            // run and records whether either one happened.
            if (isWebDriveDictation == false && DeliveryController.IsDeliverySubsystemAvailable)
            {
              if (_lastDictFinishOption == null || _lastDictFinishOption != DictFinishOption.SendLater)
              {
                if (PathHlp.IsDragonDictation(_workingDictFiles.OrigDictFileSpec) == false)
                {
                  deliveryDone = DeliveryController.I.dictFinishEMailDeliverDictationIfConfigured(_finalDictFiles.TmpDictFileSpec);
                  deliveryDone |= DeliveryController.I.dictFinishFTPDeliverDictationIfConfigured(_finalDictFiles.TmpDictFileSpec);
                }
              }
            }

            // MR: "DR_RemoveConvertedFilesAfterADD"
            if (deliveryDone == true && UserSettController.QuickAccess.Dict_RemoveSuccessfulDeliveriesFromFinish)
            {
              // After a successful delivery the final file is removed from the finish folder when
              // Dict_RemoveSuccessfulDeliveriesFromFinish is set.
              DictContWrapper.deleteDictation(_finalDictFiles.TmpDictFileSpec);
            }
          }

          // MR - Add to Queue
          RecognitionItemInformationBase newItemInfo = null;
          if (_lastDictFinishOption != null && _lastDictFinishOption == DictFinishOption.SendLater)
          {
            // The code treats a non-null return from the queue as a rejection and shows its
            // reason. Null means the item was added.
            newItemInfo = SRController.I.QueueManager.Add(_finalDictFiles.TmpDictFileSpec);

            if (newItemInfo != null)
            {
              FormManager.MsgBox(WLStrings.MESSAGE_ERROR_DICTATION_CANNOT_BE_ADDED_TO_SR_QUEUE_WITH_REASON + Environment.NewLine + newItemInfo.RejectionReason,
                WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
          }

          if (isWebDriveDictation == true)
          {
            // When no final file name exists, the original's name is uploaded instead.
            string finishFileSpec = String.IsNullOrEmpty(_finalDictFiles.TmpDictFileSpecCaseSensitive) ?
                                           _deleteFiles.OrigDictFileSpecCaseSensitive : _finalDictFiles.TmpDictFileSpecCaseSensitive;

            // A deleted original is cancelled offline. If the finished file sits elsewhere, the
            // cancel also places it into the local work folder.
            if (origDictationDeleted == true)
            {
              if (String.Compare(_deleteFiles.OrigDictFileSpec, finishFileSpec, true) == 0)
              {
                transferParam = new SpExec.WebDrive.Client.ThreadParams.RecordOrTranscribeDictationThreadParam(_deleteFiles.OrigDictFileSpec, RecordOrTranscribeDictationType.OfflineCancel);
              }
              else
              {
                transferParam = new SpExec.WebDrive.Client.ThreadParams.RecordOrTranscribeDictationThreadParam(_deleteFiles.OrigDictFileSpec, finishFileSpec, RecordOrTranscribeDictationType.OfflineCancelAndPlaceToWorkLocalFolder);
              }
            }
            else
            {
              // Upload the new dictation to SpeechDrive
              transferParam = new SpExec.WebDrive.Client.ThreadParams.RecordOrTranscribeDictationThreadParam(finishFileSpec, RecordOrTranscribeDictationType.Finish);
            }

            {
              WebDriveProcess process = new WebDriveProcess();
              // An aborted upload ends the run here, and the finally block still finalizes the
              // data exchange file and deletes temporary files.
              process.Start(finishFileSpec, new ParameterizedThreadStart(UploadDictationToWebDrive), transferParam);
              if (transferParam.IsAborted == true)
              {
                return;
              }

              // If the server renamed the dictation, the local DictFiles follow that name, and so
              // do the original's DictFiles when they point to the same file.
              if (String.Compare(finishFileSpec, ((RecordOrTranscribeDictationThreadParam)transferParam).DictationFileSpec, true) != 0)
              {
                // If name of the file has been changed duering offline recording
                // then we have to make the same change in the localwork folder too.
                if (String.Compare(_deleteFiles.OrigDictFileSpec, _finalDictFiles.TmpDictFileSpec, true) == 0)
                {
                  _deleteFiles = new DictFiles(((RecordOrTranscribeDictationThreadParam)transferParam).DictationFileSpec, _deleteFiles.TmpDictFileFullPath);
                }

                _finalDictFiles = new DictFiles(((RecordOrTranscribeDictationThreadParam)transferParam).DictationFileSpec, _finalDictFiles.TmpDictFileFullPath);
              }
            }
          }


          if (_lastDictFinishOption != null && _lastDictFinishOption == DictFinishOption.SendLater && newItemInfo == null 
            && _startOfflineQueueAfterItemAdded)
          {
            // The queue only starts automatically when the item was added without rejection and
            // _startOfflineQueueAfterItemAdded is set.
            SRController.I.StartQueueAutomaticallyAfterDictationWasAdded();
          }


          // update SpeechExec tree node
          Trace.Log("processExistingDictation: ");
          // The list entry is refreshed only if the final file still exists, since delivery may
          // have removed it.
          if (DirectoryHelper.CommonFastFileExists(_finalDictFiles.TmpDictFileSpec) == true)
          {
            FolderManagement.FolderDSManager.I.refreshDictationEntry(_finalDictFiles.TmpDictFileSpec);
          }

        }
        catch (Exception e)
        {
          // if storing the file fails it may be valuable to be able to retry ASO process later
          canceled = true;
          // Any error marks the run as canceled, so the recovery info is kept and the previous
          // state and web drive checkout are rolled back.
          ErrorHelper.ShowErrorMessage(e);
          return;
        }
        finally
        {
          if (dataExchangeFileCreated == true)
          {
            // The closing call gets no property object and refers to whichever file
            // lastCreatedDataExchangeFile names at this point.
            CreateDataExchangeFileIfNeeded(detailsOfCurrentWorkflow.Action, false, sDictFileSpec, lastCreatedDataExchangeFile, (IDictationProperty)null);
          }

          // On error the stored file info stays, so the work can be recovered later.
          if (!canceled)
          {
            // the file was stored and nothing happened
            ErrorRecoveryHelper.clearLastFileInfo();
          }

          // The state is only restored when the first state change produced a known previous
          // state.
          if (userAborted || canceled)
          {
            // restore state of original dictation on user abort or error
            if (currentState != (enDictationState)(-1))
            {
              // MR: "DictationUsedBySomeoneElse"
              setDictationState(_deleteFiles.OrigDictFileSpec, currentState, oldDictationStates == null ? null : oldDictationStates.OldLastUserName, false);
              ProcessDictationOnWebDrive(_deleteFiles.OrigDictFileSpec, RecordOrTranscribeDictationType.Cancel);
            }
          }
          else if (needToCreateTmpDictation == true)
          { // delete local copies in favour of the original file,
            // but only if we used local copies in the first place
            DictFiles deleteFiles = new DictFiles(sDictFileSpec, sDestFolderPath);
            // Temporary files are only deleted when they are not the listed file itself. Both the
            // temporary copy and the working file, which may be a converted or decrypted copy, are
            // deleted, and failures are only logged.
            if (sDictFileSpec.ToLower() != deleteFiles.TmpDictFileSpec.ToLower())
            {
              try
              {
                DictContWrapper.deleteDictation(deleteFiles.TmpDictFileSpec);
              }
              catch (Exception e)
              {
                Trace.LogError("processExistingDictation delete _deleteFiles.TmpDictFileSpec: ");
                Trace.LogError(e.Message);
              }
              try
              {
                DictContWrapper.deleteDictation(_workingDictFiles.OrigDictFileSpec);
              }
              catch (Exception e)
              {
                Trace.LogError("processExistingDictation delete _workingDictFiles.OrigDictFileSpec: ");
                Trace.LogError(e.Message);
              }
            }
          }
        }
      }
    }
  }
}
