/*
 * Handles worklist commands: refreshing the file list, clipboard hotkeys, creating plain,
 * recognition-backed and sequenced dictations, Dragon training and offline recognition queue
 * control, finding and opening the next dictation to transcribe, and showing the carousel window.
 * The creation and training commands set the shared IsFunctionalityBeingProcessed flag on entry,
 * then reset it and call OnFunctionalityProcessingFinished in a finally block. CreateNewDictation
 * disables menu entries while WorkflowManager creates dictations in a loop, then re-enables them
 * based on Dragon and the recognition queue. getNextTranscription scans the to-do views in up to
 * two passes. DisplayCarousel copies the grid's data into its own dataset and hides the worklist
 * while the modal carousel is open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using CarouselTest;
using Infragistics.Win.UltraWinGrid;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.EventHandling;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Common.Utility.Exceptions;
using Zentevik.GALNENIA.SpeechExec.Common.Utility.Helpers;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Core.Exceptions;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Dictation.DictationFW.DictationFWDS;
using Zentevik.GALNENIA.SpeechExec.Recognition;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dictionary;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;
using Zentevik.GALNENIA.SpeechExec.Recognition.Helpers;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Adaptation;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;
using Zentevik.GALNENIA.SpeechExec.Worklist.DataAccess;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Recording.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Shared.Properties.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive;
using Zentevik.GALNENIA.SpeechExec.Worklist.Workflow;
using SpeechControl.Controls.Helpers;
using SpeechControl.Controls.Wpf.SpeechMicButton.Interfaces;
using SpeechControl.SpeechControlUi;
using SpExec.Analytics.Constants;
using SpExec.WebDrive.Client;
using SpExec.WebDrive.Client.ThreadParams;
using WebDriveError = Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.WebDriveError;
using WebDriveProcess = Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.WebDriveProcess;
using Dictation = Zentevik.GALNENIA.SpeechExec.Core.Dictation.Dictation;
using SpExec.Core.UI.Resources;
using SpeechExec.Analytics.Informative.Formatter;
using SpExec.Common.Environment;
using SpExec.Common.Profiles;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpeechExec.Recorder.Types;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Dragon;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls;
using Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings;
using SpExec.Controls.Wpf.Carousel.ViewModels;
using SpExec.Core.UI.Wpf.Windows;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement
{
    internal sealed partial class FunctionalityHandlers
    {
        /// <summary>
        /// Hotkey entry point. It refreshes only when the main worklist form is the topmost form,
        /// so the shortcut does nothing while another form is in front.
        /// </summary>
        internal static void refreshByHotkey()
        {
            Trace.LogEnter("FunctionalityHandlers", "refreshByHotkey");

            if (FormManager.I.TopMostForm == FormManager.I.WLMain)
                refreshWithDSReload();
        }

        internal static void refreshWithDSReload()
        {
            Trace.LogEnter("FunctionalityHandlers", "refreshWithDSReload");

            // Forwards null for doesFolderExist. All refreshWithDSReload overloads pass true as
            // refreshList's first argument, while the refreshWithoutDSReload overloads pass false.
            refreshWithDSReload(null);
        }

        internal static void refreshWithDSReload(bool? doesFolderExist)
        {
            Trace.LogEnter("FunctionalityHandlers", "refreshWithDSReload");

            refreshList(true, doesFolderExist);
        }
        /// <summary>
        /// Same as the overload above, but also forwards useCache as refreshList's third argument.
        /// </summary>
        internal static void refreshWithDSReload(bool? doesFolderExist, bool useCache)
        {
            Trace.LogEnter("FunctionalityHandlers", "refreshWithDSReload");

            refreshList(true, doesFolderExist, useCache);
        }

        internal static void refreshWithoutDSReload()
        {
            Trace.LogEnter("FunctionalityHandlers", "refreshWithoutDSReload");

            refreshWithoutDSReload(null);
        }

        internal static void refreshWithoutDSReload(bool? doesFolderExist)
        {
            Trace.LogEnter("FunctionalityHandlers", "refreshWithoutDSReload");

            // Passes false as refreshList's first argument. That argument is the only difference
            // from refreshWithDSReload(bool?).
            refreshList(false, doesFolderExist);
        }

        /// <summary>
        ///  Synchronize with cache.
        /// </summary>
        internal static void synchronize()
        {
            Trace.LogEnter("FunctionalityHandlers", "synchronize");

            // A normal local-work synchronization runs first, so the refresh that follows lists
            // the synchronized state. The refresh passes true as its third argument, and
            // synchronizeWithoutCache passes false there; that is the only difference between the
            // two methods.
            LocalWorkSyncHelper.Synchronize(SynchronizationType.Normal);

            refreshList(true, null, true);
        }

        /// <summary>
        ///  Synchronize without cache.
        /// </summary>
        internal static void synchronizeWithoutCache()
        {
            Trace.LogEnter("FunctionalityHandlers", "synchronizeWithoutCache");

            LocalWorkSyncHelper.Synchronize(SynchronizationType.Normal);

            // The same sequence as synchronize, with false as the third argument of refreshList.
            refreshList(true, null, false);
        }

        internal static void GoOnlineAndRefreshSelectedWebDriveFolder()
        {
            Trace.LogEnter("FunctionalityHandlers", "GoOnlineAndRefreshSelectedWebDriveFolder");

            // Activate WebDrive functionality if necessary
            if (WebDriveFunctionality.I.ActivatedDuringStartup)
            {
                WebDriveProcess webDriveProcess = new WebDriveProcess();
                webDriveProcess.Start(RefreshWebDriveFolder, new RefreshFolderThreadParam(null, true, true),
                    false, true);
            }
            else
            {
                refreshListInner(true, null, true, true, true);
            }
        }

        internal static void clipboardCopySelectedDictationByHotkey()
        {
            Trace.LogEnter("FunctionalityHandlers", "clipboardCopySelectedDictationByHotkey");

            // Same topmost-form gate as refreshByHotkey. The copy, cut and paste hotkey handlers
            // below differ only in the method they call.
            if (FormManager.I.TopMostForm == FormManager.I.WLMain)
                clipboardCopySelectedDictation();
        }

        internal static void clipboardCutSelectedDictationByHotkey()
        {
            Trace.LogEnter("FunctionalityHandlers", "clipboardCutSelectedDictationByHotkey");

            if (FormManager.I.TopMostForm == FormManager.I.WLMain)
                clipboardCutSelectedDictation();
        }

        internal static void clipboardPasteSelectedDictationByHotkey()
        {
            Trace.LogEnter("FunctionalityHandlers", "clipboardPasteSelectedDictationByHotkey");

            if (FormManager.I.TopMostForm == FormManager.I.WLMain)
                clipboardPasteSelectedDictation();
        }

        internal static void createNewDictation()
        {
            Trace.LogEnter("FunctionalityHandlers", "createNewDictation");

            // Plain creation: not from startup, no recognition and no barcode arguments.
            CreateNewDictation(false, false, null);
        }

        internal static void createNewDictationFromStartup()
        {
            Trace.LogEnter("FunctionalityHandlers", "createNewDictationFromStartup");

            // Differs from createNewDictation only in bFromStartup. That flag matters only when a
            // modal dialog blocks creation while a DPM download is running.
            CreateNewDictation(true, false, null);
        }

        internal static void CreateNewDictation(bool bFromStartup, bool withRecognition, BarcodeScanArgs barcodeScanArgs)
        {
            Trace.LogEnter("FunctionalityHandlers", "CreateNewDictation", "{0}, {1}", new object[] { bFromStartup, withRecognition });

            // The outer try/finally also covers the early return for an open modal dialog. That
            // way the processing flag is still reset and OnFunctionalityProcessingFinished still
            // fires, even though the inner finally, which re-enables menus, never runs.
            try
            {
                IsFunctionalityBeingProcessed = true;

                // This location is called by "Create->Dictation" and "Create->Dictation with Recognition"
                UserSettController.QuickAccess.WL_UseSrForNewDictationCommand = withRecognition;

                // Nothing is created while any modal dialog is open. If the call came from startup
                // during a DPM download, DPMDownloadSupressedCreateNewDict is set on DPMController
                // so the suppressed request is recorded there.
                if (FormManager.I.IsAModalDialogOpen)
                {
                    if (bFromStartup && DPMController.I.DPMDownloadRunning)
                    {
                        DPMController.I.DPMDownloadSupressedCreateNewDict = true;
                    }
                    return;
                }

                // Here just stop the playback as WL requirement, the Standbyaudio is done in WorkFlowManager
                Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.PlayStopToggleHelper.stop();

                try
                {
                    // The wait cursor set here is always restored to the default cursor at the end
                    // of the inner finally.
                    FormManager.I.WLMain.Cursor = Cursors.WaitCursor;

                    // All four entries are disabled for the whole creation. The finally always
                    // re-enables plain creation. The three recognition-related entries are
                    // re-enabled only when the Dragon check passes, SR_UseDragonRecognition is set
                    // and the recognition queue is not running; otherwise they stay disabled after
                    // this call.
                    FunctionalityController.disableFunctionality(FunctionalityID.MNU_FILE_CREATE_DICTATION);
                    FunctionalityController.disableFunctionality(FunctionalityID.MNU_FILE_CREATE_DICTATION_WITH_SR);
                    FunctionalityController.disableFunctionality(FunctionalityID.MNU_SR_TRAIN_USER);
                    FunctionalityController.disableFunctionality(FunctionalityID.MNU_SR_START_ADAPTATION);

                    enDictationState createDictResult = enDictationState.UNKNOWN;
                    // Starts as true so the loop creates at least one dictation.
                    bool createDictationAgain = true;

                    while (createDictationAgain)
                    {
                        // Each pass creates one dictation through WorkflowManager and then resets
                        // the new-dictation recording state on PlayRecController, if that
                        // controller exists.
                        createDictResult = WorkflowManager.createNewDictation(withRecognition, barcodeScanArgs);

                        if (PlayRecController.I != null)
                        {
                            PlayRecController.I.resetNewDictRecordingState();
                        }

                        // A pass counts as successful when the result is RECORDING, or, with
                        // recognition only, SUBMITTED_TO_RECOGNIZER or RECOGNIZED. For example,
                        // withRecognition false with a RECOGNIZED result ends the loop. After a
                        // success with Dict_AutoStartNextDictation on, the user is asked Yes/No,
                        // and each Yes creates another dictation.
                        if (createDictResult == enDictationState.RECORDING ||
                            (withRecognition && (createDictResult == enDictationState.SUBMITTED_TO_RECOGNIZER ||
                            createDictResult == enDictationState.RECOGNIZED)))
                        {
                            if (UserSettController.QuickAccess.Dict_AutoStartNextDictation)
                            {
                                createDictationAgain = DialogResult.Yes ==
                                    MessageBox.Show(FormManager.I.TopMostForm,
                                                    WLStrings.MESSAGE_CONFIRM_AUTOSTART_NEXT_DICTATION,
                                                    WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC,
                                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            }
                            else
                            {
                                createDictationAgain = false;
                            }
                        }
                        else
                        {
                            createDictationAgain = false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A DirectoryValidationException wrapping a PathTooLongException gets the
                    // specific file-path-too-long message. Every other exception goes to the
                    // generic error display, and none is rethrown.
                    if (ex is DirectoryValidationException && ex.InnerException != null &&
                        ex.InnerException is System.IO.PathTooLongException)
                    {
                        FormManager.MsgBoxError(WLStrings.MESSAGE_TOO_LONG_FILEPATH_FOR_NEW_DICT);
                    }
                    else
                    {
                        ErrorHelper.ShowErrorMessage(ex);
                    }
                }
                finally
                {
                    FunctionalityController.enableFunctionality(FunctionalityID.MNU_FILE_CREATE_DICTATION);

                    // The Dragon check and the recognition setting decide whether the recognition
                    // entries are touched at all. A running queue keeps them disabled, because
                    // training, adaptation and recognition-backed creation stay blocked while the
                    // queue works.
                    if (SingletonManager.DragonEnvironment.CheckDragon(false) &&
                        UserSettController.QuickAccess.SR_UseDragonRecognition)
                    {
                        if (SRController.I.QueueManager != null && SRController.I.QueueManager.IsQueueRunning)
                        {
                            FunctionalityController.disableFunctionality(FunctionalityID.MNU_FILE_CREATE_DICTATION_WITH_SR);
                            FunctionalityController.disableFunctionality(FunctionalityID.MNU_SR_TRAIN_USER);
                            FunctionalityController.disableFunctionality(FunctionalityID.MNU_SR_START_ADAPTATION);
                        }
                        else
                        {
                            FunctionalityController.enableFunctionality(FunctionalityID.MNU_FILE_CREATE_DICTATION_WITH_SR);
                            FunctionalityController.enableFunctionality(FunctionalityID.MNU_SR_TRAIN_USER);
                            FunctionalityController.enableFunctionality(FunctionalityID.MNU_SR_START_ADAPTATION);
                        }
                    }

                    // The recording state is reset again here so it is also cleared when creation
                    // threw before the reset inside the loop.
                    if (PlayRecController.I != null)
                    {
                        PlayRecController.I.resetNewDictRecordingState();
                    }

                    //otherwise, make sure we continue synchronizing
                    if (WebDriveAutoSynchronizator.I.IsInterrupted)
                    {
                        // Resumes WebDrive auto synchronization only if it is currently marked as
                        // interrupted.
                        WebDriveAutoSynchronizator.I.StartOrResumeSynchronization();
                    }

                    FormManager.I.WLMain.Cursor = Cursors.Default;
                }
            }
            finally
            {
                IsFunctionalityBeingProcessed = false;
                OnFunctionalityProcessingFinished();
            }
        }

        internal static void createNewSequencedDictation()
        {
            Trace.LogEnter("FunctionalityHandlers", "createNewSequencedDictation");

            try
            {
                IsFunctionalityBeingProcessed = true;

                // A null result aborts before the menu entry is disabled. The finally still resets
                // the flag, fires the finished callback and enables the entry.
                bool? toBackup = WorkflowManager.DetermineTargetLocationType(false, false);

                if (!toBackup.HasValue)
                    return;

                FunctionalityController.disableFunctionality(FunctionalityID.MNU_FILE_CREATE_SEQUENCED_DICTATION);

                // The location type chosen above is passed to the recording form. Cancel returns
                // without creating anything; any other dialog result starts the sequenced
                // creation. The form is disposed in both cases.
                using (FrmSeqRecording frm = new FrmSeqRecording(toBackup.Value))
                {
                    if (frm.ShowDialog(FormManager.I.TopMostForm) == DialogResult.Cancel)
                        return;

                    SequencedRecordingManager.I.CreateNewSequencedDictation();
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorMessage(ex);
            }
            finally
            {
                IsFunctionalityBeingProcessed = false;
                OnFunctionalityProcessingFinished();

                // Unlike CreateNewDictation, this method re-enables the menu entry after
                // OnFunctionalityProcessingFinished has run.
                FunctionalityController.enableFunctionality(FunctionalityID.MNU_FILE_CREATE_SEQUENCED_DICTATION);
            }
        }

        internal static void CreateNewDictationWithSR()
        {
            Trace.LogEnter("FunctionalityHandlers", "CreateNewDictationWithSR");

            // Recognition-backed creation: not from startup and no barcode arguments.
            CreateNewDictation(false, true, null);
        }

        internal static void TrainUser()
        {
            Trace.LogEnter("FunctionalityHandlers", "TrainUser");

            // The profile is built from five Dragon user settings before the try block, so an
            // exception here is not handled below and the processing flag is not yet set.
            DragonProfile dragonProfile = new DragonProfile(
                UserSettController.QuickAccess.SR_DragonUserName, UserSettController.QuickAccess.SR_DragonTopic,
                UserSettController.QuickAccess.SR_DragonSpeaker, UserSettController.QuickAccess.SR_DragonOfflineSpeaker,
                UserSettController.QuickAccess.SR_DragonRoamingDirectory
                );

            try
            {
                IsFunctionalityBeingProcessed = true;

                // The delegate opens general settings at the SR troubleshooting node. Whether and
                // when it runs is up to TrainManager.
                TrainManager.I.TrainUser(FormManager.I.TopMostForm, dragonProfile, delegate
                {
                    UserSettController.I.showGeneralSettingsDialog(enGeneralSettingsNode.SR_Troubleshooting);
                });
            }
            catch (Exception ex)
            {
                // DragonCallException is tested first and shows its message with a troubleshooting
                // link. Other RecognitionBaseExceptions show a plain error box. Any other
                // exception is rethrown after the finally has reset the processing flag.
                if (ex is DragonCallException)
                {
                    WorkflowManager.ShowErrorWithTroubleshootingLink((ex as DragonCallException).LocalizedMessage);
                }
                else if (ex is RecognitionBaseException)
                {
                    MessageBox.Show(FormManager.I.TopMostForm, (ex as RecognitionBaseException).LocalizedMessage,
                        SpExec.Core.UI.Resources.Strings.ERROR_GENERIC_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                IsFunctionalityBeingProcessed = false;
                OnFunctionalityProcessingFinished();
            }
        }

        internal static void ShowGenSettSRPage()
        {
            Trace.LogEnter("FunctionalityHandlers", "ShowGenSettSRPage");

            UserSettController.I.showGeneralSettingsDialog(enGeneralSettingsNode.SR);
        }

        internal static void StartOfflineRecognitionQueue()
        {
            Trace.LogEnter("FunctionalityHandlers", "StartOfflineRecognitionQueue");

            // Uses the same QueueManager whose IsQueueRunning state CreateNewDictation reads to
            // decide whether the recognition menu entries stay disabled.
            SRController.I.QueueManager.Start();
        }

        internal static void StopOfflineRecognitionQueue()
        {
            Trace.LogEnter("FunctionalityHandlers", "StopOfflineRecognitionQueue");

            SRController.I.QueueManager.Stop();
        }

        internal static void StartAdaptation()
        {
            Trace.LogEnter("FunctionalityHandlers", "StartAdaptation");

            // The adaptation form is shown over the main worklist form and receives that form's
            // AdaptationFolderMonitor.
            AdaptationUIHelper.ShowAdaptationForm(FormManager.I.WLMain, FormManager.I.WLMain.AdaptationFolderMonitor);
        }

        internal static void processNextTranscription()
        {
            Trace.LogEnter("FunctionalityHandlers", "processNextTranscription");

            // Defaults: no previously processed file, the priority check on, and the
            // nothing-to-transcribe message enabled.
            processNextTranscription("", true, true);
        }

        /// <summary>
        /// This method determines the next dictation to process and processes it (if necessary).
        /// </summary>
        internal static void processNextTranscription(string sPrevProcessedFileSpec,
                                                      bool bPerformPriorityCheck, bool showNoMoreToTranscribe)
        {
            Trace.LogEnter("FunctionalityHandlers", "processNextTranscription", "{0}, {1}, {2}",
                new object[] { sPrevProcessedFileSpec, bPerformPriorityCheck, showNoMoreToTranscribe });

            //find the next dict
            string sNextTranscription = getNextTranscription(sPrevProcessedFileSpec,
                bPerformPriorityCheck, showNoMoreToTranscribe);

            // getNextTranscription returns an empty string when no dictation qualifies, so nothing
            // is opened in that case.
            if (!string.IsNullOrEmpty(sNextTranscription))
            {
                processExistingDictation(sNextTranscription);
            }
        }

        internal static string getNextTranscription(string sPrevProcessedFileSpec,
                                                    bool bPerformPriorityCheck, bool bShowNoMoreToTranscribe)
        {
            Trace.LogEnter("FunctionalityHandlers", "getNextTranscription", "{0}, {1}, {2}",
                new object[] { sPrevProcessedFileSpec, bPerformPriorityCheck, 
                    bShowNoMoreToTranscribe });

            // A null previous spec becomes empty so the comparison below never matches it.
            // Otherwise it is trimmed, so " a.dss " matches a row whose FILESPEC is "a.dss"; the
            // case-insensitive comparison makes the lowercasing irrelevant to the match.
            if (sPrevProcessedFileSpec == null)
            {
                sPrevProcessedFileSpec = "";
            }
            else
            {
                sPrevProcessedFileSpec = sPrevProcessedFileSpec.Trim().ToLower();
            }

            DSFILELIST.DICTATIONRow drDictToCheck = null;
            // Stays true only if no refreshed row in any pass has a state other than
            // SUBMITTED_TO_RECOGNIZER. It decides whether the no-more-to-transcribe message may
            // appear.
            bool bListContainsOnlyDesigning = true;

            // Runs at most two passes. When the priority check is requested, the first pass
            // honours it and the second drops it. Without the check, only one pass runs.
            while (true)
            {
                //create dataviews to iterate over both tables: it is not really necessary to use two
                //different Dataviews here because the Dataviews are only changed after IsFolderSelected has changed
                List<DataView> dataViewsToIterateOver = new List<DataView>();

                // When WebDrive is enabled, its to-do view is scanned before the typist tray view.
                // The first qualifying row, in each view's own order, wins.
                if (ObjectFactory.GetInstance<WebDriveSettingsController>(false).IsWebDriveEnabled)
                {
                    dataViewsToIterateOver.Add(TypistTrayManager.I.SELiveToDoDataView);
                }

                dataViewsToIterateOver.Add(TypistTrayManager.I.TypistTrayDictationsDV);

                foreach (DataView currentDataView in dataViewsToIterateOver)
                {
                    for (int i = 0; i < currentDataView.Count; i++)
                    {
                        // A row whose index lookup throws is skipped rather than ending the scan.
                        // Count is read again on every iteration because the view can shrink
                        // meanwhile.
                        try
                        {
                            // ArrayIndexOutOfBound Exception occurs during 
                            // mouse right click Compile as last or shortcut key alt+left on compiling records
                            drDictToCheck = currentDataView[i].Row as DSFILELIST.DICTATIONRow;
                        }
                        catch
                        { continue; }

                        // refreshRow receives the row by reference and returns its properties. The
                        // row is checked for null again after the call before it is used.
                        if (drDictToCheck != null)
                        {
                            // refresh dict row information 
                            IDictationProperty dictationProperty =
                                FileListController.Instance.refreshRow(ref drDictToCheck, null);

                            // check
                            if (drDictToCheck != null && dictationProperty != null)
                            {
                                // a dictation in any other state means the list holds dictations to transcribe
                                if (dictationProperty.State != enDictationState.SUBMITTED_TO_RECOGNIZER)
                                {
                                    // Any row outside SUBMITTED_TO_RECOGNIZER clears the flag even
                                    // if it is skipped afterwards for being locked or being the
                                    // previous file.
                                    bListContainsOnlyDesigning = false;
                                }
                                // The previously processed file and locked rows are never
                                // returned.
                                if (!string.Equals(sPrevProcessedFileSpec, drDictToCheck.FILESPEC, StringComparison.OrdinalIgnoreCase) &&
                                    !drDictToCheck.LOCKED)
                                {
                                    // A row passes when the priority check is off, when
                                    // urgent-only notification is off, or when the row is urgent.
                                    // For example, with urgent-only on, the first pass returns
                                    // only urgent rows and the second pass returns any processable
                                    // row.
                                    if (!bPerformPriorityCheck || !UserSettController.QuickAccess.Notif_ForUrgentDictationsOnly ||
                                        drDictToCheck.INNER_ISURGENT)
                                    {
                                        // check the state again
                                        if (dictationProperty.State != enDictationState.SUBMITTED_TO_RECOGNIZER)
                                        {
                                            // WorkflowManager makes the final processability
                                            // decision. The dictation file name is returned, or
                                            // the XML file name when the dictation file name is
                                            // empty.
                                            if (WorkflowManager.isDictationProcessable(dictationProperty, false))
                                            {
                                                return string.IsNullOrEmpty(dictationProperty.DictationFileName) ?
                                                    dictationProperty.XMLFileName : dictationProperty.DictationFileName;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // After a pass without a hit, the priority check is turned off and the scan
                // repeats. A pass already run without the check ends the loop.
                if (!bPerformPriorityCheck)
                {
                    break;
                }
                else
                {
                    bPerformPriorityCheck = false;
                }
                // repeat without priority check
            }

            // The message needs all three: it was requested, no row outside
            // SUBMITTED_TO_RECOGNIZER was seen, and the typist tray view is not empty. For
            // example, a tray whose two rows are both submitted to the recognizer shows it.
            if (bShowNoMoreToTranscribe && bListContainsOnlyDesigning &&
                TypistTrayManager.I.TypistTrayDictationsDV.Count > 0)
            {
                MessageBox.Show(
                    FormManager.I.TopMostForm,
                    WLStrings.MESSAGE_NOTHING_TO_TRANSCRIBE_NEXT,
                    FormManager.I.TopMostForm.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            // no item found
            return "";
        }

        #region Carousel

        internal static void DisplayCarousel()
        {
            Trace.LogEnter("FunctionalityHandlers", "DisplayCarousel");

            // Only the Typist role gets a carousel; for other roles the method does nothing.
            if (ApplicationInfo.I.Role == Role.Typist)
            {
                _CarouselWindow = new CarouselWindow();
                // Integer division gives the number of items on each side of the centre item.
                // ItemsPerPage 5 gives 2, and 4 gives 1.
                _SurroundedDummyCount = (_CarouselWindow.ItemsPerPage - 1) / 2;

                // fill _CarouselDictationsDataView with data
                _CarouselDictationsDataSet = FileListController.Instance.getEmptyDS();
                // The list is reloaded before its data is copied, so the carousel's own dataset is
                // filled from the grid's current data source. The cast yields null if that source
                // is not a DSFILELIST.
                refreshWithDSReload();

                _CarouselDictationsDataSet.MergeNewData(
                    FileListController.Instance.Grid.DataSource as DSFILELIST);

                // put these to _CarouselDictationsDataView
                _CarouselDictationsDataView = new DataView(_CarouselDictationsDataSet.DICTATION);
                // Sort and filter come from FolderDSManager so the carousel shows the same order
                // and subset as the worklist. The filter string applies only when UseFilters is
                // set.
                _CarouselDictationsDataView.Sort = FolderDSManager.I.FileListSortString;
                _CarouselDictationsDataView.RowFilter = FolderDSManager.I.UseFilters ?
                    FolderDSManager.I.FileListFilterString : "";

                // create ViewModels for dictations
                CarouselVM.I.Dictations.Clear();

                // One view model per visible row, in view order. Each is bound to the carousel
                // window's dispatcher.
                foreach (DataRowView rowView in _CarouselDictationsDataView)
                {
                    DictationVM dictationVM = new DictationVM(_CarouselWindow.Dispatcher);
                    UpdateDictationVM(dictationVM, (DSFILELIST.DICTATIONRow)rowView.Row);
                    CarouselVM.I.Dictations.Add(dictationVM);
                }

                DSFILELIST.DICTATIONRow selRow = FileListController.Instance.FileListGrid.SelectedDictationRow;

                if (selRow != null)
                {
                    // The grid's selected row is matched by an exact, case-sensitive
                    // FilePath/FILESPEC comparison. No match leaves the selection null.
                    IEnumerable<DictationVM> selector = from d in CarouselVM.I.Dictations
                                                        where d.FilePath == selRow.FILESPEC
                                                        select d;
                    CarouselVM.I.SelectedDictation = selector.FirstOrDefault();
                }
                else
                {
                    CarouselVM.I.SelectedDictation = null;
                }

                // create filter label
                FilteringInfo filteringInfo =
                    LocalPreferencesManager.I.loadFilteringInfo(RoleInfo.UserRoleAsInt);

                // The filter label includes the filter's name in parentheses only when a filter
                // object with a non-empty name exists.
                if (filteringInfo != null && filteringInfo.FilterActive)
                {
                    CarouselVM.I.IsFiltered = true;
                    CarouselVM.I.FilteredLabel =
                        filteringInfo.Filter != null && !string.IsNullOrEmpty(filteringInfo.Filter.Name) ?
                        WLStrings.TEXT_FILTERED + " (" + filteringInfo.Filter.Name + ")" : WLStrings.TEXT_FILTERED;
                }
                else
                {
                    CarouselVM.I.IsFiltered = false;
                }

                // create detail info labels
                CarouselVM.I.CommentLabel =
                    DictContWrapper.getDictationPropertyInfoObject("Comments").DisplayName;
                // The detail labels use the display names of dictation properties, so they read
                // the same as the corresponding worklist columns.
                CarouselVM.I.TranscriptionistLabel =
                    DictContWrapper.getDictationPropertyInfoObject("Transcriptionist").DisplayName;
                CarouselVM.I.QueuedForSRLabel =
                    DictContWrapper.getDictationPropertyInfoObject("IsQueuedForRecognition").DisplayName;
                CarouselVM.I.EncryptedLabel =
                    DictContWrapper.getDictationPropertyInfoObject("Encrypted").DisplayName;

                // Removes the ampersand that marks the access key in Windows Forms menu text.
                CarouselVM.I.StartTranscriptionLabel = WLStrings.MNU_FILE_TRANS_TRANSCRIBE.Replace("&", "");
                CarouselVM.I.HighPriorityLabel = WLStrings.TEXT_HIGH_PRIORITY;
                CarouselVM.I.HasMainDocumentLabel = WLStrings.TEXT_DOCUMENT_ATTACHED;

                // show the Carousel's UI
                _CarouselWindow.DataContext = CarouselVM.I;

                FolderNodeBase activeFolderNode = FolderTreeController.getActiveNode();
                PhysFolderNode activeFolder = activeFolderNode as PhysFolderNode;

                // A non-physical active node leaves the folder path empty. A virtual folder marks
                // the carousel as showing the typist tray.
                if (activeFolder == null)
                {
                    _CarouselFolderPath = "";
                }
                else
                {
                    _CarouselFolderPath = activeFolder.FolderPath;
                }

                _CarouselIsTypistTray = activeFolderNode.FolderType == FolderType.VIRTUAL_FOLDER;

                try
                {
                    // Points Dragon at the carousel window. A failure is only logged, so the
                    // carousel still opens.
                    DragonWrapper.MainWindowHandle = (int)_CarouselWindow.Handle;
                }
                catch (Exception ex)
                {
                    Trace.LogError(ex);
                }

                try
                {
                    // Deletion and creation events are received only while the carousel is open.
                    // The finally unsubscribes each handler in its own try block so a failure on
                    // one does not skip the other.
                    FolderDSManager.I.DictationDeletedSynchron += OnDictationsDeleting;
                    FolderDSManager.I.DictationCreatedOrModified += OnDictationCreatedOrModified;

                    WorkflowManager.HideWL();
                    // The flag is reset before the modal loop. If it is set while the carousel is
                    // open, the method returns without selecting a row and without showing the
                    // worklist again.
                    _CarouselClosedByExit = false;
                    _CarouselWindow.ShowDialogWithNoParent();

                    if (_CarouselClosedByExit)
                    {
                        return;
                    }

                    // The dictation last selected in the carousel becomes the selection in the
                    // worklist grid before the worklist is shown again.
                    if (CarouselVM.I.SelectedDictation != null)
                    {
                        SelectDictationInWorklistGrid(CarouselVM.I.SelectedDictation.FilePath);
                    }

                    WorkflowManager.ShowWL();
                }
                finally
                {
                    try
                    {
                        FolderDSManager.I.DictationDeletedSynchron -= OnDictationsDeleting;
                    }
                    catch { }
                    try
                    {
                        FolderDSManager.I.DictationCreatedOrModified -= OnDictationCreatedOrModified;
                    }
                    catch { }
                }
            }
        }

        private static void SelectDictationInWorklistGrid(string dictFilePath)
        {
            Trace.LogEnter("FunctionalityHandlers", "SelectDictationInWorklistGrid", "{0}", new object[] { dictFilePath });

            // Only a FileListController can select the row. With any other active controller, the
            // call does nothing.
            FileListController fileListController =
                MainGridController.ActiveController as FileListController;

            if (fileListController != null)
            {
                fileListController.SelectDictationRow(dictFilePath);
            }
        }

        #endregion
    }
}
