/*
 * Implements three worklist commands on the active file list's selection: detaching a dictation's
 * attached main document, renaming one dictation, and encrypting or decrypting several dictations.
 * Each command reads the selection from the active FileListController and checks its preconditions
 * and user confirmations. For local paths it then works on the files directly; for WebDrive paths
 * it runs a worker through WebDriveProcess with a thread-parameter object. The worker marks
 * failure by setting IsAborted on that shared object and may overwrite the dictation path in it,
 * and the caller reads both right after Start returns. Finally blocks refresh grid and folder
 * data, and resume WebDrive auto synchronization if it was interrupted.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.DictController.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.UserInterface.Tools;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Dictation;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.UploadQueue;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.Views;
using SpeechExec.Core.UI.WinForms.Dialogs;
using SpExec.WebDrive.Client;
using SpExec.WebDrive.Client.Controllers;
using SpExec.WebDrive.Client.Helpers;
using SpExec.WebDrive.Client.ThreadParams;
using SpExec.WebDrive.Client.ViewModels.MultipleDictationOperations;
using SpExec.WebDrive.Client.ViewModels.SingleDictationOperations;
using SpExec.WebDrive.LocalCache.Model;
using Infragistics.Win.UltraWinGrid;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement
{
    #region FunctionalityHandlers

    /// <summary>
    /// This class contains all functionality handlers/processors.
    /// </summary>
    internal sealed partial class FunctionalityHandlers
    {
        #region Detach document

        /// <summary>
        /// Detach document.
        /// </summary>
        internal static void detachDocument()
        {
            Trace.LogEnter("FunctionalityHandlers", "detachDocument");
            // The controller is fetched outside the try block so that the finally block can still
            // refresh its selected row after any early return or exception.
            FileListController flc = MainGridController.ActiveController as FileListController;
            try
            {
                // The flag is set inside the try block, so the finally block always clears it and
                // raises OnFunctionalityProcessingFinished, even on the early returns below.
                IsFunctionalityBeingProcessed = true;

                if (flc == null)
                {
                    MessageBox.Show("FunctionalityHandlers.detachDocument() problem");
                    return;
                }

                string[] sel = flc.SelectedDictationFileSpecs;
                // Only exactly one selected dictation is handled; an empty or multiple selection
                // returns silently, though the finally block still runs.
                if (sel.Length != 1)
                {
                    return;
                }
                string dictSpec = sel[0];

                // This first worker run gets a parameter holding only the dictation spec and
                // happens before the properties are read; if the worker reports an abort, the
                // command ends before any dialog is shown.
                AttachDetachDocumentThreadParam threadParam = new AttachDetachDocumentThreadParam(dictSpec);
                new WebDriveProcess().Start(dictSpec, AttachDetachDocumentOnWebDrive, threadParam);

                if (threadParam.IsAborted)
                {
                    return;
                }

                IDictationProperty dpr = DictContWrapper.getDictationPropertyObject(dictSpec);

                // An empty MainDocumentFileName means no document is attached, and the command
                // then does nothing further.
                if (dpr.MainDocumentFileName != "")
                {
                    // The document path is the dictation's directory followed by the stored
                    // document name. If that file is missing on disk, the else branch reports an
                    // error instead of detaching.
                    string mainDocFileName = DirectoryHelper.getDirectory(dictSpec) + dpr.MainDocumentFileName;
                    if (DirectoryHelper.CommonFastFileExists(mainDocFileName))
                    {
                        // Based on the state of the dictation file, determine if some user confirmation is needed.
                        // Depending on the state, also decide to what state the document dictation file should be changed.
                        DocumentDetachOption detachOption = DictationHelper.GetDictationStateOptionForDocumentDetach(dpr.State);
                        // The warning is shown only when the state-based detach option carries
                        // one. Answering No cancels the command before anything has been changed.
                        if (detachOption.HasWarning == true && DialogResult.No == FormManager.MsgBox(detachOption.WarningMessage, WLStrings.FORM_TITLE_DETACH_DOCUMENT, MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                        {
                            // Operation canceled by the user.
                            return;
                        }

                        using (FolderSelectDialog folderBrowserDialog = FolderDialogHelper.getFolderBrowserdialog(curSelect:null,description:WLStrings.DESCRIPTION_DETACH_DOCUMENT))
                        {
                            // Any dialog result other than true is treated as a cancel.
                            if (folderBrowserDialog.ShowDialog(FormManager.I.TopMostForm) != true)
                                return;   // user cancel

                            IDictationProperty targetDpr = DictContWrapper.getDictationPropertyObject(dictSpec);
                            // A fresh property object is read only to build the target path, which
                            // is then dropped. For example, folder C:\Docs and document name
                            // letter.docx give C:\Docs\letter.docx.
                            string targetFileSpec = System.IO.Path.Combine(folderBrowserDialog.SelectedPath, targetDpr.MainDocumentFileName);
                            targetDpr = null;

                            // An existing file at the target path needs the user to confirm
                            // overwriting it, and No cancels the command.
                            if (DirectoryHelper.CommonFastFileExists(targetFileSpec))
                            {
                                DialogResult answ = FormManager.MsgBox(WLStrings.MESSAGE_FILE_ALREADY_EXISTS_AT_DEATCH_DOCUMENT, WLStrings.FORM_TITLE_DETACH_DOCUMENT, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (answ == DialogResult.No)
                                {
                                    return;
                                }
                            }

                            string password = null;
                            if (dpr.Encrypted)
                            {
                                // The password is requested for the main document. The user
                                // setting picks whether author profile passwords are checked, cast
                                // to the enum as 1 or 0. A null or empty result, such as after a
                                // cancelled dialog, stops the command before any property or state
                                // change.
                                password = EncryptionHelper.GetPasswordForFile(mainDocFileName, dpr.Author, (EncryptionHelper.enCheckAuthorProfiles)(UserSettController.QuickAccess.Encr_UseAuthorProfilePwd ? 1 : 0), EncryptionHelper.enUseTmpPassword.NO, false, WLStrings.TEXT_DETACH_ENCRYPTED_DOCUMENT_EXPLANATION);
                                if (string.IsNullOrEmpty(password))
                                {
                                    return;
                                }
                            }

                            // Determine if the dictation has to be removed from the speech recognition queue or dissociated from spellcheck queue.
                            if (detachOption.RemoveIsSrDictation == true)
                            {
                                // These property changes are saved right away, ahead of both the
                                // state change and the detach itself.
                                dpr.IsSrDictation = false;
                                dpr.DictationType = DictationType.DictatedDictation;
                                dpr.SRInformation = "";
                                dpr.SaveDictationProperties();
                            }

                            // Change the dictation state.
                            if (dpr.State != detachOption.DestinationState)
                            {
                                // The state change targets the dictation file, or the XML file
                                // when the dictation has no dictation file name.
                                string dictationFileOrXmlFile = String.IsNullOrEmpty(dpr.DictationFileName) ? dpr.XMLFileName : dpr.DictationFileName;
                                DictStateHelper.ChangeDictationState(new string[] { dictationFileOrXmlFile }, detachOption.DestinationState, false, true);
                            }

                            if (ObjectFactory.GetInstance<WebDriveUtility>().IsWebDrivePath(dictSpec))
                            {
                                // The second worker run carries the target folder, the password
                                // and the Detach operation type, and uses the Start overload
                                // without a separate dictation spec.
                                threadParam = new AttachDetachDocumentThreadParam(dictSpec, folderBrowserDialog.SelectedPath, password, DocumentOperationType.Detach);
                                new WebDriveProcess().Start(AttachDetachDocumentOnWebDrive, threadParam);
                                if (threadParam.IsAborted)
                                {
                                    return;
                                }
                            }
                            else
                            {
                                // The local detach passes the property name and target folder to
                                // the file manager. The password is passed through DecryptString
                                // first, while the WebDrive branch hands it to the worker as
                                // obtained.
                                DictContWrapper.DictFileMan.DetachDocument(dictSpec, "MainDocumentFileName", folderBrowserDialog.SelectedPath, string.IsNullOrEmpty(password) ? null : FrmPwdDlg.EncryptionObject.DecryptString(password));
                            }

                            // Update enabled/disabled functionality state
                            FunctionalityController.disableFunctionality(FunctionalityID.MNU_EDIT_OPEN_DOCUMENT);
                            // These menu state changes are reached only after a completed detach;
                            // every cancel or abort above returns before them.
                            FunctionalityController.disableFunctionality(FunctionalityID.MNU_EDIT_DETACH_DOCUMENT);
                            FunctionalityController.enableFunctionality(FunctionalityID.MNU_EDIT_ATTACH_DOCUMENT);
                        }
                    }
                    else
                    {
                        // the referenced main document does not exist (anymore)
                        FormManager.MsgBoxError(String.Format(WLStrings.MESSAGE_ERROR_ATTACHED_DOCUMENT_NOT_FOUND, dpr.MainDocumentFileName));
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are shown to the user and not rethrown; the finally block still runs.
                ErrorHelper.ShowErrorMessage(ex);
            }
            finally
            {
                if (WebDriveAutoSynchronizator.I.IsInterrupted)
                {
                    // Detach can interrupt background synchronization through the worker, so it is
                    // resumed here as well as in the worker's own finally block.
                    WebDriveAutoSynchronizator.I.StartOrResumeSynchronization();
                }

                if (flc != null)
                {
                    // The refresh uses whatever row the grid currently has selected, so the
                    // changed state and document column appear. It runs on every exit path
                    // whenever a controller was found.
                    DSFILELIST.DICTATIONRow dictation = flc.Grid.SelectedDataRow as DSFILELIST.DICTATIONRow;
                    if (dictation != null)
                    {
                        flc.refreshRow(ref dictation);
                    }
                }

                IsFunctionalityBeingProcessed = false;
                // The flag is cleared before the finished notification is raised.
                OnFunctionalityProcessingFinished();
            }
        }

        /// <summary>
        /// Runs as the WebDrive worker for attach and detach. It starts the progress form and
        /// builds a view from the parameter's document path and password. It interrupts background
        /// synchronization and waits for it to exit, so the view model never runs alongside it. A
        /// false result from DoAttachDetach marks the parameter aborted for the caller.
        /// </summary>
        public static void AttachDetachDocumentOnWebDrive(object threadParam)
        {
            Trace.LogEnter("FunctionalityHandlers", "AttachDetachDocumentOnWebDrive");
            AttachDetachDocumentThreadParam param = (AttachDetachDocumentThreadParam)threadParam;

            try
            {
                param.ProgressForm.Begin();

                AttachDetachDocumentView view = new AttachDetachDocumentView(param.ProgressForm, param.DocumentFilePath, param.Password);
                // This must come before DoAttachDetach, so the operation does not overlap a
                // running synchronization pass.
                view.InterruptBackgroundSynchronizationAndWaitForExitIfRunning();

                var viewModel = new AttachDetachDocumentVM(view);
                if (!viewModel.DoAttachDetach(param.DictationFileSpec, param.OperationType))
                {
                    param.IsAborted = true;
                    return;
                }
            }
            finally
            {
                // Ending the progress form in finally pairs it with Begin on every path, including
                // exceptions from the view model.
                param.ProgressForm.End();

                // Will do nothing if it was not interrupted, or if it is already synchronizeng.
                if (WebDriveAutoSynchronizator.I.IsInterrupted)
                {
                    WebDriveAutoSynchronizator.I.StartOrResumeSynchronization();
                }
            }
        }

        #endregion

        #region Rename dictation

        /// <summary>
        /// Rename selected dictation.
        /// </summary>
        internal static void renameSelectedDictation()
        {
            Trace.LogEnter("FunctionalityHandlers", "renameSelectedDictation");
            FileListController flc = MainGridController.ActiveController as FileListController;

            try
            {
                // When the user setting disallows manual renaming, the command returns silently.
                if (UserSettController.QuickAccess.WL_AllowToRenameDictManually == false)
                {
                    return;
                }

                if (flc == null)
                {
                    MessageBox.Show("FunctionalityHandlers.renameSelectedDictation() problem");
                    return;
                }

                string[] sel = flc.SelectedDictationFileSpecs;
                // Renaming needs exactly one selected dictation.
                if (sel.Length != 1)
                {
                    return;
                }
                string dictSpec = sel[0];

                string newName = DictRenameHelper.askForNewName(dictSpec, false, false);
                // A null or empty name from the rename prompt means nothing is renamed.
                if (!string.IsNullOrEmpty(newName))
                {
                    if (ObjectFactory.GetInstance<WebDriveUtility>().IsWebDrivePath(dictSpec))
                    {
                        // On WebDrive, the worker may overwrite DictationFileSpec with the path
                        // the view reported, and newName becomes whatever path the worker left
                        // there, for the reselect below.
                        RenameDictationThreadParam threadParam = new RenameDictationThreadParam(dictSpec, newName);
                        new WebDriveProcess().Start(RenameDictationOnWebDrive, threadParam);

                        if (threadParam.IsAborted)
                        {
                            return;
                        }

                        newName = threadParam.DictationFileSpec;
                    }
                    else
                    {
                        // Local dictations are renamed directly.
                        DictRenameHelper.renameDictation(dictSpec, newName);
                    }

                    // Remove the entry of the renamed dictation
                    FolderDSManager.I.deleteDictationEntry(dictSpec);

                    // Also refresh grid
                    if (MainGridController.ActiveController != null)
                    {
                        MainGridController.ActiveController.reselectSelectedDictations(new List<string> { newName });
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorMessage(ex);
            }
            finally
            {
            }

        }

        /// <summary>
        /// Runs as the WebDrive rename worker. It first tries to take the dictation out of the
        /// upload queue, and the result decides whether to abort or rename. ExistsOnServer and a
        /// conflict state abort without a message. Uploading or already uploaded abort with a
        /// warning. Dequeued, NotInQueue and any other value go on to the rename.
        /// </summary>
        private static void RenameDictationOnWebDrive(object threadParam)
        {
            Trace.LogEnter("FunctionalityHandlers", "RenameDictationOnWebDrive");
            RenameDictationThreadParam param = (RenameDictationThreadParam)threadParam;

            try
            {
                param.ProgressForm.Begin();

                // Tells the rename view model whether this call removed the dictation from the
                // upload queue.
                bool isDictationDequeued = false;
                DequeueResult dequeueResult = WebDriveQueueUploader.I.DequeueDictationIfInQueue(param.DictationFileSpec);
                switch (dequeueResult)
                {
                    case DequeueResult.ExistsOnServer:
                        param.IsAborted = true;
                        return;

                    case DequeueResult.CannotDequeueIsUploading:
                        param.IsAborted = true;
                        FormManager.MsgBox(WLStrings.MESSAGE_ERROR_DICTATION_OPERATION_FAILED_BECAUSE_IT_IS_BEING_UPLOADED_TO_SPEECHDRIVE, WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;

                    case DequeueResult.CannotDequeueIsUploaded:
                        param.IsAborted = true;
                        FormManager.MsgBox(WLStrings.MESSAGE_ERROR_DICTATION_OPERATION_FAILED_BECAUSE_IT_HAS_BEEN_UPLOADED_TO_SPEECHDRIVE, WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;

                    case DequeueResult.CannotDequeueIsInConflictState:
                        param.IsAborted = true;
                        return;

                    case DequeueResult.Dequeued:
                        isDictationDequeued = true;
                        // C# does not allow falling through between case sections, so goto default
                        // joins the rename path.
                        goto default;

                    case DequeueResult.NotInQueue:
                    default:
                        // Do the rename
                        WebDriveViewBase view = new WebDriveViewBase(param.ProgressForm);
                        bool result = new RenameDictationVM(view).Rename(param.DictationFileSpec, param.NewDictationFileSpec, isDictationDequeued);

                        // Update dictation file spec in DS files
                        if (!String.IsNullOrEmpty(view.DictationFileSpec))
                            param.DictationFileSpec = view.DictationFileSpec;

                        // Return to worklist
                        if (!result)
                        {
                            // A failed rename marks the parameter aborted, so the caller skips the
                            // data-set update and the reselect.
                            param.IsAborted = true;
                        }
                        break;
                }
            }
            finally
            {
                param.ProgressForm.End();
            }
        }
        #endregion Rename dictation

        #region Encrypt/Decrypt dictation

        /// <summary>
        /// Encrypt selected dictations.
        /// </summary>
        internal static void encryptSelectedDictations()
        {
            Trace.LogEnter("FunctionalityHandlers", "encryptSelectedDictations");

            // Both public entry points only pass the operation on; all checks and the
            // per-dictation work happen in the shared inner method.
            innerEncryptOrDecryptSelectedDictations(EncryptionHelper.enEncryptionOp.ENCR);
        }

        /// <summary>
        /// Decrypt selected dictations.
        /// </summary>
        internal static void decryptSelectedDictations()
        {
            Trace.LogEnter("FunctionalityHandlers", "decryptSelectedDictations");

            innerEncryptOrDecryptSelectedDictations(EncryptionHelper.enEncryptionOp.DECR);
        }

        /// <summary>
        /// Runs as the WebDrive worker before encrypting or decrypting. It logs in if needed, then
        /// synchronizes each selected path that is local or not in the upload queue. It collects
        /// the paths to work on, including paths renamed by a conflict. Finally it replaces
        /// DictationFilePaths with that list.
        /// </summary>
        public static void EncryptOrDecryptDictationsOnWebDrive(object threadParam)
        {
            Trace.LogEnter("FunctionalityHandlers", "AttachDetachDocumentOnWebDrive");
            EncryptDecryptThreadParam param = (EncryptDecryptThreadParam)threadParam;

            try
            {
                param.ProgressForm.Begin();

                // The view is told whether exactly one dictation is being processed.
                WebDriveViewBase view = new WebDriveViewBase(param.ProgressForm, param.DictationFilePaths.Length == 1);
                var viewModel = new CommonDictationUploadVM(view, GetWebDriveFileTypes.Both);
                WebDriveUtility webDriveUtility = ObjectFactory.GetInstance<WebDriveUtility>();

                // A failed login aborts and leaves the parameter's paths unchanged.
                if (!viewModel.TryLoginToWebDriveIfNeeded(param.DictationFilePaths, ErrorHandlingType.ShowAllMessagesAndKeepInWorkList))
                {
                    param.IsAborted = true;
                    return;
                }

                List<string> paths = new List<string>();
                foreach(string dictationFilePath in param.DictationFilePaths)
                {
                    // Synchronize only dictations that are not in the upload queue.
                    if (!webDriveUtility.IsWebDrivePath(dictationFilePath) || ObjectFactory.GetInstance<LocalCacheHelper>(true).GetCacheItemStateInUploadQueue(dictationFilePath, view) == CacheItemStateInUploadQueue.NotInQueue)
                    {
                        // Local paths satisfy the condition too, so they are also synchronized.
                        // Paths still in the upload queue are neither synchronized nor added, so
                        // they drop out of the operation.
                        bool result = viewModel.SynchronizeSourceDictation(dictationFilePath);
                        if (!String.IsNullOrEmpty(view.DictationFileSpec))
                        {
                            // File path was renamed because of conflict. Let's use renamed file with encrypt/decrypt operation
                            paths.Add(view.DictationFileSpec);
                            // The reported spec is cleared after use, so the next iteration does
                            // not pick up a stale renamed path.
                            view.SetDictationFileSpec(String.Empty);
                        }
                        else
                        {
                            paths.Add(dictationFilePath);
                        }

                        // Stop operation if dictation failed to synchronize.
                        if (!result)
                        {
                            // Returning here skips the assignment below, so the caller sees the
                            // original path array together with IsAborted.
                            param.IsAborted = true;
                            return;
                        }
                    }
                }

                // Choose proper path - use, conflict rename, remove not synchronizable paths
                param.DictationFilePaths = paths.ToArray();
            }
            finally
            {
                param.ProgressForm.End();
            }
        }

        /// <summary>
        /// Process encryption/decryption.
        /// </summary>
        /// <param name="operation"></param>
        internal static void innerEncryptOrDecryptSelectedDictations(EncryptionHelper.enEncryptionOp operation)
        {
            Trace.LogEnter("FunctionalityHandlers", "innerEncryptOrDecryptSelectedDictations");

            List<string> oldSelectedDictationFileList = null;

            try
            {
                // The temporary password is cleared at the start and in finally, so a password
                // entered once is reused only among the dictations of this run.
                EncryptionHelper.clearTempPassword();

                FileListController flc = MainGridController.ActiveController as FileListController;
                if (flc == null)
                {
                    MessageBox.Show("FunctionalityHandlers.innerEncryptOrDecryptSelectedDictations() problem");
                    return;
                }
                // The original selection is captured so that it can be reselected at the end, with
                // entries swapped for new paths as files change names.
                oldSelectedDictationFileList = flc.SelectedDictationFileSpecsAsColl;

                string[] sel = flc.SelectedDictationFileSpecs;
                if (sel.Length == 0)
                {
                    return;
                }

                string dictFileSpec = "";
                bool encrypt = (operation == EncryptionHelper.enEncryptionOp.ENCR);

                // If any selected path is on WebDrive, the whole selection goes through the
                // worker. An abort or an empty result ends the command; otherwise sel becomes the
                // returned paths.
                if (ObjectFactory.GetInstance<WebDriveUtility>().IsAnyWebDrivePath(sel))
                {
                    EncryptDecryptThreadParam threadParam = new EncryptDecryptThreadParam(sel);
                    new WebDriveProcess().Start(EncryptOrDecryptDictationsOnWebDrive, threadParam);

                    if (threadParam.IsAborted || threadParam.DictationFilePaths.Length == 0)
                    {
                        return;
                    }

                    sel = threadParam.DictationFilePaths;
                }

                if (UserSettController.QuickAccess.Dict_ModeDSS)
                {
                    foreach (string dictSpec in sel)
                    {
                        // In DSS mode the first matching .ds2 file triggers one warning, matched
                        // case-insensitively on the extension. It matches when decrypting, or when
                        // encrypting a file that is not yet encrypted. Cancel aborts the whole
                        // command, and OK breaks the loop so the warning is asked at most once.
                        if (System.IO.Path.GetExtension(dictSpec).ToLower() == ".ds2")
                        {
                            // ask for decryption
                            if (!encrypt || !DictContWrapper.DictFileMan.IsFileEncrypted(dictSpec))
                            {
                                if (FormManager.MsgBox(WLStrings.MESSAGE_DECRYPT_DS2_IN_DSS_MODE, WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                                {
                                    return;
                                }

                                break;
                            }
                        }
                    }
                }

                if (UserSettController.QuickAccess.Dict_ModeDSSPro)
                {
                    foreach (string dictSpec in sel)
                    {
                        // In DSS Pro mode the warning appears only when encrypting, for the first
                        // .dss file found, and at most once.
                        if (System.IO.Path.GetExtension(dictSpec).ToLower() == ".dss"
                            && encrypt)
                        {
                            // ask for encryption
                            if (FormManager.MsgBox(WLStrings.MESSAGE_ENCRYPT_DSS_IN_DSS_PRO_MODE, WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                            {
                                return;
                            }

                            break;
                        }
                    }
                }

                IDictationProperty dpr = null;

                string newDictFileSpec = "";
                StringCollection refrEntries = new StringCollection();

                for (int i = 0; i < sel.Length; i++)
                {
                    dictFileSpec = sel[i];

                    dpr = DictContWrapper.getDictationPropertyObject(dictFileSpec);
                    // A dictation is processed only if its properties load and its encryption
                    // state differs from the target. It must also not be locked for the current
                    // user and not be an adaptation dictation; anything else is skipped silently.
                    if (dpr != null
                        && dpr.Encrypted != encrypt
                        && !(DictContWrapper.isLockedForCurrentUser(dpr.Locked, dpr.State, dpr.LastUserName))
                        && !(DictController.Utilities.isAdaptationDictation(dpr.State))
                       )
                    {
                        // For .xml specs the display and comparison name is the full path without
                        // extension; otherwise it is the spec itself. The extension check ignores
                        // case.
                        string dictFileSpecToLog = string.Compare(System.IO.Path.GetExtension(dictFileSpec), ".xml", true) == 0 ?
                            DirectoryHelper.getFullFileNameWithoutExtension(dictFileSpec) :
                            dictFileSpec;

                        try
                        {
                            FileListController.Instance.CurrentProcessingFileName = dictFileSpecToLog;

                            // Encryption returns the new spec directly, while decryption returns
                            // an object whose FileName is used. Both reuse the temporary password
                            // and queue WebDrive uploads.
                            newDictFileSpec = encrypt ?
                                EncryptionHelper.encryptDictation(dictFileSpec, EncryptionHelper.enUseTmpPassword.YES, EncryptionHelper.enCanCancelPwdDialog.YES, null, false, enWebDriveSynchronizationMode.UploadInQueue, false) :
                                EncryptionHelper.decryptDictation(dictFileSpec, EncryptionHelper.enUseTmpPassword.YES, false, enWebDriveSynchronizationMode.UploadInQueue, false).FileName;

                            if (!encrypt)
                            {
                                // After decryption the file may be converted from DS2 to DSS,
                                // which can change its path again.
                                newDictFileSpec = ConvertHelper.convertDS2ToDSSIfNeeded(newDictFileSpec);
                            }

                            FileListController.Instance.CurrentProcessingFileName = newDictFileSpec;

                            // An empty spec means a failure or cancel. The break stops all
                            // remaining dictations, but this iteration's finally block runs, and
                            // the batch refresh and reselect after the loop still happen.
                            if (newDictFileSpec == "")
                            {
                                // something during encryption/decryption failed/canceled
                                break;
                            }

                            // The entry under the new spec is refreshed at once, and the grid rows
                            // and menu states are updated for each processed dictation.
                            FolderDSManager.I.refreshDictationEntry(newDictFileSpec);

                            // Also refresh grid
                            if (MainGridController.ActiveController != null)
                            {
                                MainGridController.ActiveController.redrawSelectedRows();
                            }

                            // Update enabled/disabled functionality state
                            if (MainGridController.ActiveController != null)
                            {
                                MainGridController.ActiveController.updateRowRelatedFunctionality();
                            }
                        }
                        finally
                        {
                            FileListController.Instance.ResetCurrentProcessingFileName();

                            // store both file extensions in case of txt files - so th grid entry can be refreshed as well in case if there are two aligned entries
                            if (dictFileSpecToLog.ToLower() == newDictFileSpec.ToLower())
                            {
                                refrEntries.Add(newDictFileSpec);
                            }
                            else
                            {
                                try
                                {
                                    if (!string.IsNullOrEmpty(newDictFileSpec))
                                    {
                                        // Update list of dictations which have to be re-selected after the operation is done.
                                        if (oldSelectedDictationFileList.Contains(dictFileSpecToLog))
                                        {
                                            oldSelectedDictationFileList.Remove(dictFileSpecToLog);
                                            oldSelectedDictationFileList.Add(newDictFileSpec);
                                        }
                                    }
                                }
                                catch
                                {
                                }

                                refrEntries.Add(dictFileSpecToLog);
                            }
                        }
                    }
                }

                // Refreshing all collected entries in one batch updates old entries whose paths
                // changed. The saved selection, with its replaced paths, is then reselected.
                FolderDSManager.I.refreshDictationEntries(refrEntries);
                
                // Select changed dictations
                flc.reselectSelectedDictations(oldSelectedDictationFileList);
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorMessage(ex);
            }
            finally
            {
                // Clearing the temporary password here runs on every exit path, including
                // exceptions, so it never carries over to a later command.
                EncryptionHelper.clearTempPassword();

                // Will do nothing if it was not interrupted, or if it is already synchronizeng.
                if (WebDriveAutoSynchronizator.I.IsInterrupted)
                {
                    // Encryption on WebDrive may have interrupted background synchronization, and
                    // it is resumed here if so.
                    WebDriveAutoSynchronizator.I.StartOrResumeSynchronization();
                }
            }
        }
        #endregion Encrypt/Decrypt dictation

    }
    #endregion
}
