/*
 * Wraps the grid that lists dictations in a single shared controller over a DSFILELIST dataset.
 * setDS keeps the dataset as the base that FindDSRow searches, and the selection is always read
 * back from the grid's selected data rows as file specs. refreshRow asks FolderDSManager to reload
 * one dictation and then looks its row up again. The same file specs drive the selection helpers
 * and updateRowRelatedFunctionality, which switches the dictation commands on from what is
 * selected and leaves the base class to decide when nothing is.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Infragistics.Win.UltraWinGrid;
using SpExec.WebDrive.Client;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// Controller of the file list: the grid that shows the dictations of the selected folder.
    /// It knows the selected dictations, refreshes rows from their files and switches the
    /// dictation commands on while dictations are selected.
    /// </summary>
    internal class FileListController : GridControllerBase
    {
        /// <summary>
        /// Created once when the type is first used; with a private constructor, Instance is the
        /// only way to reach it.
        /// </summary>
        private static readonly FileListController s_instance = new FileListController();

        /// <summary>Dictation commands that work on the selected dictations.</summary>
        private static readonly FunctionalityID[] RowFunctionalities =
        {
            FunctionalityID.MNU_EDIT_COPY_TO_FOLDER, FunctionalityID.MNU_EDIT_DELETE_DICT, FunctionalityID.MNU_EDIT_CUT,
            FunctionalityID.MNU_EDIT_COPY, FunctionalityID.MNU_EDIT_DICT_PROPERTIES, FunctionalityID.MNU_EDIT_MOVE_TO_FOLDER,
            FunctionalityID.MNU_EDIT_RENAME_DICT, FunctionalityID.MNU_EDIT_CHANGE_STATE, FunctionalityID.MNU_FILE_PLAY_STOP_DICT_TOGGLE,
            FunctionalityID.MNU_FILE_CONVERT, FunctionalityID.MNU_FILE_ENCRYPT_SELECTED, FunctionalityID.MNU_FILE_DECRYPT_SELECTED,
            FunctionalityID.MNU_FILE_AUTHOR_DICTATE, FunctionalityID.MNU_FILE_TRANS_TRANSCRIBE, FunctionalityID.MNU_FILE_SEND_EMAIL,
            FunctionalityID.MNU_FILE_UPLOAD_FTP, FunctionalityID.MNU_EDIT_SHOW_DELIVERY_INFO
        };

        private string m_sCurrentProcessingFileName = "";

        private FileListController()
        {
            Trace.LogEnter("FileListController", "FileListController");
            // Adds these dataset columns to the base class list of columns the grid never shows,
            // however the user sets up the view.
            AlwaysHiddenColumnIDs.AddRange(new[] { "FILESPEC", "FOLDER_ID", "INNER_LAST_USER", "LOG_NAME", "LOG_DESC" });
        }

        internal static FileListController Instance
        {
            get { return s_instance; }
        }

        internal override Type ControlledDatasetType
        {
            get { return typeof(DSFILELIST); }
            // The setter ignores its value, so the controlled type is always DSFILELIST.
            set { }
        }

        internal FileListGrid FileListGrid
        {
            get { return Grid as FileListGrid; }
        }

        /// <summary>The dictation being worked on now (by dictate/transcribe), or "".</summary>
        internal string CurrentProcessingFileName
        {
            get { return m_sCurrentProcessingFileName; }
            // Null is stored as "", so readers can compare with "" and never get null.
            set { m_sCurrentProcessingFileName = value ?? ""; }
        }

        internal void ResetCurrentProcessingFileName()
        {
            m_sCurrentProcessingFileName = "";
        }

        /// <summary>The first selected dictation, or null.</summary>
        internal string SelectedDictationFileSpec
        {
            // Takes the first spec in the grid's selected-row order; null when nothing is selected
            // or there is no grid yet.
            get { return SelectedDictationFileSpecsAsColl.FirstOrDefault(); }
        }

        internal override List<string> SelectedDictationFileSpecsAsColl
        {
            get
            {
                // Without a grid the result is an empty list, not null. OfType skips selected rows
                // that are not dictation rows.
                if (Grid == null) return new List<string>();
                return Grid.SelectedDataRows.OfType<DSFILELIST.DICTATIONRow>().Select(r => r.FILESPEC).ToList();
            }
        }

        /// <summary>A dictation list with no rows.</summary>
        internal DSFILELIST getEmptyDS()
        {
            return new DSFILELIST();
        }

        internal override void setDS(WorklistGrid grid, DataSet ds)
        {
            // Stored before base.setDS runs, so FindDSRow can find rows in this dataset as soon as
            // the grid is bound.
            m_FilteringBaseDS = ds;
            base.setDS(grid, ds);
        }

        /// <summary>The row of the dictation in the shown list, or null.</summary>
        internal DSFILELIST.DICTATIONRow FindDSRow(string sDictFileSpec)
        {
            DSFILELIST ds = m_FilteringBaseDS as DSFILELIST;
            // Null when no DSFILELIST has been set, for example before the first setDS.
            return ds == null ? null : ds.DICTATION.FindByFileSpec(sDictFileSpec);
        }

        /// <summary>Reads the dictation's file again; the row is replaced by the refreshed one
        /// (null when the file is gone). Returns the dictation's properties.</summary>
        internal IDictationProperty refreshRow(ref DSFILELIST.DICTATIONRow row, IDictationProperty dictProp)
        {
            Trace.LogEnter("FileListController", "refreshRow");
            if (row == null) return null;
            string sFileSpec = row.FILESPEC;
            // The entry is reloaded first and the row looked up again, because the reload may
            // replace the row object. When the file is gone, the lookup gives null, so row and
            // result both become null. A dictProp passed in is returned as it is, not reloaded.
            if (FolderDSManager.I != null) FolderDSManager.I.refreshDictationEntry(sFileSpec);
            row = FindDSRow(sFileSpec);
            return row == null ? null : dictProp ?? DictContWrapper.getDictationPropertyObject(sFileSpec);
        }

        internal IDictationProperty refreshRow(ref DSFILELIST.DICTATIONRow row)
        {
            return refreshRow(ref row, null);
        }

        internal void RefreshSelectedRows()
        {
            foreach (string sFileSpec in SelectedDictationFileSpecsAsColl)
            {
                DSFILELIST.DICTATIONRow row = FindDSRow(sFileSpec);
                refreshRow(ref row);
            }
            // Invalidated once after all rows are refreshed, so the grid redraws only once.
            if (Grid != null) Grid.Invalidate();
        }

        /// <summary>Selects the row of the dictation (and only it).</summary>
        internal void SelectDictationRow(string sDictFileSpec)
        {
            if (Grid == null) return;
            foreach (UltraGridRow row in Grid.Rows)
            {
                var dataRow = Grid.getDataRowOfGridRow(row) as DSFILELIST.DICTATIONRow;
                // File specs are compared here without regard to case. If no row matches, the
                // current selection stays as it is.
                if (dataRow != null && string.Equals(dataRow.FILESPEC, sDictFileSpec, StringComparison.OrdinalIgnoreCase))
                {
                    // Replaces the whole selection with this one row.
                    Grid.Selected.Rows.All = new object[] { row };
                    Grid.ScrollIntoView(row);
                    break;
                }
            }
            // Runs whether or not a row was found, so the command states follow the selection that
            // is now in place.
            updateRowRelatedFunctionality();
        }

        internal override void reselectSelectedDictations(List<string> collPreviouslySelectedFileSpecs)
        {
            Trace.LogEnter("FileListController", "reselectSelectedDictations");
            if (Grid == null || collPreviouslySelectedFileSpecs == null) return;
            var rows = new List<object>();
            foreach (UltraGridRow row in Grid.Rows)
            {
                var dataRow = Grid.getDataRowOfGridRow(row) as DSFILELIST.DICTATIONRow;
                // List.Contains compares exactly, so a spec that differs only in case is not
                // selected again.
                if (dataRow != null && collPreviouslySelectedFileSpecs.Contains(dataRow.FILESPEC)) rows.Add(row);
            }
            // Assigning All replaces the selection, so rows that are not in the list lose their
            // selection.
            Grid.Selected.Rows.All = rows.ToArray();
        }

        /// <summary>With dictations selected their commands are on, otherwise off.</summary>
        internal override void updateRowRelatedFunctionality(bool forceRefresh = false)
        {
            Trace.LogEnter("FileListController", "updateRowRelatedFunctionality");
            // With no grid or nothing selected, the base class decides the command states and none
            // of the steps below run.
            if (Grid == null || Grid.SelectedRows.Count == 0)
            {
                base.updateRowRelatedFunctionality(forceRefresh);
                return;
            }
            foreach (FunctionalityID funcID in RowFunctionalities)
            {
                FunctionalityController.enableFunctionality(funcID);
            }
            // Unarchiving needs a dictation of the archive, taking over one that another user holds.
            string[] fileSpecs = SelectedDictationFileSpecs;
            // Each command is on when at least one selected dictation qualifies. For example, one
            // archived dictation among three selected is enough to turn on unarchiving.
            FunctionalityController.setFunctionalityEnabledState(FunctionalityID.MNU_FILE_UNARCHIVE_DICTATION, fileSpecs.Any(Helpers.DictUnarchiveHelper.isInArchive), true);
            FunctionalityController.setFunctionalityEnabledState(FunctionalityID.MNU_EDIT_TAKE_OVER_DICTATION, fileSpecs.Any(Helpers.DictUnarchiveHelper.isHeldByOtherUser), true);

            // The account's transcription service and server recognition take the selected cloud
            // dictations that may go to them; recall takes those sent to the service.
            WebDriveSettingsController webDriveSettings = ObjectFactory.GetInstance<WebDriveSettingsController>();
            // Only dictations on a cloud path are considered. Property objects that come back null
            // are dropped, so such dictations count for nothing.
            IDictationProperty[] cloudDictations = fileSpecs.Where(ObjectFactory.GetInstance<WebDriveUtility>().IsWebDrivePath)
                .Select(f => DictContWrapper.getDictationPropertyObject(f)).Where(dp => dp != null).ToArray();
            // A dictation counts only when both its properties and its state allow sending. Each
            // send command also needs its service switched on in the cloud settings, and with no
            // cloud dictations all three commands are off.
            bool bSendable = cloudDictations.Any(dp => Utilities.IsDictationEligibleForTSOrSpeechLiveSR(dp) && Utilities.IsDictationEligibleForTSOrSpeechLiveSRByState(dp.State));
            FunctionalityController.setFunctionalityEnabledState(FunctionalityID.MNU_EDIT_SEND_FOR_TRANSCRIPTION_SERVICE, bSendable && webDriveSettings.IsTranscriptionServiceEnabled, true);
            FunctionalityController.setFunctionalityEnabledState(FunctionalityID.MNU_EDIT_SEND_FOR_SPEECHLIVE_SPEECH_RECOGNITION, bSendable && webDriveSettings.IsVoiceRecognitionEnabled, true);
            FunctionalityController.setFunctionalityEnabledState(FunctionalityID.MNU_EDIT_RECALL_FROM_TRANSCRIPTION_SERVICE, cloudDictations.Any(dp => dp.State == enDictationState.STATE_REQTS), true);
        }
    }
}
