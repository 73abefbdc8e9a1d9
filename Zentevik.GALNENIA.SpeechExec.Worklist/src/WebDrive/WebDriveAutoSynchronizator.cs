/*
 * Runs WebDrive folder synchronization on one background thread, owned by a single process-wide
 * instance and recreated for each start because a thread can be started only once. A run gets and
 * orders the folder list, refreshes each folder through a refresh view model, throttles archive
 * folders, and reports each folder's downloaded and deleted files through a callback. When a
 * refresh reports interruption, the folder id is kept. The next start then reuses the cached list,
 * skips to that folder, refreshes it again, and sets IsInterrupted. Interrupting asks the main
 * form to stop the sync, then polls until the thread exits, optionally behind a progress dialog.
 */
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Common.Tools;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.DataAccess;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Workflow;
using SpExec.Common.Environment;
using SpExec.WebDrive.Client.LoggingMessages;
using SpExec.WebDrive.Client.Properties;
using SpExec.WebDrive.Client.ViewModels;
using SpExec.WebDrive.Client.WebDriveServer;
using SpeechExec.Common.Version;
using SpExec.WebDrive.Client;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.Activation.ClientState;
using SpExec.WebDrive.Client.ThreadParams;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive
{
    /// <summary>
    /// This class provides ability to synchronize folders of SpeechDrive in background within given time period.
    /// </summary>
	class WebDriveAutoSynchronizator
	{
        static WebDriveAutoSynchronizator _instance;
        Thread _refreshThread;
        /// <summary>
        /// Guid.Empty means the next run gets a fresh folder list; any other value is the folder
        /// where an interrupted run stopped, and the cached _synchronizingFolders is reused.
        /// </summary>
        Guid _currentSynchronizingFolderId;
        WebDriveFolder[] _synchronizingFolders;
        /// <summary>
        /// Counts the passes on which the archive folder was skipped by the throttle in
        /// Synchronize; it is reset to 0 when the archive is refreshed.
        /// </summary>
        int _archiveFolderRefreshCount;
        /// <summary>
        /// This is set only after an archive refresh; until then it holds DateTime.MinValue, so the
        /// three-minute test passes.
        /// </summary>
        DateTime _archiveFolderLastRefreshDateTimeUtc;

        /// <summary>
        /// Invoked on the worker thread after every folder refresh, including one that ended
        /// interrupted, with downloaded files, deleted files and the folder id.
        /// </summary>
        internal Action<string[], string[], Guid> SynchronizationFinishedForFolder;

        static WebDriveAutoSynchronizator()
        {
            _instance = new WebDriveAutoSynchronizator();
        }

        internal static WebDriveAutoSynchronizator I
        {
            get
            {
                return _instance;
            }
        }
         
        /// <summary>
        /// Raised on the worker thread from the finally block of Synchronize, so also after an
        /// interrupted or empty run, but not when the run could not claim the refresh flag.
        /// </summary>
        internal event Action SynchronizationFinished;

        public WebDriveAutoSynchronizator()
        {
            Trace.LogEnter("WebDriveAutoSynchronizator", "WebDriveAutoSynchronizator");
            CreateSynchronizationThread();
        }

        internal bool IsRunning
        {
            get
            {
                // IsAlive is false for an unstarted or finished thread, so this is false before
                // the first start and after each run.
                return _refreshThread.IsAlive;
            }
        }

        internal bool IsInterrupted { get; private set; }

        internal void StartOrResumeSynchronization()
        {
            Trace.LogEnter("WebDriveAutoSynchronizator", "StartOrResumeSynchronization");
            if (IsRunning)
            {
                return;
            }
            var userSettings = ObjectFactory.GetInstance<WebDriveSettingsController>().Settings;
            if ((userSettings == null) || (!userSettings.APPSETTINGS.GetSettingValue("WebDrive_UseWebDrive", false)))
            {
                return;
            }
            // Reset before each start, so IsInterrupted reflects only the run about to begin.
            IsInterrupted = false;            
            WebDriveThreadParamBase threadParam = new WebDriveThreadParamBase();
            threadParam.ProgressForm = FormManager.I.WLMain;

            // A Thread object cannot be restarted, so a thread that has already run is replaced by
            // a new unstarted one.
            if (_refreshThread.ThreadState != ThreadState.Unstarted)
            {
                CreateSynchronizationThread();
            }

            _refreshThread.Start(threadParam);
        }

        internal void InterruptSynchronizationAndWaitForExitIfRunning(bool showProgressDialog, IProgressCallback progressCallback = null)
        {
            Trace.LogEnter("WebDriveAutoSynchronizator", "InterruptSynchronizationAndWaitForExitIfRunning", "showProgressDialog = {0}", showProgressDialog);
            if (IsRunning)
            {
                if (showProgressDialog)
                {
                    // With a dialog, WebDriveProcess runs
                    // InterruptSynchronizationAndWaitForExitInThread, which labels its progress
                    // form and waits. Without one, the wait runs on the calling thread.
                    new WebDriveProcess().Start(InterruptSynchronizationAndWaitForExitInThread, new WebDriveThreadParamBase(), false, false);
                }
                else
                {
                    if (progressCallback != null)
                    {
                        progressCallback.SetProgressLabel(SpExec.WebDrive.Client.Properties.Resources.StoppingBackgroundSync);
                    }
                    InterruptSynchronizationAndWaitForExit();
                }
            }
        }

        private void InterruptSynchronizationAndWaitForExitInThread(object threadParam)
        {
            WebDriveThreadParamBase webDriveThreadParam = (WebDriveThreadParamBase)threadParam;
            webDriveThreadParam.ProgressForm.Begin();
            webDriveThreadParam.ProgressForm.SetProgressLabel(SpExec.WebDrive.Client.Properties.Resources.StoppingBackgroundSync);
            InterruptSynchronizationAndWaitForExit();
            webDriveThreadParam.ProgressForm.End();
        }

        private void InterruptSynchronizationAndWaitForExit()
        {
            FormManager.I.WLMain.InterruptBackgroundSynchronization();
            // Polls every 100 ms and pumps the message queue with DoEvents, so the calling UI
            // thread keeps handling messages while the worker, which drives a progress form,
            // finishes.
            while (IsRunning)
            {
                Thread.Sleep(100);
                Application.DoEvents();
            }
        }

        private void CreateSynchronizationThread()
        {
            Trace.LogEnter("WebDriveAutoSynchronizator", "CreateSynchronizationThread");
            _refreshThread = new Thread(new ParameterizedThreadStart(this.Synchronize));
            // A background thread does not keep the process alive, and the cultures are copied
            // from the creating thread so localized text on the worker matches it.
            _refreshThread.Priority = ThreadPriority.BelowNormal;
            _refreshThread.Name = "WebDriveBackgroundSyncThread";
            _refreshThread.IsBackground = true;
            _refreshThread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
            _refreshThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
        }

        private void Synchronize(object arg)
        {
            Trace.LogEnter("WebDriveAutoSynchronizator", "Synchronize");
            // If another refresh already holds the flag, the run ends here before the try block,
            // so neither the flag release nor SynchronizationFinished happens.
            if (!FunctionalityController.SetIsRefreshExecutionRunningIfPossible()) {
                return;
            }
            WebDriveThreadParamBase threadParameter = (WebDriveThreadParamBase)arg;
            try
            {
                threadParameter.ProgressForm.Begin();
                RefreshFolderVM vM = new RefreshFolderVM(new Views.RefreshFolderView(threadParameter.ProgressForm, true));
                // A fresh run reloads the folders, and a null list ends the run, with the finally
                // block still executing. A resumed run keeps the list from the interrupted run.
                if (_currentSynchronizingFolderId == Guid.Empty)
                {
                    GetUserFolders(vM);
                    if (_synchronizingFolders == null)
                    {
                        return;
                    }
                }

                var webDriveSettings = ObjectFactory.GetInstance<WebDriveSettingsController>();
                foreach (WebDriveFolder folder in _synchronizingFolders)
                {
                    // On resume, folders before the interrupted one are skipped; reaching it
                    // clears the id, so it and all later folders are refreshed.
                    if (_currentSynchronizingFolderId != Guid.Empty)
                    {
                        if (_currentSynchronizingFolderId != folder.FolderId)
                        {
                            continue;
                        }
                        else
                        {
                            _currentSynchronizingFolderId = Guid.Empty;
                        }
                    }
                    if (folder.FolderType == FolderType.Archive && webDriveSettings.FirstArchiveFolderRefreshCompleted)
                    {
                        if (!webDriveSettings.IsAutoRefreshArchiveFolderEnabled)
                        {
                            continue;
                        }
                        // Archive throttle after the first archive refresh. A count of 0 skips and
                        // becomes 1, and 1 skips and becomes 2. From then on the archive is
                        // refreshed only if three minutes have passed since its last refresh,
                        // which resets the count to 0; otherwise counting and skipping continue.
                        // The archive is thus refreshed at most every third pass and at least
                        // three minutes apart.
                        if (_archiveFolderRefreshCount >= 2 && _archiveFolderLastRefreshDateTimeUtc.AddMinutes(3) <= DateTime.UtcNow)
                        {
                            _archiveFolderRefreshCount = 0;
                        }
                        else
                        {
                            _archiveFolderRefreshCount++;
                            continue;
                        }
                    }
                    RefreshFolderResultWithOperation operationWithResult = vM.RefreshFolder(folder, folder.GetFriendlyName(), _synchronizingFolders[_synchronizingFolders.Length - 1] == folder ? 90 : 60);
                    RefreshFolderResult operationResult = operationWithResult.Result;
                    // The callback gets the result before the interruption check, so a partly
                    // refreshed folder is still reported.
                    if (SynchronizationFinishedForFolder != null)
                    {
                        SynchronizationFinishedForFolder(operationResult.DownloadedFiles, operationResult.DeletedFiles, operationResult.FolderID);
                    }
                    if (operationWithResult.Operation == RefreshFolderOperation.Interrupted)
                    {
                        // Remembering this folder makes the next StartOrResumeSynchronization
                        // refresh it again first; the finally block still releases the flag and
                        // raises SynchronizationFinished.
                        _currentSynchronizingFolderId = folder.FolderId;
                        IsInterrupted = true;
                        return;
                    }
                    if (folder.FolderType == FolderType.Archive)
                    {
                        if (!webDriveSettings.FirstArchiveFolderRefreshCompleted)
                        {
                            webDriveSettings.FirstArchiveFolderRefreshCompleted = true;
                        }
                        // Only archive refreshes that were not interrupted set the time the
                        // throttle measures from.
                        _archiveFolderLastRefreshDateTimeUtc = DateTime.UtcNow;
                    }
                }
            }
            finally
            {
                FunctionalityController.SetIsRefreshExecutionNotRunningIfPossible();
                if (SynchronizationFinished != null)
                {
                    SynchronizationFinished();
                }
                threadParameter.ProgressForm.End();
            }
        }
 
        private void GetUserFolders(RefreshFolderVM vm)
        {
            Trace.LogEnter("WebDriveAutoSynchronizator", "GetUserFolders");
            // A null list from the view model leaves the field null, and Synchronize then ends the
            // run.
            _synchronizingFolders = vm.GetFoldersForBackgroundSynchronization();
            if (_synchronizingFolders != null)
            {
                List<WebDriveFolder> tempList = new List<WebDriveFolder>();
                // Builds the order in tempList: transcription folders go to the front as they are
                // met, and archive folders go to the end. For example, Premium input
                // [NewTranscription, SharedTranscription, WebDrive, Archive] gives [NT], then [ST,
                // NT]. WebDrive is inserted at FindLastIndex 1, giving [ST, WD, NT], and the
                // archive is appended: [ST, WD, NT, Archive].
                foreach (WebDriveFolder checkFolder in _synchronizingFolders)
                {
                    // The switch has no default case, so folder types not listed here are left out
                    // of background synchronization.
                    switch (checkFolder.FolderType)
                    {
                        //webdrive processors are excluded from background synchronization
                        case FolderType.WebDriveProcessor:
                            break;
                        case FolderType.Archive:
                            //archive folder is only sychronized in premium SE
                            if (ApplicationInfo.I.Level == ApplicationLevel.Premium || ApplicationInfo.I.Role == Role.SecretaryExpress)
                            {
                                tempList.Add(checkFolder);
                            }
                            break;
                        //Web Drive New Transcription folder wirr be always the first folder to be sopwn in backround thread
                        case FolderType.WebDriveNewTranscription:
                        case FolderType.SharedTranscription:
                            tempList.Insert(0, checkFolder);
                            break;
                        case FolderType.WebDrive:
                        case FolderType.SharedWrittenReports:
                            // WebDrive folders are kept only at Premium level, and
                            // SharedWrittenReports folders at any level.
                            if (checkFolder.FolderType == FolderType.SharedWrittenReports || ApplicationInfo.I.Level == ApplicationLevel.Premium)
                            {
                                //checkFolder is inserted at the position of the last Shared Transcription, Web Drive New Transcription or WebDrive processor folder, or first if there is none
                                int index = tempList.FindLastIndex(x => x.FolderType == FolderType.WebDriveProcessor || x.FolderType == FolderType.SharedTranscription || x.FolderType == FolderType.WebDriveNewTranscription);
                                tempList.Insert(index < 0 ? 0 : index, checkFolder);
                            }
                            break;
                    }
                }
                // The filtered list replaces the cache; if it is empty, the loop in Synchronize
                // refreshes nothing.
                _synchronizingFolders = tempList.ToArray();
            }
        }
    }
}
