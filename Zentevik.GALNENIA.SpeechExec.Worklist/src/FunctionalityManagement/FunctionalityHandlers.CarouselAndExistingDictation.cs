/*
 * Keeps the carousel window's list of dictation view models in step with worklist changes, and
 * runs the workflow that opens an existing dictation. Created, modified and deleting notifications
 * are filtered to the carousel folder and moved onto the carousel window's thread. A changed row
 * is merged into the carousel data set, and its position in the carousel data view decides whether
 * its view model is inserted, updated or removed. The view-model list has _SurroundedDummyCount
 * placeholder entries at each end, so real items sit between them. processExistingDictation first
 * settles web-drive upload-queue state, then dictates, transcribes or opens a player depending on
 * role; its finally block restores menu functions and refreshes the tree and the carousel item.
 */
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.Debug;
using Zentevik.GALNENIA.SpeechExec.Common.Environment;
using Zentevik.GALNENIA.SpeechExec.Common.Globalization;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Delivery.DeliveryController;
using Zentevik.GALNENIA.SpeechExec.Dictation.DictationAttachedDocument;
using Zentevik.GALNENIA.SpeechExec.Dictcontroller.enumeration;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.DPM;
using Zentevik.GALNENIA.SpeechExec.Recognition.Helpers;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.SpeechController;
using Zentevik.GALNENIA.SpeechExec.SR;
using Zentevik.GALNENIA.SpeechExec.SR.Utility;
using Zentevik.GALNENIA.SpeechExec.Worklist.Analytics;
using Zentevik.GALNENIA.SpeechExec.Worklist.BackupManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Dictionary;
using Zentevik.GALNENIA.SpeechExec.Worklist.Editors;
using Zentevik.GALNENIA.SpeechExec.Worklist.EMailManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.Workflow;
using Zentevik.GALNENIA.SpeechExec.Worklist.Properties;
using Zentevik.GALNENIA.SpeechExec.Worklist.Recorder.Extended;
using Zentevik.GALNENIA.SpeechExec.Worklist.RemoteDictation;
using Zentevik.GALNENIA.SpeechExec.Worklist.RemoteDictation.Handlers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.Workflow;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.UploadQueue;
using Zentevik.GALNENIA.SpeechExec.WorklistSecure.SpeechServer.GALNENIASpeechDriveConnector;
using Zentevik.GALNENIA.SpeechExec.Worklist.MultipleFoldersManagement;
using SpExec.Common.Environment;
using CarouselTest;
using SpExec.Controls.Wpf.Carousel.ViewModels;
using System.Windows.Threading;
using SpeechExec.EnterpriseValueObjects;
using SpExec.WebDrive.Client.ThreadParams;
using SpExec.WebDrive.Client.ViewModels.SingleDictationOperations;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.SpeechInstructions;
using Zentevik.GALNENIA.SpeechExec.Worklist.Queryies;
using Zentevik.GALNENIA.SpeechExec.Worklist.Secure.BackupManagement.DictationManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Secure.BackupManagement.DictationManagement.DictationReader;
using Zentevik.GALNENIA.SpeechExec.Worklist.Analytics.Instrumentation;
using Zentevik.GALNENIA.SpeechExec.Worklist.Service.Dto;
using Zentevik.GALNENIA.SpeechExec.Worklist.COMReferences.MMDevice;
using Zentevik.GALNENIA.SpeechExec.Worklist.DataSource;
using Zentevik.GALNENIA.SpeechExec.Worklist.Editors.Adapters;
using Zentevik.GALNENIA.SpeechExec.Worklist.Misc;
using Zentevik.GALNENIA.SpeechExec.Worklist.Registry;
using Zentevik.GALNENIA.SpeechExec.Worklist.Secure.Backup;
using SpExec.Core.UI.Gestures;
using SpExec.Core.UI.Wpf.Gestures.Args;
using SpeechExec.SignalR;
using SpExec.WebDrive.Client;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement
{
    internal sealed partial class FunctionalityHandlers
    {
        /// <summary>
        /// A folder counts as the carousel folder when its path matches _CarouselFolderPath by
        /// directory comparison, or when the carousel is set to show the typist tray and the folder
        /// type is TypistTray. Both notification handlers use this as their first filter.
        /// </summary>
        private static bool IsCarouselFolder(ModifiedDictationFolderType folderType, string folderPath)
        {
            if (DirectoryHelper.dirCompareByPath(folderPath, _CarouselFolderPath))
                return true;
            if (_CarouselIsTypistTray && folderType == ModifiedDictationFolderType.TypistTray)
                return true;
            return false;
        }

        /// <summary>
        /// Reacts to a new or changed dictation by adding, updating or removing its carousel view
        /// model. Only the first DICTATION row of newDictTempDS is examined, so the data set must
        /// hold at least one row.
        /// </summary>
        private static void OnDictationCreatedOrModified(DSFILELIST newDictTempDS, IDictationProperty dictProperties, bool existingDictation, ModifiedDictationFolderType folderType, string folderPath)
        {
            if (!IsCarouselFolder(folderType, folderPath))
                return;
            // Off the UI thread, the handler calls itself again through Invoke with the same
            // arguments and then returns. The list and selection changes below therefore run only
            // on the carousel window's thread.
            if (_CarouselWindow.IsInvokeRequired)
            {
                _CarouselWindow.Invoke(new Action<DSFILELIST, IDictationProperty, bool, ModifiedDictationFolderType, string>(OnDictationCreatedOrModified), new object[] { newDictTempDS, dictProperties, existingDictation, folderType, folderPath });
                return;
            }
            // Merging comes first so that the carousel data view includes the new or changed row
            // before its index is looked up.
            _CarouselDictationsDataSet.MergeNewData(newDictTempDS);
            DSFILELIST.DICTATIONRow dsRow = newDictTempDS.DICTATION.Rows[0] as DSFILELIST.DICTATIONRow;
            // For view-model paths ending in .xml, the path is passed through
            // getFullFileNameWithoutExtension before it is compared with FILESPEC; any other path
            // is compared as it is.
            DictationVM existingCarouselVM = CarouselVM.I.Dictations.FirstOrDefault(d => (d.FilePath.EndsWith(".xml") ? d.FilePath.getFullFileNameWithoutExtension() : d.FilePath) == dsRow.FILESPEC);

            // This is the zero-based position within the carousel data view. -1 means the row is
            // not in that view.
            int iNewCarouselIndex = GetCarouselDictationIndexFromDataView(dsRow);

            if (existingCarouselVM != null)
            {
                // WL modified the underlying dictation data set
                if (iNewCarouselIndex < 0)
                {
                    // The row has dropped out of the carousel view, so its existing view model is
                    // removed and nothing is updated.
                    DeleteCarouselDictationViewModel(dsRow.FILESPEC);
                    return;
                }
                UpdateDictationVM(existingCarouselVM, dsRow);
            }
            else
            {
                // WL created a new dictation data set row (i.e. new dictation received)
                if (iNewCarouselIndex < 0)
                    return;
                // The new view model is bound to the carousel window's dispatcher.
                existingCarouselVM = new DictationVM(_CarouselWindow.Dispatcher);
                UpdateDictationVM(existingCarouselVM, dsRow);

                // The data-view index is shifted past the leading placeholders to become a list
                // index. For example, with 2 placeholders, view index 0 becomes list index 2.
                iNewCarouselIndex += _SurroundedDummyCount;
                // An index past the last real slot is clamped to just before the trailing
                // placeholders. Example: Count 7 and 2 placeholders give real slots 2 to 4. Index
                // 6 is greater than 5, so the item is inserted at 5. Index 5 takes the else branch
                // and is also inserted at 5.
                if (iNewCarouselIndex > CarouselVM.I.Dictations.Count - _SurroundedDummyCount)
                {
                    CarouselVM.I.Dictations.Insert(CarouselVM.I.Dictations.Count - _SurroundedDummyCount, existingCarouselVM);
                }
                else
                {
                    CarouselVM.I.Dictations.Insert(iNewCarouselIndex, existingCarouselVM);
                    // An insertion at or before the selected slot pushes the selected item one
                    // place right, so the index is increased to keep the same item selected.
                    if (_CarouselWindow.SelectedIndex >= iNewCarouselIndex)
                        _CarouselWindow.SelectedIndex++;
                }

                // When nothing is selected yet, the newly inserted dictation becomes the
                // selection.
                if (CarouselVM.I.SelectedDictation == null)
                    CarouselVM.I.SelectedDictation = existingCarouselVM;
            }
        }

        /// <summary>
        /// Walks _CarouselDictationsDataView in its current order and returns the zero-based
        /// position of the row with the same FILESPEC, or -1 if there is none. The cost grows
        /// linearly with the view size.
        /// </summary>
        private static int GetCarouselDictationIndexFromDataView(DSFILELIST.DICTATIONRow dsRow)
        {
            Trace.LogEnter("FunctionalityHandlers", "GetCarouselDictationIndexFromDataView");
            int idx = 0;
            foreach (DataRowView dv in _CarouselDictationsDataView)
            {
                if (((DSFILELIST.DICTATIONRow)dv.Row).FILESPEC == dsRow.FILESPEC)
                    return idx;
                idx++;
            }
            return -1;
        }

        /// <summary>
        /// Handles a dictation that is about to be deleted. It uses the same carousel-folder filter
        /// and UI-thread marshalling as the create/modify handler.
        /// </summary>
        private static void OnDictationsDeleting(string path, ModifiedDictationFolderType folderType, string folderPath)
        {
            if (!IsCarouselFolder(folderType, folderPath))
                return;
            if (_CarouselWindow.IsInvokeRequired)
            {
                _CarouselWindow.Invoke(new Action<string, ModifiedDictationFolderType, string>(OnDictationsDeleting), new object[] { path, folderType, folderPath });
                return;
            }
            DeleteCarouselDictation(path);
        }

        /// <summary>
        /// Removes the dictation from both the carousel data set and the view-model list. The view
        /// model is removed even when no data row is found.
        /// </summary>
        private static void DeleteCarouselDictation(string path)
        {
            DSFILELIST.DICTATIONRow dictationRow = _CarouselDictationsDataSet.DICTATION.FindByFileSpec(path);
            if (dictationRow != null)
            {
                dictationRow.Delete();
                // AcceptChanges commits the deletion, so the row leaves the table instead of
                // staying in the Deleted state.
                _CarouselDictationsDataSet.AcceptChanges();
            }
            DeleteCarouselDictationViewModel(path);
        }

        private static void DeleteCarouselDictationViewModel(string path)
        {
            Trace.LogEnter("FunctionalityHandlers", "DeleteCarouselDictationViewModel", "{0}", path);
            int iIndexFound = -1;
            // Only the real slots between the placeholders are searched, and FilePath is compared
            // exactly with the given path.
            for (int i = _SurroundedDummyCount; i < CarouselVM.I.Dictations.Count - _SurroundedDummyCount; i++)
            {
                if (CarouselVM.I.Dictations[i].FilePath == path)
                {
                    iIndexFound = i;
                    break;
                }
            }
            if (iIndexFound < 0) return;

            var vm = CarouselVM.I.Dictations[iIndexFound];

            // The fallback selection is the next real item if there is one, otherwise the previous
            // real item, otherwise null. Example with 2 placeholders and Count 7 (real slots 2 to
            // 4): removing 4 falls back to 3, and removing 2 falls back to 3.
            DictationVM fallbackVM = null;
            if (iIndexFound < CarouselVM.I.Dictations.Count - _SurroundedDummyCount - 1)
                fallbackVM = CarouselVM.I.Dictations[iIndexFound + 1];
            else if (iIndexFound > _SurroundedDummyCount)
                fallbackVM = CarouselVM.I.Dictations[iIndexFound - 1];

            // The item is removed by reference. The selection checks that follow use its index
            // from before the removal.
            CarouselVM.I.Dictations.Remove(vm);
            bool bWasSelectedItem = iIndexFound == _CarouselWindow.SelectedIndex;
            // Removing an item before the selected one shifts the selection one place left, so the
            // index is decreased to keep the same item selected.
            if (iIndexFound < _CarouselWindow.SelectedIndex)
                _CarouselWindow.SelectedIndex--;
            // When the removed item was the selected one, the selection moves to the fallback,
            // which is null if the list has no real items left.
            if (bWasSelectedItem)
                CarouselVM.I.SelectedDictation = fallbackVM;
        }

        /// <summary>
        /// Runs when a carousel item requests processing. It selects the dictation in the worklist
        /// grid and processes it. If the file no longer exists afterwards, the carousel row and
        /// view model are removed.
        /// </summary>
        private static void CarouselSelectedItem_ProcessDictation(String dictationFilePath)
        {
            Trace.LogEnter("FunctionalityHandlers", "CarouselSelectedItem_ProcessDictation", "{0}", dictationFilePath);
            SelectDictationInWorklistGrid(dictationFilePath);
            processExistingDictation(dictationFilePath);
            if (!DirectoryHelper.CommonFastFileExists(dictationFilePath))
                DeleteCarouselDictation(dictationFilePath);
        }

        /// <summary>
        /// Copies a data row into a view model and attaches the processing handler. If anything
        /// throws, the error is logged and the view model is marked locked.
        /// </summary>
        private static void UpdateDictationVM(DictationVM vm, DSFILELIST.DICTATIONRow row)
        {
            Trace.LogEnter("FunctionalityHandlers", "UpdateDictationVM");

            try
            {
                // A DBNull value passes the null check, and its ToString returns an empty string.
                string mainDocPath = row["MainDocumentFileName"] != null ? row["MainDocumentFileName"].ToString() : string.Empty;
                string lastUserName = row["LastUserName"] != null ? row["LastUserName"].ToString() : string.Empty;
                bool dragonAvailable = false;
                if (SingletonManager.DragonEnvironment.IsDragonAvailable && UserSettController.QuickAccess.SR_UseDragonRecognition)
                {
                    dragonAvailable = true;
                }
                // The last user counts as the current user when the name is empty or matches the
                // active author profile name; the true argument passed to compare is presumably a
                // case-insensitive flag. Status is converted to enDictationState from its stored
                // integer.
                WorkflowDetails details = WorkflowHelper.GetWorkflowDetails(ApplicationInfo.I.IsStandard, ApplicationInfo.I.Id == AppId.RSO, row.FILESPEC, (bool)row["IsSrDictation"], DictContWrapper.HasExistingAttachedDocument(row.FILESPEC, mainDocPath), (enDictationState)Convert.ToInt32(row["Status"]), dragonAvailable, string.IsNullOrEmpty(lastUserName) || StringHelper.compare(lastUserName, UserSettController.QuickAccess.Rules_ActiveAuthorProfileName, true), UserSettController.QuickAccess.SR_CorrectionUseDigitalTranscriptionWorkflowForPending);
                // The item is locked if the row's LOCKED flag is set, or if the workflow action is
                // Locked or None_DictationUsedBySomeoneElse.
                vm.IsLocked = row.LOCKED || details.Action == WorkflowAction.Locked || details.Action == WorkflowAction.None_DictationUsedBySomeoneElse;
                vm.LengthFormatted = row["DictationLength"].ToString();
                vm.Author = row["Author"].ToString();
                vm.Worktype = row["Worktype"].ToString();
                vm.FilePath = row.FILESPEC;
                vm.FileName = row.FILENAME;
                vm.IsEncrypted = row.ENCRYPTED;
                vm.IsQueuedForRecognition = (bool)row["IsQueuedForRecognition"];
                vm.MainDocumentPath = mainDocPath;
                vm.IsHighPriority = UserSettController.I.IsPriorityUrgent((int)row["Priority"]);
                vm.StateText = DictContWrapper.getEnumText("Status", Convert.ToInt32(row["Status"]));
                vm.Transcriptionist = row["Transcriptionist"].ToString();
                vm.Comment = row["Comments"].ToString();
                try
                {
                    // This method runs again on view models that already exist, so the handler is
                    // removed before it is added. This keeps one subscription per view model.
                    vm.ProcessDictation -= CarouselSelectedItem_ProcessDictation;
                }
                catch { }
                vm.ProcessDictation += CarouselSelectedItem_ProcessDictation;
                vm.SetAuthorPortraitFolderPath(((SettingItemBase)UserSettController.I.getStringItem(SettingIDs.WL_CarouselUserPhotosFolder)).Value);
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
                vm.IsLocked = true;
            }
        }

        /// <summary>
        /// Processes the dictation selected in the active grid. It returns silently when nothing is
        /// selected, and shows a plain message box when the active controller is not a
        /// FileListController.
        /// </summary>
        internal static void processExistingDictation()
        {
            Trace.LogEnter("FunctionalityHandlers", "processExistingDictation");
            try
            {
                FileListController activeController = MainGridController.ActiveController as FileListController;

                if (activeController == null)
                {
                    MessageBox.Show("FunctionalityHandlers.processExistingDictation() problem");
                    return;
                }

                string sDictFileSpec = activeController.SelectedDictationFileSpec;

                if (string.IsNullOrEmpty(sDictFileSpec))
                    return;

                processExistingDictation(sDictFileSpec);
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorMessage(ex);
            }
        }

        internal static void processExistingDictation(string sDictFileSpec)
        {
            Trace.LogEnter("FunctionalityHandlers", "processExistingDictation", "{0}", sDictFileSpec);
            // Passes no preloaded property object and no waiting-list origin, so the property
            // object is loaded during the processability check.
            processExistingDictation(sDictFileSpec, null, false);
        }

        /// <summary>
        /// Opens an existing dictation for the current role. A finished dictation, or one flagged
        /// for player-only use, opens in the simple player. An author dictates into the file when
        /// it is editable, otherwise a player opens. A typist transcribes when the file is
        /// editable, otherwise a player opens. showErrorIfNotProcessable adds a locked-dictation
        /// error message when processing is refused.
        /// </summary>
        internal static void processExistingDictation(string sDictFileSpec, IDictationProperty dictPropObj, bool startedFromWaitingList, bool showErrorIfNotProcessable = false)
        {
            Trace.LogEnter("FunctionalityHandlers", "processExistingDictation", "{0}", sDictFileSpec);
            bool functionalityIsPurelyForSimplePlayer = false;
            bool startPlaybackAfterOpenSimplePlayer = true;
            WebDriveUtility webDriveUtility = ObjectFactory.GetInstance<WebDriveUtility>();

            // For web-drive paths, the dictation is pulled out of the pending upload queue before
            // any processing. The result decides whether to continue, switch to player-only use,
            // or stop.
            if (webDriveUtility.IsWebDrivePath(sDictFileSpec))
            {
                string dictationAudioFileName = webDriveUtility.GetAudioFileNameForDictation(sDictFileSpec);
                var dequeueResult = WebDriveQueueUploader.I.DequeueDictationIfInQueue(sDictFileSpec);
                switch (dequeueResult)
                {
                    // When the dictation is not queued, the web-drive start operation runs first.
                    // It may abort, may supply a different local file spec to use instead, and may
                    // ask for the simple player only.
                    case DequeueResult.NotInQueue:
                        var threadPara = new RecordOrTranscribeDictationThreadParam(dictationAudioFileName, RecordOrTranscribeDictationType.Start);
                        new WebDriveProcess().Start(WorkflowManager.UploadDictationToWebDrive, threadPara, false, true);
                        if (threadPara.IsAborted) return;
                        if (!string.IsNullOrEmpty(threadPara.DictationFileSpec))
                            sDictFileSpec = threadPara.DictationFileSpec;
                        functionalityIsPurelyForSimplePlayer = threadPara.SimplePlayerRequested;
                        break;
                    // When the dictation is already on the server, it opens only in the player,
                    // without starting playback automatically.
                    case DequeueResult.ExistsOnServer:
                        startPlaybackAfterOpenSimplePlayer = false;
                        functionalityIsPurelyForSimplePlayer = true;
                        break;
                    // A successfully dequeued dictation goes through the normal workflow, but the
                    // player does not start playback automatically.
                    case DequeueResult.Dequeued:
                        startPlaybackAfterOpenSimplePlayer = false;
                        break;
                    case DequeueResult.CannotDequeueIsUploading:
                        FormManager.MsgBox(WLStrings.MESSAGE_ERROR_DICTATION_OPERATION_FAILED_BECAUSE_IT_IS_BEING_UPLOADED_TO_SPEECHDRIVE, WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    case DequeueResult.CannotDequeueIsUploaded:
                        FormManager.MsgBox(WLStrings.MESSAGE_ERROR_DICTATION_OPERATION_FAILED_BECAUSE_IT_HAS_BEEN_UPLOADED_TO_SPEECHDRIVE, WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    // A dictation in the conflict state stops processing without any message.
                    case DequeueResult.CannotDequeueIsInConflictState: return;
                }

                // The property object is reloaded here because the file spec may have changed
                // above. This replaces any object the caller passed in.
                dictPropObj = DictContWrapper.getDictationPropertyObject(sDictFileSpec);
                // An author cannot record into an M4A dictation that is not finished. A warning is
                // shown and processing stops.
                if (M4AConvertHelper.IsM4aFile(sDictFileSpec) && RoleInfo.IsAuthor && (dictPropObj.State != enDictationState.Finished))
                {
                    FormManager.MsgBox(WLStrings.MESSAGE_WARNING_M4A_FILE_CANNOT_BE_RECORDED, WLStrings.MESSAGE_WARNING_TITLE_M4A_FILE_CANNOT_BE_RECORDED, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            // While a modal dialog is open, processing goes ahead only if the last opened modal
            // dialog is the carousel window. This lets carousel-triggered processing run.
            if (FormManager.I.IsAModalDialogOpen && !IsCarouselWindowOpen())
                return;

            // Any running playback is stopped before the dictation is opened.
            PlayStopToggleHelper.stop();

            // If the user cancels the read-only flag prompt, processing stops before any state is
            // changed.
            if (showRemoveReadOnlyFlagOfDictation(sDictFileSpec, WLStrings.MESSAGE_CONFIRM_REMOVE_READONLY_FLAG_OF_DICT_BEFORE_PROCESSING).UserCanceled)
                return;

            bool autoStartSpVoiceIfPresent = false;
            // The first visible grid row is remembered so the finally block can restore the grid's
            // scroll position.
            string lastGridRowFileSpec = "";
            if (MainGridController.ActiveController != null)
                lastGridRowFileSpec = MainGridController.ActiveController.Grid.FirstVisibleRowFileSpec;

            // Set only on the author and typist paths. It controls the tree refresh and the carousel
            // update in finally.
            bool resetHandlersRequired = false;
            try
            {
                // This flag stays set while processing runs. The finally block clears it and then
                // raises OnFunctionalityProcessingFinished.
                IsFunctionalityBeingProcessed = true;

                // A supplied property object is checked directly. Otherwise the check loads the
                // object through its out parameter, and later steps depend on it.
                if (!(dictPropObj != null ? WorkflowManager.isDictationProcessable(dictPropObj) : WorkflowManager.isDictationProcessable(sDictFileSpec, out dictPropObj)))
                {
                    if (showErrorIfNotProcessable)
                        FormManager.MsgBoxError(String.Format(WLStrings.MESSAGE_ERROR_DICTATION_OPERATION_FAILED_BECAUSE_IT_IS_LOCKED, Path.GetFileName(sDictFileSpec)));
                    return;
                }

                // This early return still runs the finally block. resetHandlersRequired is still
                // false, so the tree and carousel refresh is skipped.
                if (dictPropObj.State == enDictationState.Finished || functionalityIsPurelyForSimplePlayer)
                {
                    openSimplePlayer(sDictFileSpec, startPlaybackAfterOpenSimplePlayer);
                    return;
                }

                #region author logic
                if (RoleInfo.UserRole == enWorklistUserRoleEnum.Author)
                {
                    resetHandlersRequired = true;

                    // These create and speech-recognition menu functions stay disabled while the
                    // author works. The finally block enables CREATE_DICTATION again, and the
                    // three SR functions again only when Dragon recognition is available and in
                    // use.
                    FunctionalityController.disableFunctionality(FunctionalityID.MNU_FILE_CREATE_DICTATION);
                    FunctionalityController.disableFunctionality(FunctionalityID.MNU_FILE_AUTHOR_DICTATE);
                    FunctionalityController.disableFunctionality(FunctionalityID.MNU_FILE_CREATE_DICTATION_WITH_SR);
                    FunctionalityController.disableFunctionality(FunctionalityID.MNU_SR_TRAIN_USER);
                    FunctionalityController.disableFunctionality(FunctionalityID.MNU_SR_START_ADAPTATION);

                    if (!autoStartSpVoiceIfPresent && DictContWrapper.isSoundFileEditableByUser(dictPropObj))
                    {
                        WorkflowManager.dictateExistingDictation(sDictFileSpec, dictPropObj, startedFromWaitingList, startPlaybackAfterOpenSimplePlayer);

                        enDictationState nextState = dictPropObj.State;
                        // If the dictation is still InProgress but was finished by the user's
                        // click, the state is set to AssignedToTypist so the auto-start loop below
                        // can begin.
                        if (nextState == enDictationState.InProgress && WorkflowManager.DictationFinishedAfterClick)
                        {
                            bool isSRDictation = dictPropObj.IsSrDictation;
                            nextState = enDictationState.AssignedToTypist;

                            // A new dictation is created on each pass while auto-start is on, the
                            // user answers Yes, and the last state qualifies. Example: a non-SR
                            // dictation returning AssignedToTypist asks again, and any other state
                            // ends the loop. For SR dictations, Finished and Recognized also
                            // continue the loop.
                            while ((nextState == enDictationState.AssignedToTypist || (isSRDictation && (nextState == enDictationState.Finished || nextState == enDictationState.Recognized))) && UserSettController.QuickAccess.Dict_AutoStartNextDictation
                                && DialogResult.Yes == MessageBox.Show(FormManager.I.TopMostForm, WLStrings.MESSAGE_CONFIRM_AUTOSTART_NEXT_DICTATION, WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                            {
                                nextState = WorkflowManager.createNewDictation(isSRDictation);
                                // The recording state is reset between chained new dictations.
                                PlayRecController.I.resetNewDictRecordingState();
                            }
                        }
                    }
                    else
                    {
                        //start simple player
                        openSimplePlayer(sDictFileSpec, startPlaybackAfterOpenSimplePlayer);

                        // The player path re-enables author dictation here and clears
                        // resetHandlersRequired, so the finally block skips the refresh.
                        FunctionalityController.enableFunctionality(FunctionalityID.MNU_FILE_AUTHOR_DICTATE);
                        resetHandlersRequired = false;
                        return;
                    }
                }
                #endregion  author logic

                #region transcriptionist logic
                else if (RoleInfo.UserRole == enWorklistUserRoleEnum.Typist)
                {
                    resetHandlersRequired = true;

                    FunctionalityController.disableFunctionality(FunctionalityID.MNU_FILE_TRANS_TRANSCRIBE);
                    // The processed file name is set only for the length of the transcription
                    // call. It is reset right after the call and again in finally.
                    FileListController.Instance.CurrentProcessingFileName = sDictFileSpec;
                    if (DictContWrapper.isDictPropEditableByUser(dictPropObj))
                        WorkflowManager.transcribeExistingDictation(sDictFileSpec, dictPropObj, startPlaybackAfterOpenSimplePlayer);
                    else
                        openSimplePlayer(sDictFileSpec, startPlaybackAfterOpenSimplePlayer);
                    FileListController.Instance.ResetCurrentProcessingFileName();

                    if (UserSettController.QuickAccess.Dict_StartNextTransWhenFinishedPrevious)
                    {
                        string sNextTranscription = getNextTranscription(sDictFileSpec, false, true);

                        if (string.IsNullOrEmpty(sNextTranscription) == false)
                        {
                            DialogResult userResult = FrmAskStartingNextDictation.showDialog();
                            if (userResult == DialogResult.Yes)
                            {
                                // The flag is cleared before the recursive call so this outer
                                // call's finally skips the refresh. The nested call runs its own
                                // finally for the next dictation.
                                resetHandlersRequired = false;
                                processExistingDictation(sNextTranscription);
                            }
                        }
                    }
                }
                #endregion transcriptionist logic
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorMessage(ex);
            }
            finally
            {
                // This block runs for every exit from the try, including its early returns, but
                // not for the returns taken before the try.
                FileListController.Instance.ResetCurrentProcessingFileName();

                // Web-drive synchronisation that was interrupted is resumed.
                if (WebDriveAutoSynchronizator.I.IsInterrupted)
                    WebDriveAutoSynchronizator.I.StartOrResumeSynchronization();

                FunctionalityController.enableFunctionality(FunctionalityID.MNU_FILE_CREATE_DICTATION);
                if (SingletonManager.DragonEnvironment.IsDragonAvailable && UserSettController.QuickAccess.SR_UseDragonRecognition)
                {
                    FunctionalityController.enableFunctionality(FunctionalityID.MNU_FILE_CREATE_DICTATION_WITH_SR);
                    FunctionalityController.enableFunctionality(FunctionalityID.MNU_SR_TRAIN_USER);
                    FunctionalityController.enableFunctionality(FunctionalityID.MNU_SR_START_ADAPTATION);
                }
                // The tree and the processed dictation's carousel item are refreshed only for the
                // author and typist paths that still have the flag set.
                if (resetHandlersRequired)
                {
                    WLMainForm.refreshTreeNodeRelatedDictationElements(true);
                    UpdateProcessedCarouselDictation(sDictFileSpec);
                }
                IsFunctionalityBeingProcessed = false;
                OnFunctionalityProcessingFinished();

                if (MainGridController.ActiveController != null)
                {
                    // Restores the grid scroll position saved before processing.
                    MainGridController.ActiveController.Grid.FirstVisibleRowFileSpec = lastGridRowFileSpec;
                }

                // Any temporary password is cleared, and a full garbage collection is run.
                EncryptionHelper.clearTempPassword();
                GC.Collect();
            }
        }

        /// <summary>
        /// Refreshes the carousel view model of a processed dictation, but only when the carousel
        /// is the topmost form. The view model is matched by exact path, and the row is read again
        /// from FileListController; nothing happens when either is missing.
        /// </summary>
        private static void UpdateProcessedCarouselDictation(string sDictFileSpec)
        {
            Trace.LogEnter("FunctionalityHandlers", "UpdateProcessedCarouselDictation", "{0}", sDictFileSpec);
            if (FormManager.I.TopMostForm is CarouselWindow)
            {
                var vm = CarouselVM.I.Dictations.FirstOrDefault(d => d.FilePath == sDictFileSpec);
                if (vm != null)
                {
                    var row = FileListController.Instance.FindDSRow(sDictFileSpec);
                    if (row != null)
                    {
                        UpdateDictationVM(vm, row);
                    }
                }
            }
        }

        /// <summary>
        /// This looks at the last opened modal dialog, not the topmost form. The processing guard
        /// uses it to let processing run from inside the carousel.
        /// </summary>
        private static bool IsCarouselWindowOpen()
        {
            Trace.LogEnter("FunctionalityHandlers", "IsCarouselWindowOpen");
            return FormManager.I.LastOpenedModalDialog is CarouselWindow;
        }

        /// <summary>
        /// This and the following folder-tree commands each pass the call to FolderTreeController.
        /// Any exception is shown through ErrorHelper instead of being passed to the caller.
        /// </summary>
        internal static void createNewFolderNode()
        {
            Trace.LogEnter("FunctionalityHandlers", "createNewFolderNode");
            try
            {
                FolderTreeController.showNewFolderContextMenu();
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorMessage(ex);
            }
        }

        internal static void renameActiveFolderNode()
        {
            Trace.LogEnter("FunctionalityHandlers", "renameActiveFolderNode");
            try
            {
                FolderTreeController.renameActiveFolderNode();
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorMessage(ex);
            }
        }

        internal static void removeActiveFolderNodeFromList()
        {
            Trace.LogEnter("FunctionalityHandlers", "removeActiveFolderNodeFromList");
            try
            {
                FolderTreeController.removeActiveFolderNodeFromTree();
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorMessage(ex);
            }
        }

        internal static void showActiveFolderNodeProperties()
        {
            Trace.LogEnter("FunctionalityHandlers", "showActiveFolderNodeProperties");
            try
            {
                // null is passed as the single argument when the properties dialog is opened for
                // the active node.
                FolderTreeController.showActiveFolderNodeProperties(null);
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorMessage(ex);
            }
        }

        internal static void deleteActiveFolderNodeFromDisk()
        {
            Trace.LogEnter("FunctionalityHandlers", "deleteActiveFolderNodeFromDisk");
            try
            {
                FolderTreeController.deleteActiveFolderNodeFromDisk();
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorMessage(ex);
            }
        }

        internal static void createSubFolderUnderActiveFolderNode()
        {
            Trace.LogEnter("FunctionalityHandlers", "createSubFolderUnderActiveFolderNode");
            try
            {
                FolderTreeController.createSubFolderUnderActiveFolderNode();
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorMessage(ex);
            }
        }

        /// <summary>
        /// Asks the user for a backup target folder. It returns null when the dialog is cancelled
        /// or the selection is blank; otherwise the selected path is passed through
        /// addMissingBackslash before it is returned.
        /// </summary>
        private static string RequestWebDriveFolderBackupTargetPathFromUser()
        {
            string targetPath = null;
            using (var folderBrowserDialog = global::SpeechExec.Core.UI.WinForms.Dialogs.FolderDialogHelper.getFolderBrowserdialog(null, WLStrings.BACKUP_WEBDRIVE_FOLDER_SELECT_TARGET))
            {
                if (folderBrowserDialog.ShowDialog(FormManager.I.TopMostForm) && !string.IsNullOrWhiteSpace(folderBrowserDialog.SelectedPath))
                {
                    targetPath = folderBrowserDialog.SelectedPath.addMissingBackslash();
                }
            }
            return targetPath;
        }
    }
}
