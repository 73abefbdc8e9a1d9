using System;
using System.Collections.Specialized;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;
using Zentevik.GALNENIA.SpeechExec.UICommon.Filtering;
using Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FileOpDialogs;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.Workflow;
using SpeechExec.Core.UI.WinForms.Dialogs;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement
{
    /// <summary>
    /// The handlers that the command table and the panels name and no other part holds.
    /// </summary>
    internal sealed partial class FunctionalityHandlers
    {
        private const string THIS_CLASS_NAME = "FunctionalityHandlers";

        /// <summary>Tells those waiting for it that a command has finished its processing.</summary>
        private static void OnFunctionalityProcessingFinished()
        {
            FunctionalityProcessingFinished?.Invoke();
        }

        #region Refresh

        /// <summary>
        /// Refreshes the dictation list of the selected folder: with bReloadDS its data is read
        /// again (from the cache or not), then the list and the folder's info are shown anew.
        /// </summary>
        internal static void refreshList(bool bReloadDS, bool? doesFolderExist, bool useCache = true)
        {
            refreshListInner(bReloadDS, doesFolderExist, useCache, true, true);
        }

        private static void refreshListInner(bool bReloadDS, bool? doesFolderExist, bool useCache, bool bRefreshDictationElements, bool bRefreshTreeElements)
        {
            Trace.LogEnter(THIS_CLASS_NAME, "refreshListInner", "{0} {1} {2}", bReloadDS, doesFolderExist, useCache);

            FolderNodeBase selectedNode = FolderTreeController.SelectedFolderNode;
            if (bReloadDS && selectedNode != null)
            {
                selectedNode.reload(useCache);
            }
            if (bRefreshDictationElements)
            {
                WLMainForm.refreshTreeNodeRelatedDictationElements(doesFolderExist);
            }
            if (bRefreshTreeElements)
            {
                WLMainForm.refreshTreeNodeRelatedElements(doesFolderExist);
            }
        }

        #endregion

        #region Quick play

        /// <summary>Plays or stops the selected dictation without opening the player.</summary>
        internal static void hiddenPlaySelectedDictation()
        {
            Trace.LogEnter("FunctionalityHandlers", "hiddenPlaySelectedDictation");
            PlayStopToggleHelper.playSelectedDictation(false);
        }

        /// <summary>Plays or stops the selected dictation's special instruction.</summary>
        internal static void hiddenPlaySelectedDictationSpecialInstruction()
        {
            Trace.LogEnter("FunctionalityHandlers", "hiddenPlaySelectedDictationSpecialInstruction");
            PlayStopToggleHelper.playSelectedDictation(true);
        }

        #endregion

        #region Filtering

        /// <summary>Shows the dictation list as filtered or not: the toolbar's state and the filter panel.</summary>
        internal static void changeFilteringOfDictationList(bool bFilteringOn)
        {
            Trace.LogEnter("FunctionalityHandlers", "changeFilteringOfDictationList", "{0}", bFilteringOn);
            MainToolbarController.setStateToolCheckedState(FunctionalityID.MNU_VIEW_FILTERED_VIEW.ID, bFilteringOn);
            WLMainForm.SetFilterActive(bFilteringOn);
        }

        /// <summary>
        /// Switches the filter of the dictation list off, or on again with the filter last used
        /// (else the default filter), and stores the choice for the role.
        /// </summary>
        internal static void toggleFilteringOfDictationList()
        {
            Trace.LogEnter("FunctionalityHandlers", "toggleFilteringOfDictationList");
            bool bFilteringOn = !FolderDSManager.I.UseFilters;
            var filteringInfo = LocalPreferencesManager.I.loadFilteringInfo(RoleInfo.UserRoleAsInt);
            GridFilter filter = filteringInfo?.Filter ?? UserSettController.I.getDefaultFilter();
            if (bFilteringOn && filter == null)
            {
                return;
            }

            string filterString = "";
            if (bFilteringOn)
            {
                StringCollection unmatchedColumns = new StringCollection();
                filterString = GridFilterStringFactory.createGridFilterString(filter, FileListController.Instance.FilterableGridColumns, ref unmatchedColumns);
            }
            changeFilteringOfDictationList(bFilteringOn);
            FolderDSManager.I.setFileListFilter(filter, filterString);
            LocalPreferencesManager.I.storeFilteringInfo(RoleInfo.UserRoleAsInt, bFilteringOn, filter);
        }

        #endregion

        #region Copy, move to a folder

        internal static void copySelectedDictations()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "copySelectedDictations");
            copyOrMoveSelectedDictations(false, WLStrings.DESCRIPTION_COPY_DICTATIONS_TO_FOLDER);
        }

        internal static void moveSelectedDictations()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "moveSelectedDictations");
            copyOrMoveSelectedDictations(true, WLStrings.DESCRIPTION_MOVE_DICTATIONS_TO_FOLDER);
        }

        /// <summary>
        /// Copies (or moves) the selected dictations into the folder the user picks, one after
        /// the other until the user cancels, then shows the list anew.
        /// </summary>
        private static void copyOrMoveSelectedDictations(bool bMove, string sDescription)
        {
            string[] arrFileSpecs = FileListController.Instance.SelectedDictationFileSpecs;
            if (arrFileSpecs == null || arrFileSpecs.Length == 0)
            {
                return;
            }

            string sTargetFolder;
            using (FolderSelectDialog folderBrowserDialog = FolderDialogHelper.getFolderBrowserdialog(null, sDescription))
            {
                if (!folderBrowserDialog.ShowDialog(FormManager.I.TopMostForm) || string.IsNullOrWhiteSpace(folderBrowserDialog.SelectedPath))
                {
                    return;
                }
                sTargetFolder = folderBrowserDialog.SelectedPath;
            }

            foreach (string sDictFileSpec in arrFileSpecs)
            {
                if (WorkflowManager.copyFile(sDictFileSpec, sTargetFolder, true, bMove, enFileOpDialogResult.NONE, arrFileSpecs.Length > 1).UserAborted)
                {
                    break;
                }
            }
            refreshWithDSReload();
        }

        #endregion

        #region Later jobs

        // W10: dictation file operations.
        internal static void convertSelectedDictations() { throw new NotImplementedException("W10: convert dictations"); }
        internal static void showImportDictationDialog() { throw new NotImplementedException("W10: import dictations"); }


        // W19: help and column settings.
        internal static void showColumnSettingsDialog() { throw new NotImplementedException("W19: column settings"); }
        internal static void showHelpContents() { throw new NotImplementedException("W19: help contents"); }
        internal static void showF1HelpForActiveWindow() { throw new NotImplementedException("W19: help for the active window"); }

        // W16/W17: cloud backup and server recognition of synchronised dictations.
        internal static void backupEntireWebDriveFolder() { throw new NotImplementedException("W17: back up a cloud folder"); }
        private static void RefreshWebDriveFolder(object threadParam) { throw new NotImplementedException("W17: refresh a cloud folder"); }
        private static string[] DetermineRelevantSELiveFolderPaths(FolderNodeBase folderNode) { throw new NotImplementedException("W17: cloud folders of a folder node"); }
        internal static void SendSynchronizedSpeechLiveDictationsToSRQueue(string[] downloadedFiles, string[] deletedFiles, Guid syncId)
        {
            Trace.LogEnter("FunctionalityHandlers", "SendSynchronizedSpeechLiveDictationsToSRQueue", "{0}", syncId);
            var validator = new Zentevik.GALNENIA.SpeechExec.Worklist.SR.SRQueueDictationValidator();
            validator.SendDownloadedDictationsToSRQueue(downloadedFiles, syncId);
            validator.SendDeletedDictationsToSRQueue(deletedFiles, syncId);
        }

        #endregion
    }
}
