/*
 * Adds dictations to the speech recognition queue on a pool thread while a modal progress window
 * is shown, and removes dictations from that queue. AddDictationsToSRQueueWithProgress attaches
 * the window to the shared FileListOperationThreadParam, queues AddDictationsToSrQueueInTask, and
 * then blocks in ShowProgressInMainThread until the dialog closes. For each file, the worker logs
 * in to the cloud drive if needed and synchronises the file. It then adds the audio file to the
 * queue or records a lock rejection, writes the result into cloud dictation properties and uploads
 * the changed dictation. Per-file problems are collected in the param's ErrorMessageList instead
 * of being thrown.
 */
using System.Threading;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.SR.QueueRemove;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.Views;
using SpExec.WebDrive.Client;
using SpExec.WebDrive.Client.Controllers;
using SpExec.WebDrive.Client.Helpers;
using SpExec.WebDrive.Client.ViewModels.MultipleDictationOperations;
using SpExec.WebDrive.LocalCache.Model;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.SR
{
    public class SendToSRQueueAdapter
    {
        public SendToSRQueueAdapter()
        { 
            Trace.LogEnter("SendToSRQueueAdapter", "SendToSRQueueAdapter");
        }

        internal void AddDictationsToSRQueueWithProgress(FileListOperationThreadParam threadParam)
        {
            Trace.LogEnter("FunctionalityHandlers", "AddDictationsToSRQueueWithProgress");
            // An empty list shows no window and queues no work.
            if (threadParam.FileSpecs.Length == 0)
                return;

            // ShowDialog is modal, so the using block, and with it the window's disposal, ends
            // only once the dialog has been closed.
            using (FrmProgressWindow progress = new FrmProgressWindow())
            { 
                progress.CancelButtonEnabled = true;
                progress.Text = WLStrings.TEXT_ADD_TO_SPEECH_RECOGNITION_QUEUE;
                // The window is attached before the work item is queued; the worker reports
                // progress and completion through this same param object.
                threadParam.CallbackObject = progress;
                ThreadPool.QueueUserWorkItem(AddDictationsToSrQueueInTask, threadParam);

                ShowProgressInMainThread(progress); //has to be in main thread because disposing of progress window is being called there
            }
           

        }

        internal void RemoveDictationsFromSRQueueWithProgress(string[] files)
        {
            Trace.LogEnter("FunctionalityHandlers", "RemoveDictationsFromSRQueueWithProgress");
            if (files.Length == 0)
                return;

            // Each dictation path is mapped through GetAudioFileNameForDictation, the same mapping
            // the add path uses, so the names match the queue entries.
            WebDriveUtility utility = new WebDriveUtility();

            var filesToRemove = new List<string>();

            files.ToList().ForEach( f => filesToRemove.Add(utility.GetAudioFileNameForDictation(f)));


                try
                {

                    // Removal runs against SRController's queue manager, the same one the add path
                    // fills, and shows no progress window of its own here.
                    var progressHelper = new QueueRemoveProgressHelper(SRController.I.QueueManager, true);
                    progressHelper.PerformQueueRemove(filesToRemove, default(Recognition.Offline.OfflineRecognition.OfflineRecognitionView), null);
                }
                finally
                {
                }
            
        }

        internal static void ShowProgressInMainThread(FrmProgressWindow progress)
        {
            Trace.LogEnter("FunctionalityHandlers", "ShowProgressInMainThread");
            // A call from another thread re-enters this method on the main form's thread; Invoke
            // waits for the dialog to close before returning, so the caller blocks either way.
            if (WorklistMainClass.I.MainForm.InvokeRequired)
            {
                WorklistMainClass.I.MainForm.Invoke(new System.Action<FrmProgressWindow>(ShowProgressInMainThread), progress);
            }
            else
            {
                progress.ShowDialog(WorklistMainClass.I.MainForm);
            }
        }
        private void AddDictationsToSrQueueInTask(object threadParam)
        {
            Trace.LogEnter("FunctionalityHandlers", "AddDictationsToSrQueueInTask");

            System.Threading.Thread.CurrentThread.CurrentUICulture = Zentevik.GALNENIA.SpeechExec.Common.Resources.CultureInfoManager.CurrentSpeechExecCultureInfo; //it is needed in ThreadPool's thread
            var operationThreadParam = threadParam as FileListOperationThreadParam;
            if (operationThreadParam == null)
                throw new System.ArgumentException("Implementation exception. Method has been called with a non proper argument!");

            var fileSpecs = operationThreadParam.FileSpecs;
            var progressCallback = operationThreadParam.ProgressCallback;

            try
            {
                // Progress always runs from 0 to 100, whatever the file count.
                progressCallback.Begin(0, 100);

                if (fileSpecs.Length != 0)
                {
                    const int MAX_PROGRESS = 100;
                    // Each file advances the bar by 100 divided by the count; with 3 files the
                    // step is 33.33, and the truncated values sent are 33, 66 and 100.
                    double step = 1.0 * MAX_PROGRESS / fileSpecs.Length;
                    double currentProgress = 0;

                    var webDriveViewBase = new WebDriveViewBase(operationThreadParam.ProgressCallback, fileSpecs.Length == 1);
                    CommonDictationUploadVM uploadVM = new CommonDictationUploadVM(webDriveViewBase, GetWebDriveFileTypes.Dictation);
                    WebDriveUtility utility = Core.ObjectFactory.GetInstance<WebDriveUtility>(true);

                    // If login fails, every file gets the same connection error, keyed by its file
                    // name plus the SpeechLive top node name, such as "rec1 (Account)", and
                    // nothing is queued; the finally block still runs.
                    if (!uploadVM.TryLoginToWebDriveIfNeeded(fileSpecs, ErrorHandlingType.Quiet))
                    {
                        foreach (string filePath in fileSpecs)
                        {
                            var displayedFilePath = string.Format("{0} ({1})", System.IO.Path.GetFileName(filePath),
                                FolderTreeController.SpeechLiveTopNodeWithAccountName);
                            operationThreadParam.ErrorMessageList.Add(displayedFilePath, SpExec.WebDrive.Client.Properties.Resources.ErrorCouldNotConnectToSELiveServer);

                        }
                        return;
                    }

                    var localCacheHelper = Core.ObjectFactory.GetInstance<LocalCacheHelper>();
                    foreach (string filePath in fileSpecs)
                    {
                        try
                        {
                            // A cancel from the window stops before the next file; files already
                            // processed stay queued, and the finally block still runs.
                            if (progressCallback.IsAborting)
                                return;

                            // A cloud dictation that still has an entry in the upload queue is
                            // skipped with a message keyed by its full path, but it still counts
                            // toward progress.
                            if (utility.IsWebDrivePath(filePath) &&
                                localCacheHelper.GetCacheItemStateInUploadQueue(filePath, webDriveViewBase) != CacheItemStateInUploadQueue.None)
                            {                                    
                                currentProgress += step;
                                progressCallback.StepTo((int) currentProgress);
                                operationThreadParam.ErrorMessageList.Add(filePath,
                                    WLStrings.UploadQueueDictationIsQueued);
                                continue;
                            }
                            
                            progressCallback.SetProgressLabel(
                                string.Format
                                    (WLStrings.TEXT_ADDING_FILE_TO_THE_SEECH_RECOGNITION_QUEUE,
                                    Path.GetFileName(filePath)));

                            // A synchronised cloud dictation comes by its information file; the queue takes its audio file.
                            var originalDictationPath = utility.GetAudioFileNameForDictation(filePath);
                            var displayedFilePath = string.Format("{0} ({1})", System.IO.Path.GetFileName(filePath),
                                FolderTreeController.SpeechLiveTopNodeWithAccountName);
                            // When synchronisation fails, the file is reported under its display
                            // name and skipped, with no queueing and no progress step.
                            if (!uploadVM.SynchronizeSourceDictation(filePath))
                            {
                                operationThreadParam.ErrorMessageList.Add(displayedFilePath,
                                        Recognition.Resources.RecognitionErrorStrings.OFFLINE_RECOGNITION_REJECT_REASON_WEBDRIVE_SYNCHRONIZATION_FAILED);
                                continue;
                            }

                            
                            var dictInfo = DictContWrapper.getDictationPropertyObject(originalDictationPath);
                            // A dictation whose properties cannot be read is skipped without a
                            // message, but with a progress step.
                            if (dictInfo == null)
                            {
                                currentProgress += step;
                                progressCallback.StepTo((int) currentProgress);
                                continue;
                            }

                            Recognition.Offline.OfflineRecognition.RecognitionItemInformationBase recognitionItemInformation = null;

                            // Only a dictation for which isLockedForCurrentUser returns false goes
                            // to the queue manager; otherwise a rejection item with the locked
                            // code and empty text is built locally.
                            if (!DictContWrapper.isLockedForCurrentUser(dictInfo.Locked, dictInfo.State, dictInfo.LastUserName))
                            {
                                recognitionItemInformation = SRController.I.QueueManager.Add(originalDictationPath);
                            }
                            else
                            {
                                recognitionItemInformation = new Recognition.Offline.OfflineRecognition.RecognitionItemInformationBase(
                                        originalDictationPath, Recognition.Enums.RejectionCode.REJECTION_DICTATION_IS_LOCKED, "");
                            }

                            if (recognitionItemInformation != null)
                            {
                                // Whatever item results is written to the message list under its
                                // audio path, together with its RejectionReason.
                                operationThreadParam.ErrorMessageList.Add(recognitionItemInformation.OriginalDictationPath,
                                                                recognitionItemInformation.RejectionReason);
                               
                                if (utility.IsWebDrivePath(originalDictationPath))
                                {
                                    // For cloud dictations the outcome is stored in the
                                    // dictation's properties as 6000 plus the rejection code's
                                    // integer value, so a code of 3 is saved as 6003, along with
                                    // the reason text.
                                    dictInfo.SELiveLastDictationErrorCode = 6000 + (int)recognitionItemInformation.RejectionCode;
                                    dictInfo.SELiveLastDictationErrorText = recognitionItemInformation.RejectionReason;
                                    dictInfo.SaveDictationProperties();
                                }
                            }

                            // The properties, possibly just changed, are uploaded; on failure the
                            // file is reported and gets no progress step.
                            if (!uploadVM.UploadChangedDictation(originalDictationPath, false))
                            {
                                operationThreadParam.ErrorMessageList.Add(displayedFilePath,
                                        Recognition.Resources.RecognitionErrorStrings.OFFLINE_RECOGNITION_REJECT_REASON_WEBDRIVE_UPLOAD_FAILED);
                                continue;
                            }
                            currentProgress += step;
                            // Min caps the reported value at MAX_PROGRESS.
                            progressCallback.StepTo(System.Math.Min((int)currentProgress, MAX_PROGRESS));
                        }
                        catch (System.Exception ex)
                        {
                            // A failure on one file is logged, and the loop carries on with the
                            // next file, adding no message and no progress step.
                            Trace.LogError(ex);
                        }

                    }
                }
            }
            finally
            {
                // This runs on every exit from the try, including login failure and cancel:
                // automatic synchronisation is resumed if it was interrupted, and the operation is
                // ended through BeginEndCallback.
                if (WebDriveAutoSynchronizator.I.IsInterrupted)
                    WebDriveAutoSynchronizator.I.StartOrResumeSynchronization();
                    
                operationThreadParam.BeginEndCallback.End();
            }
        }


    }
}
