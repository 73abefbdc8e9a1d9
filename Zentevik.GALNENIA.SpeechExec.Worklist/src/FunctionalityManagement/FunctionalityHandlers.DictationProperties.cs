#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;

using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Delivery;
using Zentevik.GALNENIA.SpeechExec.Recognition;
using Zentevik.GALNENIA.SpeechExec.Recorder;
using Zentevik.GALNENIA.SpeechExec.Shared.Exceptions.FileOperation;
using Zentevik.GALNENIA.SpeechExec.Shared.Exceptions.MsgBox;
using Zentevik.GALNENIA.SpeechExec.Shared.Exceptions.Dictation;
using Zentevik.GALNENIA.SpeechExec.Tools;
using Zentevik.GALNENIA.SpeechExec.UICommon;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI;
using Zentevik.GALNENIA.SpeechExec.Recognition.RecognitionInformation;
using Zentevik.GALNENIA.SpeechExec.DictPropUI;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Delivery;
using Zentevik.GALNENIA.SpeechExec.Worklist.ActionAssignPrompt.Delivery;
using Zentevik.GALNENIA.SpeechExec.UICommon.UIHelper;
using Zentevik.GALNENIA.SpeechExec.PropertyControls.Classes;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.SettingsClasses;

using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Grid;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Queue;
using Zentevik.GALNENIA.SpeechExec.Worklist.Record;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.SR;
using Zentevik.GALNENIA.SpeechExec.Worklist.Connection;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive;

using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.UploadQueue;
using Zentevik.GALNENIA.SpeechExec.Worklist.Tasks.Delivery;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.Views;

using global::SpeechExec.Common.Enums;
using global::SpeechExec.Core.UI;

using SpExec.WebDrive.Client.ViewModels.MultipleDictationOperations;
using SpExec.WebDrive.Client.Interfaces;
using SpExec.WebDrive.Client.ThreadParams;

#endregion


namespace Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement
{
	/// <summary>
	/// Provides handler methods for the worklist functionalities.
	/// </summary>
	// should have no public constructor
	// there are only static methods - the class should not be instantiated, and shouldn't have state
	internal sealed partial class FunctionalityHandlers
	{
		#region dictation actions handlers

		/// <summary>
		/// Shows the dictation properties.
		/// </summary>
		/// <value>true, if at least one property has been modified and saved.
		/// false, in the otherwise case.</value>
		/// <remarks>
		/// SendDictations/DeliverDictations functionality has to have
		/// corresponding enabled state as this one (MNU_EDIT_DICT_PROPERTIES).
		/// </remarks>
		private static bool showDictationPropertiesDialog(WorklistGrid grid, FileListController _c)
		{
			Trace.LogEnter(nameof(FunctionalityHandlers), nameof(showDictationPropertiesDialog));

			try {
				WorklistMainClass.I.MainForm.Cursor = Cursors.WaitCursor;

				// Controlling what happens with the grid selected cell state 
				// after closing the dictation properties dialog form.
				string mainGridcolumnNameforRestoringSelectedCell = null; // null ... SelectedCell has no meaning
				
				// avoids repeated grid.get_SelectedDataRows()
				DataRow[] selectedRows = grid.SelectedDataRows;
				string[] dictationsFilePaths = new string[selectedRows.Length];
				
				// The value of confirmMadeChangeToAll is used to avoid 
				// another question to make changes to ALL link dictations.
				bool confirmMadeChangeToAll = true;
				
				DSFILELIST.DICTATIONRow currentDictationRow;
				
				// With no whole rows selected, the single row under the selected cell is used, and
				// its column key is kept so the dialog can focus that property when it opens.
				if (selectedRows.Length == 0)
				{
					// Case if only the SelectedCell.DataRow is selected.
					selectedRows = new DataRow[1];
					// It is supposed that DICTATIONROW inherits from DataRow
					selectedRows[0] = grid.SelectedCellsDataRow as DSFILELIST.DICTATIONRow;
					// A selected cell outside a dictation row yields null here, so the menu item
					// is disabled and nothing is shown.
					if (selectedRows[0] == null)
					{
                        if (_c != null)
                        {
                            FunctionalityController.disableFunctionality(
                                FunctionalityID.MNU_EDIT_DICT_PROPERTIES);
                        }

						return false;
					}
					dictationsFilePaths = new string[1];
                    dictationsFilePaths[0] = (selectedRows[0] as DSFILELIST.DICTATIONRow).FILESPEC;
					mainGridcolumnNameforRestoringSelectedCell = grid.SelectedCell.Column.Key;
				}
				else
				{
					for (int i = 0; i < selectedRows.Length; i++)
					{
						dictationsFilePaths[i] = (selectedRows[i] as DSFILELIST.DICTATIONRow).FILESPEC;
					}
				}

				foreach (DataRow row in selectedRows)
				{
					if (row == null)
					{
						//Case SelectedCell.DataRow
						currentDictationRow = grid.SelectedCellsDataRow as DSFILELIST.DICTATIONRow;
						if (currentDictationRow == null)
						{
                            if (_c != null)
                            {
                                FunctionalityController.disableFunctionality(
                                    FunctionalityID.MNU_EDIT_DICT_PROPERTIES);
                            }
							return false;
						}
						// WARNING !!! if row == selecColl.DataRow, then
						// don't deal WL grid rows.
						mainGridcolumnNameforRestoringSelectedCell = grid.SelectedCell.Column.Key;
					}
					else
					{
						currentDictationRow = row as DSFILELIST.DICTATIONRow;
					}

					// refresh.
					if (_c != null) _c.refreshRow(ref currentDictationRow, null);

					// The refresh can replace currentDictationRow through the ref parameter, so
					// null here means the dictation disappeared after it was selected; the user is
					// warned and the menu item is disabled.
					if (row == null ||
						currentDictationRow == null)
					{
						FunctionalityController.disableFunctionality(FunctionalityID.MNU_EDIT_DICT_PROPERTIES);
				
						MessageBox.Show(
							WLMainForm,
							WLStrings.MESSAGE_SELECTED_DICTATION_HAS_BECOME_UNACCESSIBLE,
                            SpExec.Core.UI.Resources.Strings.ERROR_GENERIC_TITLE,
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning);
						return false;
					}

					// Before showing the edit dictation properties dialog is necessary
					// to remove the read only file attribute otherwise it is not possible to edit dictation properties.
					RemoveReadOnlyResult removeROResult = showRemoveReadOnlyFlagOfDictation(
						currentDictationRow.FILESPEC,
						WLStrings.MESSAGE_CONFIRM_REMOVE_READONLY_FLAG_OF_DICT_BEFORE_PROP_EDIT,
						(row != selectedRows[0]));

					// if user canceled the file attribute removal, stop the process
					if (removeROResult.UserCanceled)
					{
						return false;
					}
					// The read only files attribute removed or file is not read only - continue.
					if (!removeROResult.ReadOnlyRemoved)
					{
						// A row whose read-only flag stays set cannot be saved: the dialog is
						// shown locked, and the remaining rows are not checked.
						confirmMadeChangeToAll = false;
						DictContWrapper.DictPropUI.ShowAsLocked = true;
						break;
					}

					// once set, the dialog is shown as locked and its OK button is hidden
					if (!DictContWrapper.DictPropUI.ShowAsLocked)
					{
						// If the opened file is not inprocessed by upload queue (in system tray);
						// (Otherwise records are not uploaded once save properties is done)
						// And single dictation in open link file is selected (means no link dictation is selected).
						// And dictation passed in parameters is editable.
						// And file is not related to Dispatch/DPM module
                        if (currentDictationRow.UPLOAD_STATE != (int)UploadState.NotUploadedAndExistsOnServer || selectedRows.Length <= 1)
						{
                            // ShowAsLocked is only ever set to true inside this loop, never
                            // cleared, so one locked row locks the dialog for the whole selection.
                            if (currentDictationRow.LOCKED ||
								!confirmMadeChangeToAll ||
								!DictContWrapper.isDictPropEditableByUser(currentDictationRow.FILESPEC) ||
								DictContWrapper.isDPMFile(currentDictationRow.FILESPEC) ||
								FolderTreeController.IsMailFolderSelected)
							{
								// Display as locked, even if only the first row need to be shown as locked
								// This approach can be vulnerable if Layout is reset once folder lock is changed and
								// not applied properly. This is currently not the case.
								DictContWrapper.DictPropUI.ShowAsLocked = true;
							}
						}
					}
				}

				// A locked dialog has no OK button, so it can only be closed without saving.
				DictContWrapper.DictPropUI.OKButtonVisible = !DictContWrapper.DictPropUI.ShowAsLocked;
				DictContWrapper.DictPropUI.AllowedDictPropIDs = null;
				DictContWrapper.DictPropUI.Role = RoleInfo.UserRole;
				DictContWrapper.DictPropUI.ShowAuthorAsLocked = UserSettController.QuickAccess.WL_ProhibitToModifyAllFile;

				HiddenDictPropertiesInfo hiddenPropInfo = new HiddenDictPropertiesInfo(UserSettController.QuickAccess.Dict_HiddenDictPropIDs);

				// if settings are not present in Mess, refresh it from the settings
				if (hiddenPropInfo.HiddenPropertyIDs == null)
				{
					// Fall back to the role's stored hidden-property list when the quick-access
					// settings give no IDs.
					hiddenPropInfo = LocalPreferencesManager.I.loadHiddenDictationPropertiesInfo(RoleInfo.UserRoleAsInt);
				}

				EditDictationPropertiesVM vmEditProperties = new EditDictationPropertiesVM(new EditDictationPropertiesView());
				// True when at least one selected path is a cloud-synced dictation. That decides
				// whether check-out, dequeueing and the later check-in happen.
				bool OpenForEdit = vmEditProperties.CollectWebDrivenDictationsNotInUploadQueue(dictationsFilePaths);				

				List<string> editingDeadlineExpiredWebDrivenDictations = new List<string>();

				// if can be some speechdrive dictation
				if (OpenForEdit)
				{
					List<string> webDrivenDictationsToPropertySet = new List<string>();

					if (vmEditProperties.NumberOfWebDrivenDictationsNotInUploadQueue > 0)
					{
						EditDictationPropertiesThreadParam threadParam = new EditDictationPropertiesThreadParam(vmEditProperties, false);

						// Check-out runs through WebDriveProcess with a progress form. An abort
						// has already shown its own error, so the method simply returns.
						new WebDriveProcess().Start(StartEditingWebDrivenDictations, threadParam, false, true);

						// if cannot check out, return - check out error message was displayed
						if (threadParam.IsAborted)
						{
							return false;
						}

						// Only dictations that were checked out successfully are collected for
						// editing.
						webDrivenDictationsToPropertySet.AddRange(threadParam.OpenedDictations);
					}

					// if is some dictation in SpeechDrive queue and only exists locally, dequeue teminate properly
					string[] dictationsToPropertySetInUploadQueueAndOnlyExistLocally 
						= vmEditProperties.WebDriveDictationInUploadQueueAndOnlyExistsLocally;
					if (dictationsToPropertySetInUploadQueueAndOnlyExistLocally != null
						&& dictationsToPropertySetInUploadQueueAndOnlyExistLocally.Length > 0)
					{
						foreach (string dictationPathInUploadQueueAndOnlyExistLocally in dictationsToPropertySetInUploadQueueAndOnlyExistLocally)
						{
							// Dictations that exist only locally and are still waiting to upload
							// are taken out of the queue while they are edited. Each one that is
							// dequeued is put back in the queue after the dialog closes, whether
							// the user saves or cancels.
							DequeueResult dequeueResult
								= WebDriveQueueUploader.I.DequeueDictationIfInQueue(dictationPathInUploadQueueAndOnlyExistLocally);

							switch (dequeueResult)
							{
								case DequeueResult.Dequeued:
									editingDeadlineExpiredWebDrivenDictations.Add(dictationPathInUploadQueueAndOnlyExistLocally);
									break;
								case DequeueResult.CannotDequeueIsUploading:
									// With a single dictation, any failure to dequeue stops the
									// edit. With several, the failing dictation is just left out
									// and the rest go ahead.
									if (dictationsFilePaths.Length == 1)
									{
										FormManager.MsgBox(
											WLStrings.MESSAGE_ERROR_DICTATION_OPERATION_FAILED_BECAUSE_IT_IS_BEING_UPLOADED_TO_SPEECHDRIVE,
											WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC,
											MessageBoxButtons.OK,
											MessageBoxIcon.Warning);

										return false;
									}
									break;
								case DequeueResult.NotInQueue:
								case DequeueResult.ExistsOnServer:
								case DequeueResult.CannotDequeueIsUploaded:
									if (dictationsFilePaths.Length == 1)
									{
										FormManager.MsgBox(
											WLStrings.MESSAGE_ERROR_DICTATION_OPERATION_FAILED_BECAUSE_IT_HAS_BEEN_UPLOADED_TO_SPEECHDRIVE,
											WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC,
											MessageBoxButtons.OK,
											MessageBoxIcon.Warning);

										return false;
									}
									break;
								case DequeueResult.CannotDequeueIsInConflictState:
									if (dictationsFilePaths.Length == 1)
									{
										// A conflict state stops a single edit without a message
										// of its own here.
										return false;
									}
									break;
							}
						}

						webDrivenDictationsToPropertySet.AddRange(editingDeadlineExpiredWebDrivenDictations);
					}

					// With several dictations, the edit list is narrowed to the cloud-synced ones
					// that were checked out or dequeued. A single dictation keeps its original
					// path.
					if (dictationsFilePaths.Length > 1)
					{
						// There should be the dictation to make changes to, otherwise there must be some problem with servers and
						// there is no reason to continue.
						if (webDrivenDictationsToPropertySet.Count > 0)
						{
							// Any selected paths that were not checked out or dequeued are dropped
							// here and are not edited.
							dictationsFilePaths = webDrivenDictationsToPropertySet.ToArray();
						}
						else
						{
							return false;
						}
					}
				}

				// Prepare dialog.
				DictContWrapper.DictPropUI.PrepareDialogBox(
					dictationsFilePaths,
					!hiddenPropInfo.HiddenPropertyIDs.Contains("MainDocumentFileName"),
					OpenForEdit ? vmEditProperties.BypassLockedFlag || editingDeadlineExpiredWebDrivenDictations.Count > 0 : false);

				// Set edited property.
				DictContWrapper.DictPropUI.EditedPropertyID = mainGridcolumnNameforRestoringSelectedCell;

				// dictation properties groups
				if (dictationsFilePaths.Length == 1)
				{
					// The recognition tab is added only for a single dictation. Its data is
					// deserialized from that file's SRInformation, and null means there is no
					// recognition data to show.
					string srInformation = DictContWrapper.DictPropUI.getDictationPropertyObject(dictationsFilePaths[0], true).SRInformation;
					RecognitionProperties srProperties = RecognitionProperties.DeSerialize(srInformation);

					if (srProperties != null)
					{
						DictContWrapper.DictPropUI.AddDictationPropertiesToNamedTab(
							Recognition.Resources.Strings.RECOGNITION_TABNAME,
							srProperties.GetRecognitionPropertiesNames(),
							srProperties.GetRecognitionPropertiesValues());
					}
				}

				if (hiddenPropInfo != null)
				{
					DictContWrapper.DictPropUI.HiddenPropertyIDs = hiddenPropInfo.HiddenPropertyIDs;
				}

				hiddenPropInfo = new HiddenDictPropertiesInfo(UserSettController.QuickAccess.Dict_DictPropsOrder);
				if (hiddenPropInfo != null && hiddenPropInfo.HiddenPropertyIDs != null)
				{
					DictContWrapper.DictPropUI.PropertiesOrder = hiddenPropInfo.HiddenPropertyIDs;
				}

				if (!DictContWrapper.DictPropUI.ShowAsLocked)
				{
					// The required-property check is attached only when the dialog can save. It is
					// detached in the finally block so repeated openings do not stack handlers.
					DictContWrapper.DictPropUI.CloseDialogBox += onShowDictPropsDialog_CloseDialogBox;
				}
				DictContWrapper.DictPropUI.EditDictationPropertiesVisibilityAndOrder += ChangeDictPropsVisibilityAndOrderHelper.I.OnEditDictationPropertiesVisibilityAndOrder;
				try
				{
					// Show the dialog.
					WorklistMainClass.I.MainForm.Cursor = Cursors.Default;
					DictContWrapper.DictPropUI.ShowDialogBox(WLMainForm);
				}
				finally
				{
					// Each handler is removed in its own try, so a failure removing one still lets
					// the other be removed.
					try
					{
						DictContWrapper.DictPropUI.CloseDialogBox -= onShowDictPropsDialog_CloseDialogBox;
					}
					catch
					{ }

					try
					{
						DictContWrapper.DictPropUI.EditDictationPropertiesVisibilityAndOrder -= ChangeDictPropsVisibilityAndOrderHelper.I.OnEditDictationPropertiesVisibilityAndOrder;
					}
					catch
					{ }
				}

				// SAVE
				if (!DictContWrapper.DictPropUI.DialogCanceled)
				{
					// save properties
					List<string> dictationsToPropertySetOnServer = null;
					// Cloud-synced dictations are saved as they are, because check-out has already
					// secured them. Every other path is filtered below.
					if (OpenForEdit)
					{
						dictationsToPropertySetOnServer = new List<string>(dictationsFilePaths);
					}
					else
					{
						// for locked dictations, we cannot show properties, so remove them here...
						dictationsToPropertySetOnServer = new List<string>(dictationsFilePaths.Length);
						IDictationProperty srcProperty = null;
						
						foreach (string dictationPath in dictationsFilePaths)
						{
							srcProperty = DictContWrapper.getDictationPropertyObject(dictationPath);
							// Dictations that are locked for the current user, adaptation
							// dictations, and those with no property object are all skipped.
							if (srcProperty != null &&
								!DictContWrapper.isLockedForCurrentUser(srcProperty.Locked, srcProperty.State, srcProperty.LastUserName) &&
								// not allowed to set properties for adaptation dictations...
								!DictController.Utilities.isAdaptationDictation(srcProperty.State))
							{
								dictationsToPropertySetOnServer.Add(dictationPath);
							}
						}

						if (dictationsToPropertySetOnServer.Count == 0)
						{
							// only one dictation to set properties, but it is residing either not for writing or is locked (means can't be saved) - no reason to go any further...
							if (dictationsFilePaths.Length == 1)
							{
								string dictationFileName = Path.GetFileName(dictationsFilePaths[0]);
								// This is thrown only when a single dictation cannot be saved. The
								// outer catch shows it to the user, and the method returns false.
								throw new DictationLockedException(
									String.Format("The dictation properties cannot be applied, because the {0} dictation is locked.", dictationFileName),
									String.Format(WLStrings.MESSAGE_ERROR_DICTATION_PROPERTY_SET_FAILED_BECAUSE_IT_IS_LOCKED, dictationFileName));
							}

							// When several dictations are all filtered out, the method returns
							// false without showing a message.
							return false;
						}
					}

					DictContWrapper.DictPropUI.SaveDictationProperties(
						enPropertySaveMode.EditMode,
						dictationsToPropertySetOnServer);

					if (editingDeadlineExpiredWebDrivenDictations.Count > 0)
					{
						// re-queue
						foreach (string editingDeadlineExpiredWebDrivenDictation in editingDeadlineExpiredWebDrivenDictations)
						{
							// Re-queuing after the save means the upload carries the new
							// properties.
							WebDriveQueueUploader.I.AddDictationToQueue(editingDeadlineExpiredWebDrivenDictation);
						}
					}

					// check in
					if (OpenForEdit && vmEditProperties.NumberOfWebDrivenDictationsNotInUploadQueue > 0)
					{
						// The check-in type is During after a save and Finish after a cancel;
						// these are the only two values used here.
						EditDictationPropertiesThreadParam threadParam 
							= new EditDictationPropertiesThreadParam(vmEditProperties, EditDictationPropertiesCheckInType.During);

						new WebDriveProcess().Start(FinishEditingWebDrivenDictations, threadParam, false, true);
					}

					if (_c != null)
					{
						// The menu and toolbar states that depend on the selected rows are
						// refreshed, because the properties may now differ.
						_c.updateRowRelatedFunctionality(true);
					}

					return true;
				}
				else
				{
					//check in
					if (editingDeadlineExpiredWebDrivenDictations.Count > 0)
					{
						// re-queue
						foreach (string editingDeadlineExpiredWebDrivenDictation in editingDeadlineExpiredWebDrivenDictations)
						{
							WebDriveQueueUploader.I.AddDictationToQueue(editingDeadlineExpiredWebDrivenDictation);
						}
					}

					if (OpenForEdit && vmEditProperties.NumberOfWebDrivenDictationsNotInUploadQueue > 0)
					{
						EditDictationPropertiesThreadParam threadParam 
							= new EditDictationPropertiesThreadParam(vmEditProperties, EditDictationPropertiesCheckInType.Finish);

						new WebDriveProcess().Start(FinishEditingWebDrivenDictations, threadParam, false, true);

						if (_c != null)
						{
							_c.updateRowRelatedFunctionality(true);
						}
					}
				}
			}
			catch (Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
			finally
			{
				// The check-out step interrupts background synchronization. This finally block
				// resumes it on every exit path, including early returns and exceptions.
				if (WebDriveAutoSynchronizator.I.IsInterrupted)
				{
					WebDriveAutoSynchronizator.I.StartOrResumeSynchronization();
				}
				WorklistMainClass.I.MainForm.Cursor = Cursors.Default;
			}

			// Reached after a cancel or a caught exception. In both cases false is returned,
			// meaning nothing was saved.
			return false;
		}

		/// <summary>
		/// This runs inside WebDriveProcess. It interrupts background sync, waits for it to stop,
		/// then checks out the dictations. The result comes back through the param object.
		/// </summary>
		private static void StartEditingWebDrivenDictations(object threadParam)
		{
			Trace.LogEnter(nameof(FunctionalityHandlers), nameof(StartEditingWebDrivenDictations));

			EditDictationPropertiesThreadParam param = (EditDictationPropertiesThreadParam)threadParam;

			try
			{
				param.ProgressForm.Begin();

				if (param.ViewModel != null)
				{
					// The view is rebuilt around this process's progress form, so that check-out
					// progress and errors are reported there.
					param.ViewModel.EditDictationPropertiesView = new EditDictationPropertiesView(param.ProgressForm);
					param.ViewModel.EditDictationPropertiesView.InterruptBackgroundSynchronizationAndWaitForExitIfRunning();

					if (!param.ViewModel.CheckOut(param.IsSimplePlayer))
					{
						param.IsAborted = true;
					}

					// store opened dictations as references are sent thought Mess and not as values - local param is not changed properly
					param.OpenedDictations = param.ViewModel.EditDictationPropertiesView.OpenedDictations;
				}
			}
			finally
			{
				// End is called even if check-out throws, so the progress form never stays open.
				param.ProgressForm.End();
			}
		}

		/// <summary>
		/// Checks the dictations back in, using the check-in type the caller chose.
		/// </summary>
		private static void FinishEditingWebDrivenDictations(object threadParam)
		{
			Trace.LogEnter(nameof(FunctionalityHandlers), nameof(FinishEditingWebDrivenDictations));

			EditDictationPropertiesThreadParam param = (EditDictationPropertiesThreadParam)threadParam;

			try
			{
				param.ProgressForm.Begin();

				if (param.ViewModel != null)
				{
					param.ViewModel.EditDictationPropertiesView = new EditDictationPropertiesView(param.ProgressForm);
					param.ViewModel.CheckIn(param.CheckInType);
				}
			}
			finally
			{
				param.ProgressForm.End();
			}
		}
        
		/// <summary>
		/// This runs when a dialog button is pressed. Setting e.Cancel keeps the dialog open.
		/// </summary>
		private static void onShowDictPropsDialog_CloseDialogBox(DictPropDialogButtonPressedEventArgs e)
		{
			Trace.LogEnter(nameof(FunctionalityHandlers), nameof(onShowDictPropsDialog_CloseDialogBox));

			validateRequiredDictPropsInDialog(e);
		}

		/// <summary>
		/// Checks if all required dictation properties have valid values entered.
		/// </summary>
		/// <param name="e">Event argument.</param>
		internal static void validateRequiredDictPropsInDialog(DictPropDialogButtonPressedEventArgs e)
		{
			Trace.LogEnter(nameof(FunctionalityHandlers), nameof(validateRequiredDictPropsInDialog));

			// Missing event data or missing properties are treated as nothing to check, and the
			// close goes ahead.
			if (e == null || e.Properties == null)
			{
				return;
			}

			if (!PropertyControlHelperFunctions.validateAllRequiredAttributes(e.Properties))
			{
				// On OK, missing required values block the save, and the user is told which are
				// missing.
				if (e.PressedButton == enDictPropDialogPressedButtonEnum.OK)
				{
					// There are required properties that are not filled in -> cancel saving and has to ask user what to do
					e.Cancel = true;
					PropertyHelper.showMissingRequiredPropertiesDialog(FormManager.I.TopMostForm);
				}
				else if (e.PressedButton == enDictPropDialogPressedButtonEnum.Cancel && !e.AllRequiredPropertiesFilledBeforeShow)
				{
					// Presuming that all values were filled in from the beginning, we believe the dictation
					// should have all required properties filled in automatically - I'll cancel -> otherwise
					// it would be very confusing when the dictation goes to dispatch and the transcription 
					// assistant requests the properties to be filled in...
					if (DialogResult.Cancel == FormManager.MsgBox(WLStrings.MESSAGE_CONFIRM_EMPTY_REQ_DICT_PROP_REALLY_CANCEL,
						WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning))
					{
						e.Cancel = true;
					}
				}
			}
			else if (!PropertyControlHelperFunctions.validateDirectoryAndFileAttributes(e.Properties, false))
			{
				if (e.PressedButton == enDictPropDialogPressedButtonEnum.OK)
				{
					// There are required directory or file properties that have invalid directory or file values -> cancel saving and has to ask user what to do
					e.Cancel = true;
					PropertyHelper.showProblematicDirectoryAndFilePropertiesDialog(FormManager.I.TopMostForm);
				}
			}
		}

		/// <summary>
		/// Shows the filter editor dialog.
		/// </summary>
		internal static void showFilterDesignerDialog()
		{
			Trace.LogEnter(nameof(FunctionalityHandlers), nameof(showFilterDesignerDialog));
			try
			{
				// Opens the general settings dialog at its Filters node. Any exception is shown to
				// the user instead of being passed on.
				UserSettController.I.showGeneralSettingsDialog(enGeneralSettingsNode.Filters);
			}
			catch (Exception ex)
			{
				Helpers.ErrorHelper.ShowErrorMessage(ex);
			}
		}

		/// <summary>
		/// Shows the sounds and audio devices dialog.
		/// </summary>
		internal static void showSoundsAndAudioDevicesDialog()
		{
			Trace.LogEnter(nameof(FunctionalityHandlers), nameof(showSoundsAndAudioDevicesDialog));
			try
			{
				// Opens the same settings dialog at the audio devices node.
				UserSettController.I.showGeneralSettingsDialog(enGeneralSettingsNode.SoundsAndAudioDevices);
			}
			catch (Exception ex)
			{
				Helpers.ErrorHelper.ShowErrorMessage(ex);
			}
		}
        #endregion

		#region speexrecognition commands handlers

		/// <summary>
		/// Gets the non-adaptation dictations from the list.
		/// </summary>
		/// <param name="arrDictFiles">The array dict files.</param>
		/// <returns>Dictation file specificaations.</returns>
		private static string[] GetNonAdaptationDictations(string[] arrDictFiles)
		{
			Trace.LogEnter(nameof(FunctionalityHandlers), nameof(GetNonAdaptationDictations));

			List<string> fileSpecs = new List<string>();
			IDictationProperty dictProp = null;

			foreach (string file in arrDictFiles)
			{
				dictProp = DictContWrapper.getDictationPropertyObject(file);
				if (dictProp != null && !DictController.Utilities.isAdaptationDictation(dictProp.State))
				{
					fileSpecs.Add(file);
				}
			}

			return fileSpecs.ToArray();
		}

		#region Send To Internal SR Queue
		
		/// <summary>
		/// Sends the selected dictations to the internal Speex Recognition queue.
		/// </summary>
		internal static void SendSelectedDictationsToInternalSrQueue()
		{
			Trace.LogEnter(nameof(FunctionalityHandlers), nameof(SendSelectedDictationsToInternalSrQueue));

			FileListController fileListController = null;
			try
			{
				fileListController = MainGridController.ActiveController as FileListController;
				if (fileListController == null)
				{
					MessageBox.Show("FunctionalityHandlers.SendSelectedDictationsToInternalSr() problem");
					return;
				}
				string[] dictationFileSpecs = fileListController.SelectedDictationFileSpecs;

				// An empty selection does nothing and shows no message.
				if (dictationFileSpecs.Length == 0)
				{
					return;
				}
								
				FileListOperationThreadParam threadPar = new FileListOperationThreadParam();
				threadPar.FileSpecs = dictationFileSpecs;

				// Dictation events are switched off while the queue is filled and the rows are
				// refreshed. The previous value is restored in finally, even if adding fails.
				bool wasEntered = FolderDSManager.I.DictationEventsEnabled;
				try
				{
					FolderDSManager.I.DictationEventsEnabled = false;

					// auto fill sequence number when you  are adding it into the local sr queue
					new SendToSRQueueAdapter().AddDictationsToSRQueueWithProgress(threadPar);
					fileListController.RefreshSelectedRows();
					if (threadPar.ErrorMessageList != null
						&& threadPar.ErrorMessageList.Count > 0)
					{
						ShowDictationNotAddedByInternalSrQueue(threadPar.ErrorMessageList);
					}
				}
				finally
				{
					FolderDSManager.I.DictationEventsEnabled = wasEntered;
				}

				// count number of the dictations that will be added to the queue and do not have error message...
				int dictationsAddedToQueue = threadPar.ErrorMessageList == null
					? threadPar.FileSpecs.Length : threadPar.FileSpecs.Length - threadPar.ErrorMessageList.Count;

				// Auto-start and the warning apply only if the queue is stopped and at least one
				// dictation went in.
				if (!SRController.I.QueueManager.IsQueueRunning)
				{
					if (dictationsAddedToQueue > 0)
					{
						if (UserSettController.QuickAccess.SR_StartQueueAutomaticallyAfterDictationWasAdded)
						{
							// automatic SR queue start
							SRController.I.StartQueueAutomaticallyAfterDictationWasAdded();
						}
						else if (UserSettController.QuickAccess.SR_ShowQueueDoesNotRunWarningAfterDictationWasAdded)
						{
							// display information msg
							using (FrmMessageWithDisableChk frm = new FrmMessageWithDisableChk())
							{
								frm.CheckBoxText = WLStrings.TEXT_DO_NOT_SHOW_THIS_WARNING_AGAIN;
								// The title and message switch between singular and plural wording
								// based on the count.
								frm.Title = ((dictationsAddedToQueue == 1) ?
									Recognition.Resources.Strings.MESSAGE_TITLE_NEW_ITEM_IN_RECOGNITION_QUEUE : Recognition.Resources.Strings.MESSAGE_TITLE_NEW_ITEMS_IN_RECOGNITION_QUEUE);
								frm.MessageBoxButtons = MessageBoxButtons.OK;
								frm.Message = (dictationsAddedToQueue == 1) ?
									Recognition.Resources.Strings.MESSAGE_TEXT_NEW_ITEM_IN_RECOGNITION_QUEUE : Recognition.Resources.Strings.MESSAGE_TEXT_NEW_ITEMS_IN_RECOGNITION_QUEUE;
								frm.Icon = SystemIcons.Exclamation;

								frm.ShowDialog();

								// Ticking the box can only turn the warning off. Leaving it
								// unticked leaves the setting as it was.
								if (frm.CheckBoxChecked)
								{
									UserSettController.QuickAccess.SR_ShowQueueDoesNotRunWarningAfterDictationWasAdded = !frm.CheckBoxChecked;
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
		}

		/// <summary>
		/// Shows the dictation not added by internal Speex Recognition queue.
		/// </summary>
		/// <param name="errorList">The error list.</param>
		internal static void ShowDictationNotAddedByInternalSrQueue(Dictionary<string, string> errorList)
		{
			Trace.LogEnter(nameof(FunctionalityHandlers), nameof(ShowDictationNotAddedByInternalSrQueue));

			using (FrmErrorList errorListForm = new FrmErrorList())
			{
				foreach (string file in errorList.Keys)
				{
					// dictation filename and its error message
					errorListForm.AddLogItem(file, errorList[file]);
				}

				errorListForm.Text = WLStrings.TITLE_ERRORS_WHILE_ADDING_FILES_TO_SR_QUEUE;
				errorListForm.Description = WLStrings.MESSAGE_ERROR_FOLLOWING_ERRORS_DURING_ADDING_DICTATIONS_TO_QUEUE;
				errorListForm.ShowDialog(WorklistMainClass.I.MainForm);
			}
		}
        #endregion
        #endregion
    }
}
