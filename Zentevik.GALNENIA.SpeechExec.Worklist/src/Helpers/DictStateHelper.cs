using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cursors = System.Windows.Forms.Cursors;
using Zentevik.GALNENIA.SpeechExec.Common.EventHandling;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Recognition.Helpers;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;
using Zentevik.GALNENIA.SpeechExec.Recognition.Models;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Recognition.Helpers;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Resources;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.ViewModel;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Dictation;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.UploadQueue;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.Views;
using Zentevik.GALNENIA.SpeechExec.Worklist.Workflow;
using SpExec.Core.UI.Resources;
using SpExec.WebDrive.Client;
using SpExec.WebDrive.Client.Controllers;
using SpExec.WebDrive.Client.Interfaces;
using SpExec.WebDrive.Client.ViewModels.MultipleDictationOperations;
using FilterFileType=SpExec.WebDrive.Client.GetWebDriveFileTypes;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
	public sealed class DictStateHelper
	{
		/// <summary>
		///  Stores the exception that occured in the progress window thread
		///  (e.g. if a SpeechDrive error occured)
		/// </summary>
		private static Exception _threadException;

		/// <summary>
		///  Indicates whether a non-SpeechDrive error had occured
		///  in case if change dictation state
		/// </summary>
		private static bool _hadError = false;

		/// <summary>
		/// Private constructor of this utility class
		/// </summary>
		private DictStateHelper()
		{
		}

		/// <summary>
		/// Sets the state of the specified dictation files to the specified state.
		/// </summary>
		/// <param name="arrDictationFiles">The dictation file specifications.</param>
		/// <param name="newState">New state of the dictation.</param>
		/// <param name="resetPosition">Determines whether to set the playback position to the start position or not.</param>
		/// <param name="exitAtFirstSpeechDriveError">Indicates whether the method must exit when it encounters a SpeechDrive error
		/// at the first time or it keeps on going even if errors occur.</param>
		internal static void ChangeDictationState(string[] arrDictationFiles, enDictationState newState, bool resetPosition, bool exitAtFirstSpeechDriveError)
		{
			Trace.LogEnter(nameof(DictStateHelper), nameof(ChangeDictationState));

			ChangeDictationStateThreadParam changeDictationStateParam = new ChangeDictationStateThreadParam();
			changeDictationStateParam.FileSpecs = arrDictationFiles;
			changeDictationStateParam.NewState = newState;
			changeDictationStateParam.ResetDictationPosition = resetPosition;
			changeDictationStateParam.ExitAtFirstSpeechDriveError = exitAtFirstSpeechDriveError;

			using (FrmProgressWindow progWnd = new FrmProgressWindow())
			{
				progWnd.Text = WLStrings.MESSAGE_TITLE_CHANGING_DICT_STATES;

				changeDictationStateParam.CallbackObject = progWnd;

				// Change the dictation states on a background thread.
				System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(doChangeDictationState), changeDictationStateParam);

				progWnd.ShowDialog(WorklistMainClass.I.MainForm);
			}

			if (_hadError)
			{
				FormManager.MsgBox(WLStrings.MESSAGE_ERROR_CHANGING_DICT_STATE, Strings.ERROR_GENERIC_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Start worker thread for changing the state of the dictation.
		/// </summary>
		/// <param name="state">Dictation file specifications and new dictation state for the thread.</param>
		private static void doChangeDictationState(object state)
		{
			Trace.LogEnter(nameof(DictStateHelper), nameof(doChangeDictationState));

			ChangeDictationStateThreadParam changeDictationStateParam = state as ChangeDictationStateThreadParam;

			// The null test is on the raw argument, not on the cast result; an argument of another
			// type passes it and then fails on the next line.
			if (state != null)
			{
				changeDictationStateParam.ProgressCallback.Begin(0, 100);	// progress bar on a scale from 0 to 100
				string[] arrDictationFiles = changeDictationStateParam.FileSpecs;
				enDictationState newDictState = changeDictationStateParam.NewState;

				ChangeDictationStateView webDriveView =
					new ChangeDictationStateView(changeDictationStateParam);

				try
				{
					_hadError = false;
					_threadException = null;
					FolderDSManager.I.DictationEventsEnabled = false;

					FormManager.I.WLMain.SetCursor(Cursors.WaitCursor);

					bool syncProblemOccurred = false;

					WebDriveUtility webDriveUtility = ObjectFactory.GetInstance<WebDriveUtility>();

					ChangeDictationStateVM viewModel =
						new ChangeDictationStateVM(webDriveView);

					double progressStepPerArrDictationFiles = 0;

					try
					{
						// Dividing a double by an empty array's length gives positivity infinity
						// rather than throwing, so the catch never fires for zero files; with no
						// files the loop body never runs and the step is unused. Example: 4 files
						// give a step of 25, so the bar moves to 0, 25, 50 and 75.
						progressStepPerArrDictationFiles = 100.0 / arrDictationFiles.Length;
					}
					catch (Exception) {}

					for (int fileIndex = 0; fileIndex < arrDictationFiles.Length; fileIndex++)
					{
						if (changeDictationStateParam.ProgressCallback.IsAborting) break;

						string currDictFileSpec = arrDictationFiles[fileIndex];

						FunctionalityHandlers.RemoveReadOnlyResult messageBoxResult = FunctionalityHandlers.showRemoveReadOnlyFlagOfDictation(currDictFileSpec,
														WLStrings.MESSAGE_CONFIRM_REMOVE_READONLY_FLAG_OF_DICT_BEFORE_CHANGE_STATE,
														fileIndex != 0);
						if (messageBoxResult.UserCanceled)
							continue;

						// Progress is set to the start of the current file, so the bar never
						// reaches 100 inside the loop; the window closes through the End callback
						// in the finally block instead.
						changeDictationStateParam.ProgressCallback.StepTo((int)(fileIndex * progressStepPerArrDictationFiles));
						changeDictationStateParam.ProgressCallback.SetProgressLabel(currDictFileSpec);

						if (DictContWrapper.isDictPropEditableByUser(currDictFileSpec))
						{
							bool isFileInDequeuedState = false;

							if (webDriveUtility.IsWebDrivePath(currDictFileSpec))
							{
								DequeueResult dequeueResult = WebDriveQueueUploader.I.DequeueDictationIfInQueue(currDictFileSpec);

								// With a single selected dictation every SpeechDrive outcome that
								// prevents the change ends the whole operation, and some of them
								// inform the user; with several dictations the same outcomes only
								// skip that file.
								if (arrDictationFiles.Length == 1)
								{
									// If the file is being uploaded and it is selected to be dequeued, notify the user
									switch (dequeueResult)
									{
										case DequeueResult.NotInQueue:
											{
												// Returning here still runs the finally block, so
												// the list is refreshed, events are re-enabled and
												// the progress window is closed.
												if (!viewModel.TryLoginToWebDriveIfNeeded(arrDictationFiles, ErrorHandlingType.ReLogInAndContinue)) return;

												break;
											}

										case DequeueResult.Dequeued:
											{
												isFileInDequeuedState = true;
												break;
											}

										case DequeueResult.ExistsOnServer:
											{
												return;
											}

										case DequeueResult.CannotDequeueIsUploading:
											{
												FormManager.MsgBox(WLStrings.MESSAGE_ERROR_DICTATION_OPERATION_FAILED_BECAUSE_IT_IS_BEING_UPLOADED_TO_SPEECHDRIVE,
													WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC,
													MessageBoxButtons.OK,
													MessageBoxIcon.Warning);
												return;
											}

										case DequeueResult.CannotDequeueIsUploaded:
											{
												FormManager.MsgBox(WLStrings.MESSAGE_ERROR_DICTATION_OPERATION_FAILED_BECAUSE_IT_HAS_BEEN_UPLOADED_TO_SPEECHDRIVE,
													WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC,
													MessageBoxButtons.OK,
													MessageBoxIcon.Warning);
												return;
											}

										case DequeueResult.CannotDequeueIsInConflictState:
											{
												return;
											}
									}
								}
								else
								{
									// With several dictations, skip the ones that cannot be handled
									switch (dequeueResult)
									{
										case DequeueResult.ExistsOnServer:
										case DequeueResult.CannotDequeueIsUploading:
										case DequeueResult.CannotDequeueIsUploaded:
										case DequeueResult.CannotDequeueIsInConflictState:
											{
												continue;
											}

										case DequeueResult.NotInQueue:
											{
												// The login attempt is made only for the first file
												// that is not in the upload queue; later such files
												// are skipped only while the connection manager
												// reports offline.
												if (!syncProblemOccurred)
												{
													syncProblemOccurred = true;

													// ReLogInAndContinue aborts the whole run when login
													// fails, while ReLogInAndSkip only skips the current
													// file.
													if (changeDictationStateParam.ExitAtFirstSpeechDriveError)
													{
														if (!viewModel.TryLoginToWebDriveIfNeeded(arrDictationFiles, ErrorHandlingType.ReLogInAndContinue)) return;
													}
													else if (!viewModel.TryLoginToWebDriveIfNeeded(arrDictationFiles, ErrorHandlingType.ReLogInAndSkip))
													{
														continue;
													}
												}
												else if (ObjectFactory.GetInstance<ConnectionManager>().IsOffline)
												{
													continue;
												}

												break;
											}

										case DequeueResult.Dequeued:
											{
												isFileInDequeuedState = true;
												break;
											}
									}
								}
							}

							// Only a recognizer dictation moved into PendingDra or FinishedDra is
							// converted to WAV before its state is set; every other combination
							// goes straight to SetDictationState.
							if (DirectoryHelper.IsDragonDictation(currDictFileSpec) && (newDictState == enDictationState.PendingDra || newDictState == enDictationState.FinishedDra))
							{
								// DRA files can't be edited with Dragon, they must be converted to WAV
								if (SRController.I.QueueManager.IsQueueRunning)
								{
									FormManager.MsgBox(SRUIStrings.ERROR_DICTATION_STATE_CHANGE_DURING_OFFLINE, Strings.ERROR_GENERIC_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
									return;
								}

								// When only the XML of a SpeechDrive dictation exists locally, the
								// source recording is synchronized first, and the path it reports
								// replaces the current file spec for the conversion.
								if (ObjectFactory.GetInstance<WebDriveHelper>().IsDictationWebDrivenAndOnlyItsXmlExists(currDictFileSpec))
								{
									WebDriveViewBase webDriveDictationUploadView = new WebDriveViewBase(changeDictationStateParam.ProgressCallback);

									CommonDictationUploadVM commonDictationUploadVM =
										new CommonDictationUploadVM(webDriveDictationUploadView, FilterFileType.DraFilesForDictationRestore);

									if (!commonDictationUploadVM.SynchronizeSourceDictation(currDictFileSpec))
										return;

									if (!string.IsNullOrEmpty(webDriveDictationUploadView.DictationFileSpec))
									{
										currDictFileSpec = webDriveDictationUploadView.DictationFileSpec;
									}
								}

								IDictationProperty dictationProperty = DictContWrapper.getDictationPropertyObject(currDictFileSpec);

								string mainTextFilePath = null;

								// Without a main document name in the properties, the document
								// path is the dictation path with ".rtf" appended to the full
								// name, including its extension.
								if (!string.IsNullOrEmpty(dictationProperty.MainDocumentFileName))
								{
									mainTextFilePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(currDictFileSpec),
										dictationProperty.MainDocumentFileName);
								}
								else
								{
									mainTextFilePath = currDictFileSpec + ".rtf";
								}

								((System.Windows.Forms.Form)changeDictationStateParam.ProgressCallback).Invoke(
									new TemplatedVoidTwoParamsDelegate<string, string>(ExtractDraToWav), currDictFileSpec, mainTextFilePath);

								// Rethrow the exception if the progress form thread had an error
								if (_threadException != null) throw _threadException;

								string wavFilePath = System.IO.Path.ChangeExtension(currDictFileSpec, "wav");

								// move the temporary and the original dictation into the new locations
								IDictationProperty newDictProp = WorkflowManager.CleanupAfterExtract(currDictFileSpec, wavFilePath);
								// update the DictationProperty file
								newDictProp.MainDocumentFileName = System.IO.Path.GetFileName(wavFilePath) + ".rtf";
								newDictProp.SaveDictationProperties();

								currDictFileSpec = wavFilePath;
								// The array slot is overwritten with the WAV path so the refresh
								// in the finally block reloads the converted entry; this also
								// changes the caller's array.
								arrDictationFiles[fileIndex] = currDictFileSpec;
							}

							bool success = viewModel.SetDictationState(currDictFileSpec, isFileInDequeuedState);

							// When ExitAtFirstSpeechDriveError is false, a failed state change is
							// ignored and the loop moves on to the next file.
							if (!success && changeDictationStateParam.ExitAtFirstSpeechDriveError)
								return;
						}
					}
				}
				catch (Exception exc)
				{
					// Any exception ends processing of the remaining files; the caller shows one
					// generic error after the progress window has closed.
					_hadError = true;
					Trace.LogError(exc);
				}
				finally
				{
					// These steps run on every exit path, including the early returns, so
					// dictation events are re-enabled and the dialog always ends.
					changeDictationStateParam.ProgressCallback.SetProgressLabel(WLStrings.MESSAGE_TEXT_REFRESHING_DICTATION_ENTRIES);
					FolderDSManager.I.refreshDictationEntries(arrDictationFiles, false);
					FolderDSManager.I.DictationEventsEnabled = true;
					FormManager.I.WLMain.SetCursor(Cursors.Default);
					changeDictationStateParam.BeginEndCallback.End();
				}
			}
		}

		///<summary>
		/// Extracts the DRA file on its place, with a wav name, and sets the dictations DictationProperty object's
		/// main document path to the specified value.
		///</summary>
		private static void ExtractDraToWav(string draFilePath, string documentName)
		{
			Trace.LogEnter(nameof(DictStateHelper), nameof(ExtractDraToWav));
			try
			{
				OnlineViewModel onlineViewModel = new OnlineViewModel();

				onlineViewModel.CurrentProfile = new DragonProfile(UserSettController.QuickAccess.SR_DragonUserName,
					UserSettController.QuickAccess.SR_DragonTopic,
					UserSettController.QuickAccess.SR_DragonSpeaker,
					UserSettController.QuickAccess.SR_DragonOfflineSpeaker,
					"");

				OnlineRecognizerModel.I.Initialize();

				// Queue processing is denied while the recognizer is opened for extraction and
				// allowed again in the finally block, even when extraction fails.
				SRController.I.QueueManager.IsQueueProcessingDenied = true;

				onlineViewModel.OpenUser(RecognitionHelper.InitializingFor.None);

				// DoEvents lets the UI thread handle pending messages between recognizer steps,
				// since this method runs on that thread inside Invoke.
				SingletonManager.DragonWrapper.InnerInitializeCustom(false);
				Application.DoEvents();

				RecognitionHelper.OpenDraFileWithProgress(draFilePath);
				Application.DoEvents();

				onlineViewModel.ExtractDictation(draFilePath, documentName);
			}
			catch (Exception excpt)
			{
				// Errors are not thrown across the Invoke boundary; the worker thread reads this
				// field after Invoke returns.
				_threadException = excpt;
			}
			finally
			{
				SingletonManager.DragonWrapper.DeinitializeCustom();
				SRController.I.QueueManager.IsQueueProcessingDenied = false;
			}
		}

		/// <summary>
		/// Returns a list objects that describe the available states which the dictations can be changed to.
		/// </summary>
		/// <param name="isAuthor">Determines whether the current role is an author or not.</param>
		/// <param name="isSR">Determines for each dictation whether it has SR rights or not.</param>
		/// <param name="dragonAvailableAndEnabled">Determines whether the Dragon condition is available and enabled or not.</param>
		/// <param name="currStates">The current states of the dictations.</param>
		/// <param name="filePaths">The file paths of the dictations.</param>
		/// <returns>List objects that describe the available states which the dictations can be changed to.</returns>
		public static List<DictationStateOption> GetStateOptions(bool isAuthor, bool[] isSR, bool dragonAvailableAndEnabled, enDictationState[] currStates, string[] filePaths)
		{
			Trace.LogEnter(nameof(DictStateHelper), nameof(GetStateOptions));

			// Stays null when filePaths is empty, and SortStateOptions would then receive null.
			List<DictationStateOption> oRetval = null;

			// isSR and currStates must have at least as many entries as filePaths, since they are
			// indexed in step with it.
			for (int i = 0; i < filePaths.Length; i++)
			{
				List<DictationStateOption> tempOptions = GetStateOptions(isAuthor, isSR[i], dragonAvailableAndEnabled, currStates[i], filePaths[i]);

				// The first dictation's options are the starting set; each later dictation removes
				// options it does not offer, leaving the intersection.
				if (i == 0) oRetval = tempOptions;
				else
				{
					// Iterates backwards so RemoveAt does not shift the indexes still to be
					// visited.
					for (int j = oRetval.Count - 1; j >= 0; j--)
					{
						bool isCurrStateInTempOptions = false;

						foreach (DictationStateOption tempOption in tempOptions)
						{
							if (tempOption.Equals(oRetval[j]))
							{
								// A warning from any dictation is kept on the surviving option, so
								// converting one recognizer file in a mixed selection still shows
								// the conversion warning.
								if (!string.IsNullOrEmpty(tempOption.WarningMessage))
								{
									oRetval[j].WarningMessage = tempOption.WarningMessage;
								}

								isCurrStateInTempOptions = true;
								break;
							}
						}

						if (!isCurrStateInTempOptions)
						{
							oRetval.RemoveAt(j);

							if (oRetval.Count == 0)
							{
								// Returns early once nothing is common; the empty list is returned
								// unsorted since no later dictation can add options back.
								return oRetval;
							}
						}
					}
				}
			}

			return SortStateOptions(oRetval);
		}

		/// <summary>
		/// Returns a list objects that describe the available states which the dictation can be changed to.
		/// </summary>
		/// <param name="isAuthor">Determines whether the current role is an author or not.</param>
		/// <param name="isSR">Determines whether the current role has SR rights or not.</param>
		/// <param name="dragonAvailableAndEnabled">Determines whether the Dragon condition is available and enabled or not.</param>
		/// <param name="currState">The current state of the dictation.</param>
		/// <param name="filePath">The file path of the dictation.</param>
		/// <returns>List objects that describe the available states which the dictation can be changed to.</returns>
		public static List<DictationStateOption> GetStateOptions(bool isAuthor, bool isSR, bool dragonAvailableAndEnabled, enDictationState currState, string filePath)
		{
			Trace.LogEnter(nameof(DictStateHelper), nameof(GetStateOptions));

			List<DictationStateOption> oRetval = new List<DictationStateOption>();

			bool isDragonDictation = DirectoryHelper.IsDragonDictation(filePath);

			switch (currState)
			{
				case enDictationState.Free:
					{
						if (isAuthor)
						{
							// isAuthor, whether the file is a recognizer dictation and Dragon
							// availability pick the options; recognizer dictations offer
							// PendingDra and FinishedDra with a conversion warning only when
							// Dragon is available and enabled.
							if (!isDragonDictation)
							{
								oRetval.Add(new DictationStateOption(enDictationState.EditInProgress));
								oRetval.Add(new DictationStateOption(enDictationState.Pending));
								oRetval.Add(new DictationStateOption(enDictationState.Finished));
								oRetval.Add(new DictationStateOption(enDictationState.Corrected));
							}
							else if (dragonAvailableAndEnabled)
							{
								oRetval.Add(new DictationStateOption(enDictationState.EditInProgress));
								oRetval.Add(new DictationStateOption(enDictationState.PendingDra, WLStrings.MESSAGE_WARNING_CHANGING_STATE_WILL_CONVERT_DRA_TO_WAV));
								oRetval.Add(new DictationStateOption(enDictationState.FinishedDra, WLStrings.MESSAGE_WARNING_CHANGING_STATE_WILL_CONVERT_DRA_TO_WAV));
								oRetval.Add(new DictationStateOption(enDictationState.Corrected));
							}
							else
							{
								oRetval.Add(new DictationStateOption(enDictationState.EditInProgress));
								oRetval.Add(new DictationStateOption(enDictationState.Corrected));
							}
						}
						else
						{
							if (!isDragonDictation)
							{
								oRetval.Add(new DictationStateOption(enDictationState.Pending));
								oRetval.Add(new DictationStateOption(enDictationState.Finished));
								oRetval.Add(new DictationStateOption(enDictationState.Corrected));
							}
							else
							{
								oRetval.Add(new DictationStateOption(enDictationState.Corrected));
							}
						}
						break;
					}

				case enDictationState.EditInProgress:
					{

						if (isAuthor)
						{
							if (!isDragonDictation)
							{
								oRetval.Add(new DictationStateOption(enDictationState.EditInProgress));
								oRetval.Add(new DictationStateOption(enDictationState.Pending));
								oRetval.Add(new DictationStateOption(enDictationState.Finished));
								oRetval.Add(new DictationStateOption(enDictationState.Corrected));
							}
							else if (dragonAvailableAndEnabled)
							{
								oRetval.Add(new DictationStateOption(enDictationState.Corrected));
								oRetval.Add(new DictationStateOption(enDictationState.EditInProgress));
								oRetval.Add(new DictationStateOption(enDictationState.PendingDra, WLStrings.MESSAGE_WARNING_CHANGING_STATE_WILL_CONVERT_DRA_TO_WAV));
								oRetval.Add(new DictationStateOption(enDictationState.FinishedDra, WLStrings.MESSAGE_WARNING_CHANGING_STATE_WILL_CONVERT_DRA_TO_WAV));
							}
							else
							{
								oRetval.Add(new DictationStateOption(enDictationState.EditInProgress));
								oRetval.Add(new DictationStateOption(enDictationState.Corrected));
							}
						}
						else
						{
							if (!isDragonDictation)
							{
								oRetval.Add(new DictationStateOption(enDictationState.Pending));
								oRetval.Add(new DictationStateOption(enDictationState.Finished));
								oRetval.Add(new DictationStateOption(enDictationState.Corrected));
							}
							else
							{
								oRetval.Add(new DictationStateOption(enDictationState.Corrected));
							}
						}
						break;
					}

				case enDictationState.Pending:
				case enDictationState.EditEnded:
				case enDictationState.Finished:
					{
						// Recognizer dictations in these states get no options at all.
						if (isAuthor)
						{
							if (!isDragonDictation)
							{
								oRetval.Add(new DictationStateOption(enDictationState.EditInProgress));
								oRetval.Add(new DictationStateOption(enDictationState.Pending));
								oRetval.Add(new DictationStateOption(enDictationState.Finished));
								oRetval.Add(new DictationStateOption(enDictationState.Corrected));
							}
						}
						else
						{
							if (!isDragonDictation)
							{
								oRetval.Add(new DictationStateOption(enDictationState.Pending));
								oRetval.Add(new DictationStateOption(enDictationState.Finished));
								oRetval.Add(new DictationStateOption(enDictationState.Corrected));
							}
						}
						break;
					}

				// Dictations already in a DRA state get the same three options whatever the role
				// or rights.
				case enDictationState.PendingDra:
				case enDictationState.FinishedDra:
				case enDictationState.EditInProgressDra:
					{
						oRetval.Add(new DictationStateOption(enDictationState.Corrected));
						oRetval.Add(new DictationStateOption(enDictationState.PendingDra));
						oRetval.Add(new DictationStateOption(enDictationState.FinishedDra));
						break;
					}

				case enDictationState.Corrected:
					{
						if (isAuthor)
						{
							if (!isDragonDictation)
							{
								// With SR rights a non-recognizer dictation is offered the DRA
								// variants of Pending and Finished instead of EditInProgress,
								// Pending and Finished.
								if (!isSR)
								{
									oRetval.Add(new DictationStateOption(enDictationState.EditInProgress));
									oRetval.Add(new DictationStateOption(enDictationState.Pending));
									oRetval.Add(new DictationStateOption(enDictationState.Finished));
									oRetval.Add(new DictationStateOption(enDictationState.Corrected));
								}
								else
								{
									oRetval.Add(new DictationStateOption(enDictationState.PendingDra));
									oRetval.Add(new DictationStateOption(enDictationState.FinishedDra));
									oRetval.Add(new DictationStateOption(enDictationState.Corrected));
								}
							}
							else if (dragonAvailableAndEnabled)
							{
								oRetval.Add(new DictationStateOption(enDictationState.EditInProgress));
								oRetval.Add(new DictationStateOption(enDictationState.PendingDra, WLStrings.MESSAGE_WARNING_CHANGING_STATE_WILL_CONVERT_DRA_TO_WAV));
								oRetval.Add(new DictationStateOption(enDictationState.FinishedDra, WLStrings.MESSAGE_WARNING_CHANGING_STATE_WILL_CONVERT_DRA_TO_WAV));
								oRetval.Add(new DictationStateOption(enDictationState.Corrected));
							}
							else
							{
								oRetval.Add(new DictationStateOption(enDictationState.EditInProgress));
								oRetval.Add(new DictationStateOption(enDictationState.Corrected));
							}
						}
						else
						{
							if (!isDragonDictation)
							{
								if (!isSR)
								{
									oRetval.Add(new DictationStateOption(enDictationState.Pending));
									oRetval.Add(new DictationStateOption(enDictationState.Finished));
									oRetval.Add(new DictationStateOption(enDictationState.Corrected));
								}
								else
								{
									oRetval.Add(new DictationStateOption(enDictationState.PendingDra));
									oRetval.Add(new DictationStateOption(enDictationState.FinishedDra));
									oRetval.Add(new DictationStateOption(enDictationState.Corrected));
								}
							}
							else
							{
								oRetval.Add(new DictationStateOption(enDictationState.Corrected));
							}
						}
						break;
					}
			}

			return SortStateOptions(oRetval);
		}

		/// <summary>
		/// Sorts a list of DictationStateOption objects in such a way that Corrected states come last.
		/// </summary>
		/// <param name="inStates">The incoming DictationStateOption list.</param>
		/// <returns>A new, sorted list of DictationStateOption objects.</returns>
		public static List<DictationStateOption> SortStateOptions(List<DictationStateOption> inStates)
		{
			// Sorts a copy, so the caller's list keeps its order.
			List<DictationStateOption> sortedStates = new List<DictationStateOption>(inStates);

			sortedStates.Sort(CompareDictationStateOptions);

			return sortedStates;
		}

		/// <summary>
		/// Compares two <code>DictationStateOption</code> objects.
		/// </summary>
		/// <param name="s1">First object to compare.</param>
		/// <param name="s2">Second object to compare.</param>
		/// <returns>Returns <see cref="int"/> with score greater/lower than 0 if the two specified object are different, 0 if they are the same.</returns>
		private static int CompareDictationStateOptions(DictationStateOption s1, DictationStateOption s2)
		{
			int stateValue1 = (int)s1.State;
			int stateValue2 = (int)s2.State;

			if (stateValue1 == stateValue2) return 0;

			// Corrected sorts after every state except CorrectionFinished, which sorts after it;
			// all other states keep their numeric enum order.
			if (s1.State == enDictationState.Corrected)
			{
				if (s2.State != enDictationState.CorrectionFinished) return 1;
				return -1;
			}

			if (s2.State == enDictationState.Corrected)
			{
				if (s1.State != enDictationState.CorrectionFinished) return -1;
				return 1;
			}

			if (stateValue1 < stateValue2) return -1;
			return 1;
		}
	}
}
