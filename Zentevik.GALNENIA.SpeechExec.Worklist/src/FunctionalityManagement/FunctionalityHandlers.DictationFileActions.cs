/*
 * Implements the worklist's actions on dictation files: deleting them, including in mail folders,
 * changing their state, cutting, copying and pasting them through the clipboard, selecting all
 * rows, and opening or attaching a dictation's main document. Most handlers take the selection
 * from the active FileListController. They return quietly when nothing is selected, show a plain
 * message box when the active controller is not a file list, and pass exceptions to ErrorHelper.
 * Deletion flows from deleteSelectedDictations either into the mail-folder path or into
 * deleteDictations, which deletes the files and then removes their entries from FolderDSManager.
 * Several handlers restore the cursor and resume an interrupted WebDrive auto-synchronization in
 * their finally blocks.
 */
using Infragistics.Win.UltraWinGrid;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.Exceptions.AuthorNamesConflict;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Delivery;
using Zentevik.GALNENIA.SpeechExec.Delivery.Helpers;
using Zentevik.GALNENIA.SpeechExec.Delivery.Processing;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Recognition.Helpers;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Core;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Shared.ExtensionMethods;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.UIHelper;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.ControlsUI;
using Zentevik.GALNENIA.SpeechExec.Worklist.Delegates;
using Zentevik.GALNENIA.SpeechExec.Worklist.Dictation;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement.Commands;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement.EventArguments;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.LocalizedResources;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.ViewModel;
using Zentevik.GALNENIA.SpeechExec.Services.Status;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.Views;
using SpeechExec.Analytics;
using SpeechExec.Analytics.Enums;
using SpeechExec.Analytics.Helpers;
using SpeechExec.Core.UI.Shared.Extensions;
using SpeechExec.Core.UI.WinForms.Dialogs;
using SpExec.WebDrive.Client;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.CommonPlatform;
using SpExec.WebDrive.Client.ElementsOperations.Commands;
using SpExec.WebDrive.Client.Exceptions;
using SpExec.WebDrive.Client.Extensions;
using SpExec.WebDrive.Client.Response;
using SpExec.WebDrive.Client.ThreadParams;
using SpExec.WebDrive.Client.ViewModels.SingleDictationOperations;
using SpExec.WebDrive.LocalCache;
using SpExec.WebDrive.LocalCache.Extensions;
using SpExec.WebDrive.LocalCache.Interfaces.DictationOperations.Commands;
using SpExec.WebDrive.LocalCache.Interfaces.DictationOperations.ResponseObject;
using System;
using System.IO;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using System.Windows.Forms;
using System.Diagnostics;
using Zentevik.GALNENIA.SpeechExec.Worklist.ExcelAPI;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement.Commands.ArchiveTransferCommands.Commands;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement
{
    #region FunctionalityHandlers
    internal sealed partial class FunctionalityHandlers
    {
        /// <summary>
        /// Deletes the given dictations and removes their entries from the folder data set. The
        /// list is first narrowed to the dictations the current user may delete, and an empty
        /// result ends the call. When bLockActiveGrid is set, the active grid is wrapped in
        /// BeginUpdate and EndUpdate so entries can be removed without redrawing after each one.
        /// The finally block always restores dictation events, the grid, WebDrive synchronization
        /// and the cursor, including after an early return or an error.
        /// </summary>
        internal static void deleteDictations(string[] arrFileSpecs, bool bLockActiveGrid, bool bDeleteToRecycleBin)
        {
            Trace.LogEnter("FunctionalityHandlers", "deleteDictations", "{0}, {1}", bLockActiveGrid, bDeleteToRecycleBin);
            FilesByFolderCollection filesToDelete = null;
            try
            {
                FormManager.I.TopMostForm.FormCursor = Cursors.WaitCursor;
                // The filtered array replaces the parameter, so every later step sees only
                // dictations the current user may delete.
                arrFileSpecs = DictContWrapper.getDeletableDictForCurrentUser(arrFileSpecs);
                if (arrFileSpecs.Length == 0)
                    return;

                // Dictation events stay off while files are deleted and entries removed, and the
                // finally block turns them back on.
                FolderDSManager.I.DictationEventsEnabled = false;
                bool useWebDrive = false;
                // WebDrive synchronization is used only when the settings exist and
                // WebDrive_UseWebDrive is true; a missing value counts as false.
                var settings = ObjectFactory.GetInstance<WebDriveSettingsController>().Settings;
                if (settings != null)
                {
                    useWebDrive = settings.APPSETTINGS.GetSettingValue("WebDrive_UseWebDrive", false);
                }

                // DeleteHelper returns the deleted files grouped by folder, and this collection is
                // what deleteDictationEntries removes from the data set further down.
                filesToDelete = DeleteHelper.deleteDictations(arrFileSpecs, bDeleteToRecycleBin, true, useWebDrive ? Helpers.enWebDriveSynchronizationMode.Automatic : Helpers.enWebDriveSynchronizationMode.None);

                if (bLockActiveGrid)
                {
                    if (MainGridController.ActiveGrid != null)
                        MainGridController.ActiveGrid.BeginUpdate();
                }

                Trace.Log("deleteDictations - delete entries START:" + System.DateTime.Now.ToString("HH:mm:ss.fffff"));
                // The grid selection is cleared before the entries are removed, so no selected row
                // refers to an entry that is gone.
                GridHelper.clearSelectionRowsFast(MainGridController.ActiveGrid);
                FolderDSManager.I.deleteDictationEntries(filesToDelete);
                Trace.Log("deleteDictations - delete entries END:" + System.DateTime.Now.ToString("HH:mm:ss.fffff"));
            }
            catch (Exception ex)
            {
                Helpers.ErrorHelper.ShowErrorMessage(ex);
            }
            finally
            {
                // This runs on every exit path, so dictation events are never left disabled.
                FolderDSManager.I.DictationEventsEnabled = true;
                if (bLockActiveGrid)
                {
                    if (MainGridController.ActiveGrid != null)
                        MainGridController.ActiveGrid.EndUpdate();
                }
                // If WebDrive auto-synchronization reports that it is interrupted, it is restarted
                // or resumed once the deletion has finished.
                if (WebDriveAutoSynchronizator.I.IsInterrupted)
                {
                    WebDriveAutoSynchronizator.I.StartOrResumeSynchronization();
                }
                FormManager.I.TopMostForm.FormCursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Runs the delete command for the rows selected in the active file list. It checks the
        /// user setting, the selection, whether a delivery is running on a mail folder, and the
        /// user's confirmation. It then calls the mail-folder or the normal delete path, and
        /// finally moves the selection back to where it was.
        /// </summary>
        internal static void deleteSelectedDictations()
        {
            Trace.LogEnter("FunctionalityHandlers", "deleteSelectedDictations");
            try
            {
                // When manual deletion is turned off in the user settings, the command does
                // nothing and shows no message.
                if (!UserSettController.QuickAccess.WL_AllowToDeleteDictOrFolderManually)
                    return;

                FileListController fileListCtrl = MainGridController.ActiveController as FileListController;
                if (fileListCtrl == null)
                {
                    MessageBox.Show("FunctionalityHandlers.deleteSelectedDictations() problem");
                    return;
                }
                string[] selectedDictationFileSpecs = fileListCtrl.SelectedDictationFileSpecs;
                if (selectedDictationFileSpecs.Length == 0)
                    return;

                // Mail items may not be deleted while a delivery is running. DeliveryController.I
                // is checked for null, so when no delivery controller exists this check is
                // skipped.
                if (FolderTreeController.IsMailFolderSelected && DeliveryController.I != null && DeliveryController.I.IsDeliveryRunning)
                {
                    MessageBox.Show(WLStrings.MESSAGE_ERROR_CANT_DELETE_MAIL_ITEM_WHILE_DELIVERY_RUNNING, WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Any answer other than Yes cancels the deletion.
                if (DialogResult.Yes != MessageBox.Show(WLStrings.MESSAGE_CONFIRM_DELETE_DICT, WLStrings.MESSAGE_TITLE_DELETE_DICT_GENERIC, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    return;

                // The index of the first selected row is saved before the rows are removed, so the
                // selection can be placed near the same spot afterwards.
                int firstSelectedRowIndex = fileListCtrl.Grid.FirstSelectedRowIndex;
                try
                {
                    // When a mail folder is selected, deletion goes through
                    // deleteMailFolderDictations, which treats dictations in subdirectories
                    // differently.
                    if (FolderTreeController.IsMailFolderSelected)
                    {
                        deleteMailFolderDictations(selectedDictationFileSpecs);
                    }
                    else
                    {
                        // The grid is locked during the deletion, and the user setting decides
                        // whether files go to the recycle bin.
                        deleteDictations(selectedDictationFileSpecs, true, UserSettController.QuickAccess.WL_DeleteToRecycleBin);
                    }
                }
                finally
                {
                    // This runs even if the deletion throws. It selects the row at the saved
                    // index, or the last row if fewer rows remain.
                    GridHelper.setRowSelectedByIndexOrLastRow(fileListCtrl.Grid, firstSelectedRowIndex);
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorMessage(ex);
            }
        }

        /// <summary>
        /// Finds the root path of the selected mail folder node. It returns without doing anything
        /// when the selected node is not a MailFolderNode or when its path is null or empty, and
        /// otherwise passes the work to the overload.
        /// </summary>
        private static void deleteMailFolderDictations(string[] arrFileSpecs)
        {
            Trace.LogEnter("FunctionalityHandlers", "deleteMailFolderDictations");
            try
            {
                MailFolderNode mailFolder = FolderTreeController.SelectedFolderNode as MailFolderNode;
                if (mailFolder == null)
                    return;

                string mailRootDir = mailFolder.FolderPath;
                if (mailRootDir == null || mailRootDir == "")
                    return;

                deleteMailFolderDictations(mailRootDir, arrFileSpecs);
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorMessage(ex);
            }
        }

        /// <summary>
        /// Deletes mail-folder dictations according to where each one is stored. A dictation stored
        /// in a subdirectory of the mail root has that whole directory deleted, and its entry is
        /// queued for removal. A dictation stored directly in the root is deleted on its own
        /// through deleteDictations.
        /// </summary>
        private static void deleteMailFolderDictations(string sMailFolderRootDirectory, string[] arrFileSpecs)
        {
            Trace.LogEnter("FunctionalityHandlers", "deleteMailFolderDictations", "{0}", sMailFolderRootDirectory);
            // The root gets a trailing backslash and is lowercased. Each file's directory is also
            // lowercased, so the comparison below ignores case.
            sMailFolderRootDirectory = DirectoryHelper.addMissingBackslash(sMailFolderRootDirectory).ToLower();

            WLMainForm.Cursor = Cursors.WaitCursor;
            FilesByFolderCollection filesToDeleteFromDB = new FilesByFolderCollection();

            try
            {
                string sDirectory;
                foreach (string sFileSpec in arrFileSpecs)
                {
                    sDirectory = DirectoryHelper.getDirectory(sFileSpec, true).ToLower();
                    // Example: with root "c:\mail\", a file whose directory string is
                    // "c:\mail\rec1\" does not match the root, so the whole rec1 directory is
                    // deleted.
                    if (sDirectory != sMailFolderRootDirectory)
                    {
                        // Delete iRecord directory
                        DirectoryHelper.deleteDirectorySafe(sDirectory, true);
                        // Entries are collected here and removed together in the finally block.
                        // Directories deleted before an exception therefore still have their
                        // entries removed.
                        filesToDeleteFromDB.Add(sFileSpec);
                    }
                    else
                    {
                        // Each root-level dictation gets its own deleteDictations call, which
                        // removes its entry and locks the grid separately.
                        deleteDictations(new string[] { sFileSpec }, true, UserSettController.QuickAccess.WL_DeleteToRecycleBin);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorMessage(ex);
            }
            finally
            {
                // Removes the queued entries for the deleted subdirectories, even if the loop
                // stopped with an error.
                FolderDSManager.I.deleteDictationEntries(filesToDeleteFromDB);
                WLMainForm.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Runs the change-state command for the selected dictations. The dialog and the state
        /// change happen in changeDictationState. Afterwards the row-related functionality of the
        /// file list is updated so it matches the new state.
        /// </summary>
        internal static void changeSelectedDictationState()
        {
            Trace.LogEnter("FunctionalityHandlers", "changeSelectedDictationState");
            try
            {
                FormManager.I.WLMain.Cursor = Cursors.WaitCursor;

                FileListController fileListCtrl = MainGridController.ActiveController as FileListController;
                if (fileListCtrl == null)
                {
                    MessageBox.Show("FunctionalityHandlers.changeSelectedDictationState() problem");
                    return;
                }
                string[] selectedDictationFilePaths = fileListCtrl.SelectedDictationFileSpecs;
                if (selectedDictationFilePaths.Length == 0)
                    return;

                // updateRowRelatedFunctionality runs only when changeDictationState returns
                // without throwing.
                changeDictationState(selectedDictationFilePaths);
                fileListCtrl.updateRowRelatedFunctionality();
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorMessage(ex);
            }
            finally
            {
                // If the state change left WebDrive auto-synchronization interrupted, it is
                // resumed here before the cursor is reset.
                if (WebDriveAutoSynchronizator.I.IsInterrupted)
                {
                    WebDriveAutoSynchronizator.I.StartOrResumeSynchronization();
                }
                FormManager.I.WLMain.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Lets the user pick a new state for the given dictations and applies it. Only the array
        /// returned by GetNonAdaptationDictations is used from here on, and if it is empty nothing
        /// happens. ChangeDictationStateVM.I is a shared instance. It is initialized with the
        /// user's role and the Dragon flag, given the file paths, and read for the available
        /// options and for the option the dialog selected.
        /// </summary>
        private static void changeDictationState(string[] arrDictFiles)
        {
            Trace.LogEnter("FunctionalityHandlers", "changeDictationState");

            bool useDragonAdaptation = false;
            // Dragon adaptation is enabled only when the Dragon environment check passes and the
            // user setting for Dragon recognition is on.
            useDragonAdaptation = SingletonManager.DragonEnvironment.CheckDragon(false) && UserSettController.QuickAccess.SR_UseDragonRecognition;

            var adaptationDictations = GetNonAdaptationDictations(arrDictFiles);
            if (adaptationDictations.Length == 0)
                return;

            ChangeDictationStateVM.I.Initialize(RoleInfo.IsAuthor, useDragonAdaptation);
            ChangeDictationStateVM.I.DictationFilePaths = adaptationDictations;

            // When the view model offers no target states, an error message is shown that names
            // the ready-for-queue inbox and outbox states, and nothing is changed.
            if (ChangeDictationStateVM.I.StateOptions == null || ChangeDictationStateVM.I.StateOptions.Count == 0)
            {
                FormManager.MsgBoxError(string.Format(WLStrings.MESSAGE_ERROR_DICT_STATE_CHANGE_NOT_POSSIBLE,
                    new DictationStateOption(enDictationState.DS_ReadyForQueueInbox).Name, new DictationStateOption(enDictationState.DS_ReadyForQueueOutbox).Name));
                return;
            }

            DictationStateOption selectedState = null;
            bool resetPositions = true;

            DialogResult dlg = DialogResult.Cancel;
            using (FrmDictationStates dlgForm = new FrmDictationStates())
            {
                // The dialog's reset-positions option starts from the user setting, and the user
                // can change it before confirming.
                dlgForm.AutomaticallyResetDictationPositions = UserSettController.QuickAccess.WL_AutomaticallyResetDictationPositionsWhenChangingDictationState;
                dlg = WLMainForm.showModalFormInWLThread(dlgForm);
                // The chosen state and the reset flag are read while the dialog is still inside
                // its using block, before it is disposed.
                selectedState = ChangeDictationStateVM.I.SelectedStateOption;
                resetPositions = dlgForm.ResetDictationPosition;
            }

            // Nothing changes if the dialog was cancelled, no option was chosen, or the chosen
            // option has the DS_Invalid state.
            if (dlg == DialogResult.Cancel || selectedState == null || selectedState.State == enDictationState.DS_Invalid)
                return;

            FunctionalityHandlersHelpers functionalityHandlersHelpers = new FunctionalityHandlersHelpers();
            // The last recorded errors for these dictations are cleared before their state is
            // changed.
            functionalityHandlersHelpers.ClearSELiveLastDictationErrors(adaptationDictations);

            DictStateHelper.ChangeDictationState(adaptationDictations, selectedState.State, resetPositions, true);
        }

        /// <summary>
        /// Puts the files of the selected dictations on the clipboard as a cut. Only dictations the
        /// current user may delete are included, because a cut removes the source. Each dictation
        /// expands to its files, which are joined to the dictation's own directory.
        /// </summary>
        internal static void clipboardCutSelectedDictation()
        {
            Trace.LogEnter("FunctionalityHandlers", "clipboardCutSelectedDictation");

            FileListController fileListCtrl = MainGridController.ActiveController as FileListController;
            try
            {
                if (fileListCtrl == null)
                {
                    MessageBox.Show("FunctionalityHandlers.clipboardCutSelectedDictation() problem");
                    return;
                }
          
                string[] parentDictationsPathsToCut = fileListCtrl.SelectedDictationFileSpecs;
                if (parentDictationsPathsToCut.Length < 1)
                    return;

                ArrayList entriesToCut = new ArrayList();
                foreach (string dictationToCut in parentDictationsPathsToCut)
                {
                    if (DictContWrapper.isDeletableForCurrentUser(dictationToCut))
                    {
                        string[] moveFiles = null;
                        // GetDictationFiles fills moveFiles with the files that belong to this
                        // dictation, and each one is added to the clipboard list.
                        DictContWrapper.DictFileMan.GetDictationFiles(ref moveFiles, dictationToCut);
                        foreach (string fileToMove in moveFiles)
                        {
                            // Metadata .xml files are left out unless the
                            // drag-and-drop-with-metadata setting is on. The extension is
                            // lowercased first, so ".XML" is also left out. Example: for
                            // "D:\dict\a.dss" with files a.dss and a.xml, only "D:\dict\a.dss" is
                            // added when the setting is off.
                            if (UserSettController.QuickAccess.WL_DragDropDictOutsideWithMetadata ||
                                Path.GetExtension(fileToMove).ToLower() != ".xml")
                            {
                                entriesToCut.Add(Path.Combine(Path.GetDirectoryName(dictationToCut), fileToMove));
                            }
                        }
                    }
                }
                // The list is converted to a string array and placed on the clipboard, even when
                // it is empty because no selected dictation was deletable.
                CopyPasteController.I.CutFilesToClipboard((string[])(entriesToCut.ToArray(typeof(string))));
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
        /// Copies the files of the selected dictations to the clipboard. It works like the cut
        /// handler, with the same .xml filter, but it does not check whether the current user may
        /// delete the dictations.
        /// </summary>
        internal static void clipboardCopySelectedDictation()
        {
            Trace.LogEnter("FunctionalityHandlers", "clipboardCopySelectedDictation");

            FileListController fileListCtrl = MainGridController.ActiveController as FileListController;
            try
            {
                if (fileListCtrl == null)
                {
                    MessageBox.Show("FunctionalityHandlers.clipboardCopySelectedDictation() problem");
                    return;
                }
                string[] dictationList = fileListCtrl.SelectedDictationFileSpecs;
                if (dictationList.Length < 1)
                    return;

                ArrayList entriesToCopy = new ArrayList();
                foreach (string dictation in dictationList)
                {
                    string[] moveFiles = null;
                    DictContWrapper.DictFileMan.GetDictationFiles(ref moveFiles, dictation);
                    foreach (string fileToMove in moveFiles)
                    {
                        if (UserSettController.QuickAccess.WL_DragDropDictOutsideWithMetadata ||
                            Path.GetExtension(fileToMove).ToLower() != ".xml")
                        {
                            entriesToCopy.Add(Path.Combine(Path.GetDirectoryName(dictation), fileToMove));
                        }
                    }
                }
                CopyPasteController.I.CopyFilesToClipboard((string[])(entriesToCopy.ToArray(typeof(string))));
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
        /// Pastes the clipboard files into the current location and then reloads the data set, so
        /// the pasted dictations appear in the grid.
        /// </summary>
        internal static void clipboardPasteSelectedDictation()
        {
            Trace.LogEnter("FunctionalityHandlers", "clipboardPasteSelectedDictation");

            CopyPasteController.I.PasteFilesFromClipboard();
            refreshWithDSReload();
        }

        /// <summary>
        /// Selects every visible row in the active file list. If the grid does not have focus, it
        /// receives focus first.
        /// </summary>
        internal static void selectAllDictation()
        {
            Trace.LogEnter("FunctionalityHandlers", "selectAllDictation");

            FileListController fileListCtrl = MainGridController.ActiveController as FileListController;
            try
            {
                if (fileListCtrl != null)
                {
                    if (!fileListCtrl.Grid.Focused)
                        fileListCtrl.Grid.Focus();

                    List<UltraGridRow> rowList = new List<UltraGridRow>();
                    foreach (UltraGridRow row in fileListCtrl.Grid.Rows)
                    {
                        // Rows with a negative VisibleIndex are skipped, so rows that are not
                        // currently shown do not become selected.
                        if (row.VisibleIndex >= 0)
                            rowList.Add(row);
                    }
                    // Assigning SelectedRows.All replaces the whole selection in one step instead
                    // of adding rows one at a time.
                    fileListCtrl.Grid.SelectedRows.All = rowList.ToArray();
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorMessage(ex);
            }
        }

        /// <summary>
        /// Opens a file with OpenFileHelper and returns the process that was started. It returns
        /// null when the file does not exist or when opening fails; in that case the error has
        /// already been shown.
        /// </summary>
        internal static Process openDocument(string sFileName)
        {
            Trace.LogEnter("FunctionalityHandlers", "openDocument", "{0}", sFileName);
            Process processStarted = null;
            try
            {
                if (DirectoryHelper.CommonFastFileExists(sFileName))
                {
                    processStarted = OpenFileHelper.showFile(sFileName);
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorMessage(ex);
            }
            return processStarted;
        }

        /// <summary>
        /// Opens the main document attached to the one selected dictation. Documents that are
        /// encrypted or stored on WebDrive are not opened in place. They are copied to a temporary
        /// Documents folder, decrypted if needed, marked read-only, and that copy is opened. Any
        /// other document is opened directly from the dictation's directory.
        /// </summary>
        internal static void openDocument()
        {
            Trace.LogEnter("FunctionalityHandlers", "openDocument");

            FileListController fileListCtrl = MainGridController.ActiveController as FileListController;
            try
            {
                if (fileListCtrl == null)
                {
                    MessageBox.Show("FunctionalityHandlers.openDocument() problem");
                    return;
                }

                string[] arrDictFile = fileListCtrl.SelectedDictationFileSpecs;
                // The command works only when exactly one dictation is selected.
                if (arrDictFile.Length != 1)
                    return;

                IDictationProperty propObj = null;
                {
                    propObj = DictContWrapper.getDictationPropertyObject(arrDictFile[0]);
                }

                // A dictation with no attached document has an empty MainDocumentFileName, and
                // then nothing is opened.
                if (propObj.MainDocumentFileName != "")
                {
                    // The document path is the dictation's directory followed by the document file
                    // name.
                    string sFullFileSpec = DirectoryHelper.getDirectory(arrDictFile[0], true) + propObj.MainDocumentFileName;
                    string sTempFileSpec = null;

                    bool isWebDrivePath = ObjectFactory.GetInstance<WebDriveUtility>().IsWebDrivePath(sFullFileSpec);

                    // For a WebDrive path, AttachDetachDocumentOnWebDrive runs first in a
                    // WebDriveProcess with only the dictation path, and opening stops if that step
                    // reports it was aborted.
                    if (isWebDrivePath)
                    {
                        AttachDetachDocumentThreadParam param = new AttachDetachDocumentThreadParam(arrDictFile[0]);
                        WebDriveProcess webDriveThread = new WebDriveProcess();
                        webDriveThread.Start(AttachDetachDocumentOnWebDrive, param, false, true);

                        if (param.IsAborted)
                            return;
                    }

                    bool isEncrypted = DictContWrapper.DictFileMan.IsFileSpeechExecEncrypted(sFullFileSpec);

                    if (isEncrypted | isWebDrivePath)
                    {
                        string sPwd = String.Empty;
                        // Encrypted documents get their own confirmation and a password prompt.
                        // The WebDrive confirmation is shown only when the document is not
                        // encrypted, so the user is asked once.
                        if (isEncrypted)
                        {
                            if (FormManager.MsgBox(WLStrings.MESSAGE_CONFIRM_OPEN_ENCRYPTED_ATTACHED_DOCUMENT, WLStrings.FORM_TITLE_OPEN_ENCRYPTED_DOCUMENT, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                return;

                            sPwd = EncryptionHelper.GetPasswordForFile(sFullFileSpec, propObj.Author, UserSettController.QuickAccess.Encr_UseAuthorProfilePwd ? Helpers.EncryptionHelper.enCheckAuthorProfiles.YES : Helpers.EncryptionHelper.enCheckAuthorProfiles.NO);
                            // An empty password means the password dialog was cancelled.
                            if (String.IsNullOrEmpty(sPwd))
                            {
                                // Cancel was pressed - we do not need to open the file
                                return;
                            }
                        }
                        else if (isWebDrivePath && FormManager.MsgBox(WLStrings.MESSAGE_CONFIRM_OPEN_WEBDRIVE_ATTACHED_DOCUMENT, WLStrings.TITLE_OPEN_WEBDRIVE_DOCUMENT, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            return;
                        }

                        string sTempDir = Path.Combine(UserSettController.QuickAccess.USER_TEMP_PATH, "Documents");

                        // If the temporary Documents folder cannot be written to, an error is
                        // shown and the document is not opened.
                        if (!DirectoryHelper.directoryWritable(sTempDir))
                        {
                            MessageBox.Show(FormManager.I.TopMostForm, String.Format(WLStrings.MESSAGE_ERROR_TEMP_FOLDER_X_UNAVAILABLE_FOR_DECRYPTION, sTempDir), SpExec.Core.UI.Resources.Strings.ERROR_GENERIC_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }

                        //It's a temporary directory only for displaying purposes,
                        //user shouldn't be notified that it has not been cleaned,
                        //so I owerwrite it with empty catch here.
                        try
                        {
                            // Copies left by earlier opens are deleted first. A failure here is
                            // ignored, because this folder only holds copies for viewing.
                            DirectoryHelper.deleteFilesFromDirectory(sTempDir, true);
                        }
                        catch { }

                        // The copy gets a new GUID name with the original extension. Example:
                        // "report.docx" becomes "<temp>\Documents\<guid>.docx", so repeated opens
                        // never collide.
                        sTempFileSpec = Path.Combine(sTempDir, Guid.NewGuid().ToString()) + Path.GetExtension(sFullFileSpec);

                        DirectoryHelper.copyFileWithReadOnlyClear(sFullFileSpec, sTempFileSpec);

                        // The stored password string goes through
                        // FrmPwdDlg.EncryptionObject.DecryptString before it is used to decrypt
                        // the temporary copy. The original file is left as it is.
                        if (isEncrypted)
                            DictContWrapper.DictFileMan.DecryptFileWithSpeechExecEncryption(sTempFileSpec, Zentevik.GALNENIA.SpeechExec.UICommon.Forms.FrmPwdDlg.EncryptionObject.DecryptString(sPwd));

                        // The temporary copy is made read-only once it has been copied and
                        // decrypted.
                        DirectoryHelper.setReadOnlyFileAttributeSafe(sTempFileSpec);
                    }

                    // sTempFileSpec is set only on the encrypted or WebDrive path, so every other
                    // document opens from its original location.
                    if (string.IsNullOrEmpty(sTempFileSpec))
                        openDocument(sFullFileSpec);
                    else
                        openDocument(sTempFileSpec);
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorMessage(ex);
            }
            finally
            {
                // Resumes WebDrive auto-synchronization if it is interrupted, whether or not
                // opening succeeded.
                if (WebDriveAutoSynchronizator.I.IsInterrupted)
                {
                    WebDriveAutoSynchronizator.I.StartOrResumeSynchronization();
                }
            }
        }

        /// <summary>
        /// Attaches a document chosen by the user to the one selected dictation.
        /// IsFunctionalityBeingProcessed stays true for the whole call and is cleared, and
        /// OnFunctionalityProcessingFinished is raised, in the finally block. A WebDrive dictation
        /// goes through AttachDetachDocumentOnWebDrive twice: once before the checks, with only the
        /// dictation path, and again to attach the chosen file with the password. Other dictations
        /// use AttachDetachDocumentView.
        /// </summary>
        internal static void attachDocument()
        {
            Trace.LogEnter("FunctionalityHandlers", "attachDocument");
            FileListController fileListCtrl = MainGridController.ActiveController as FileListController;
            try
            {
                IsFunctionalityBeingProcessed = true;

                if (fileListCtrl == null)
                {
                    MessageBox.Show("FunctionalityHandlers.attachDocument() problem");
                    return;
                }
                string[] arrDictFiles = fileListCtrl.SelectedDictationFileSpecs;

                if (arrDictFiles.Length != 1)
                    return;

                string sDictFile = arrDictFiles[0];

                bool isWebDrivePath = ObjectFactory.GetInstance<WebDriveUtility>().IsWebDrivePath(sDictFile);

                if (isWebDrivePath)
                {
                    AttachDetachDocumentThreadParam param = new AttachDetachDocumentThreadParam(sDictFile);
                    WebDriveProcess webDriveThread = new WebDriveProcess();
                    // This first WebDrive step uses only the dictation path, and any abort ends
                    // the command before the user is asked anything.
                    webDriveThread.Start(AttachDetachDocumentOnWebDrive, param, false, true);

                    if (param.IsAborted)
                        return;
                }

                IDictationProperty propObj = DictContWrapper.getDictationPropertyObject(sDictFile);

                if (propObj == null)
                    return;

                string sFullFileSpec = DirectoryHelper.getDirectory(sDictFile, true) + propObj.MainDocumentFileName;
                // The command continues only if the dictation has no attached document yet or the
                // user agrees to overwrite the existing one.
                if (!(propObj.MainDocumentFileName == "" || FormManager.MsgBox(WLStrings.MESSAGE_CONFIRM_OVERWRITE_ATTACHED_DOCUMENT, WLStrings.FORM_TITLE_ATTACH_DOCUMENT, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes))
                {
                    return;
                }

                using (OpenFileDialog fileOpenDialog = FileDialogHelper.getOpenFileDialog(WLStrings.FILTER_ATTACH_DOCUMENT))
                {
                    if (fileOpenDialog.ShowDialog(FormManager.I.TopMostForm) == DialogResult.OK)
                    {
                        string pwd = null;
                        // An encrypted dictation needs its password before a document can be
                        // attached. The password dialog shows extra text explaining why, and an
                        // empty result means it was cancelled.
                        if (propObj.Encrypted)
                        {
                            pwd = EncryptionHelper.GetPasswordForFile(sDictFile, propObj.Author, UserSettController.QuickAccess.Encr_UseAuthorProfilePwd ? Helpers.EncryptionHelper.enCheckAuthorProfiles.YES : Helpers.EncryptionHelper.enCheckAuthorProfiles.NO, additionalTextForPwdDlg: WLStrings.TEXT_ATTACH_DOCUMENT_TO_ENCRYPTED_DICTATION_EXPLANATION);
                            if (String.IsNullOrEmpty(pwd))
                            {
                                // Cancel was pressed - we do not need to attach file
                                return;
                            }
                        }

                        if (isWebDrivePath)
                        {
                            AttachDetachDocumentThreadParam param = new AttachDetachDocumentThreadParam(sDictFile, fileOpenDialog.FileName, pwd);
                            WebDriveProcess webDriveThread = new WebDriveProcess();
                            webDriveThread.Start(AttachDetachDocumentOnWebDrive, param, false, true);

                            if (param.IsAborted)
                                return;
                        }
                        else
                        {
                            AttachDetachDocumentView view = new AttachDetachDocumentView(null, fileOpenDialog.FileName, pwd);
                            // For a dictation that is not on WebDrive, AttachDocument returning
                            // false stops the command, and the menu items below are not enabled.
                            if (!view.AttachDocument(sDictFile))
                            {
                                return;
                            }
                        }
                        // After a successful attach the dictation has a document, so the open and
                        // detach menu commands are enabled.
                        FunctionalityController.enableFunctionality(FunctionalityID.MNU_EDIT_OPEN_DOCUMENT);
                        FunctionalityController.enableFunctionality(FunctionalityID.MNU_EDIT_DETACH_DOCUMENT);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorMessage(ex);
            }
            finally
            {
                if (fileListCtrl != null)
                {
                    // The selected row is refreshed even when the attach was cancelled or failed,
                    // so the grid shows the dictation's current attachment state.
                    Controllers.DSFILELIST.DICTATIONRow row = fileListCtrl.Grid.SelectedDataRow as Controllers.DSFILELIST.DICTATIONRow;
                    if (row != null)
                        fileListCtrl.refreshRow(ref row, null);
                }
                IsFunctionalityBeingProcessed = false;
                OnFunctionalityProcessingFinished();
            }
        }
    }
    #endregion
}
