using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common.Audio.SupportedFormats;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;
using Zentevik.GALNENIA.SpeechExec.UICommon.Filtering;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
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

        #region Convert, import

        /// <summary>
        /// Converts the selected dictations into the format the user picks; each converted
        /// dictation takes the place of its source.
        /// </summary>
        internal static void convertSelectedDictations()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "convertSelectedDictations");
            string[] arrFileSpecs = FileListController.Instance.SelectedDictationFileSpecs;
            if (arrFileSpecs == null || arrFileSpecs.Length == 0)
            {
                return;
            }
            SupportedAudioFormat[] formats = { SupportedAudioFormats.STANDARDPLAY, SupportedAudioFormats.QUALITYPLAY, SupportedAudioFormats.PCM16Bit16kHzMono };
            string[] names = { WLStrings.TEXT_CONVERT_FORMAT_DSS, WLStrings.TEXT_CONVERT_FORMAT_DS2, WLStrings.TEXT_CONVERT_FORMAT_WAV };
            using (Form dlg = new Form { Text = WLStrings.FORM_TITLE_CONVERT_DICTATIONS })
            {
                DialogLayout.SetFixedDialog(dlg, FormStartPosition.CenterParent, new Size(320, 80));
                ComboBox cboFormat = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };
                cboFormat.Items.AddRange(names);
                cboFormat.SelectedIndex = 0;
                dlg.Controls.Add(cboFormat);
                DialogLayout.AddButtonRow(dlg, new Button { Text = "OK", DialogResult = DialogResult.OK }, new Button { Text = "Cancel", DialogResult = DialogResult.Cancel });
                if (dlg.ShowDialog(FormManager.I.TopMostForm) != DialogResult.OK)
                {
                    return;
                }
                ConvertHelper.convertDictations(arrFileSpecs, true, true, formats[cboFormat.SelectedIndex].WaveFormatEx, false, enWebDriveSynchronizationMode.Off);
            }
            refreshWithDSReload();
        }

        /// <summary>Copies dictation files the user picks into the selected folder of the tree.</summary>
        internal static void showImportDictationDialog()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "showImportDictationDialog");
            PhysFolderNode folderNode = FolderTreeController.SelectedFolderNode as PhysFolderNode;
            if (folderNode == null)
            {
                FormManager.MsgBoxError(WLStrings.MESSAGE_ERROR_IMPORT_NEEDS_PHYSICAL_FOLDER);
                return;
            }
            using (OpenFileDialog fileOpenDialog = FileDialogHelper.getOpenFileDialog(WLStrings.FILTER_IMPORT_DICTATIONS))
            {
                fileOpenDialog.Title = WLStrings.FORM_TITLE_IMPORT_DICTATIONS;
                fileOpenDialog.Multiselect = true;
                if (fileOpenDialog.ShowDialog(FormManager.I.TopMostForm) != DialogResult.OK)
                {
                    return;
                }
                DictCopyHelper.importDictations(fileOpenDialog.FileNames, DirectoryHelper.resolvePath(folderNode.FolderPath));
            }
            refreshWithDSReload();
        }

        #endregion

        #region Columns and help

        /// <summary>
        /// Lets the user choose the shown columns of the active list and their order; the choice
        /// is stored in the settings and the list shows it at once.
        /// </summary>
        internal static void showColumnSettingsDialog()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "showColumnSettingsDialog");
            GridControllerBase controller = MainGridController.ActiveController;
            if (controller == null)
            {
                return;
            }
            var e = new Zentevik.GALNENIA.SpeechExec.DictController.EditDictationPropertiesVisibilityAndOrderEventArgs
            {
                HiddenProperties = UserSettController.QuickAccess.WL_HiddenDictationListColumnIDs,
                PropertiesOrder = UserSettController.QuickAccess.WL_DictationListColumnsOrder,
                GridColumns = controller.FilterableGridColumns,
                ShowUI = true
            };
            ChangeDictPropsVisibilityAndOrderHelper.I.OnEditDictationListColumnsVisibilityAndOrder(e);
            UserSettController.QuickAccess.WL_HiddenDictationListColumnIDs = e.HiddenProperties;
            UserSettController.QuickAccess.WL_DictationListColumnsOrder = e.PropertiesOrder;
            controller.loadGridColumnSettings();
        }

        /// <summary>Opens the contents of the Worklist's help.</summary>
        internal static void showHelpContents()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "showHelpContents");
            Help.I.ShowContents();
        }

        /// <summary>
        /// F1: opens the help topic of the top-most window with that window's help, else the
        /// topic of the main window.
        /// </summary>
        internal static void showF1HelpForActiveWindow()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "showF1HelpForActiveWindow");
            object window = FormManager.I.TopMostForm;
            var form = window as Zentevik.GALNENIA.SpeechExec.UICommon.Forms.FrmBase;
            var wpfWindow = window as SpExec.Core.UI.Wpf.Windows.WndBaseWithHelp;
            if (form != null && form.HelpWrapperObject is Zentevik.GALNENIA.SpeechExec.UICommon.Forms.HelpWrapper && form.HelpID != 0)
            {
                ((Zentevik.GALNENIA.SpeechExec.UICommon.Forms.HelpWrapper)form.HelpWrapperObject).Show(form.HelpID);
            }
            else if (wpfWindow != null && wpfWindow.HelpId != 0)
            {
                Help.I.Show(wpfWindow.HelpId);
            }
            else
            {
                Help.I.Show(Help.HELP_ID_WORKLISTWINDOW);
            }
        }

        #endregion

        #region Recognition of synchronised cloud dictations

        /// <summary>Hands the dictations a cloud synchronisation brought or took away to the recognition queue.</summary>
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
