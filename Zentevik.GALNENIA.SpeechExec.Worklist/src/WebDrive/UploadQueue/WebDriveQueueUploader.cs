using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SpExec.WebDrive.Client;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.Controllers;
using SpExec.WebDrive.Client.ViewModels.MultipleDictationOperations;
using SpExec.WebDrive.LocalCache.Exceptions;
using SpExec.WebDrive.LocalCache.Interfaces;
using SpExec.WebDrive.LocalCache.Model;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Panels.UploadQueue;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.Views;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.UploadQueue
{
    /// <summary>
    /// Uploads the queued cloud dictations in the background. The queue itself is kept by the
    /// local cache repository handed to Initialize; before that there is no queue.
    /// </summary>
    internal class WebDriveQueueUploader
    {
        /// <summary>
        /// The single instance, reached through I.
        /// </summary>
        private static readonly WebDriveQueueUploader _instance = new WebDriveQueueUploader();
        private ILocalCacheRepository _localCacheRepository;
        private Thread _uploadThread;
        private volatile bool _cancelRequested;
        private readonly DSUploadQueue _uploadQueue = new DSUploadQueue();

        internal static WebDriveQueueUploader I
        {
            get { return _instance; }
        }

        internal bool IsRunningAndHasItems
        {
            // This checks only that the thread is alive. The thread ends once no Waiting row is
            // left or the upload is cancelled.
            get { return _uploadThread != null && _uploadThread.IsAlive; }
        }

        /// <summary>The queue as the upload thread last read it, with each row's upload state.</summary>
        internal QueuedItemInfo[] QueuedItems
        {
            get
            {
                // The upload thread and the UI both change the rows, so every read and write of
                // the table holds this lock.
                lock (_uploadQueue)
                {
                    return _uploadQueue.UploadQueue.Rows.Cast<DSUploadQueue.UploadQueueRow>().Select(row => new QueuedItemInfo(row)).ToArray();
                }
            }
        }

        /// <summary>The pane that shows the upload; set by the main window, else none is shown.</summary>
        internal UploadQueuePanel Panel { get; set; }

        internal void Initialize(ILocalCacheRepository localCacheRepository)
        {
            Trace.LogEnter("WebDriveQueueUploader", "Initialize");
            // Unhooking the previous repository keeps its additions from restarting uploads
            // against the new one. Passing null leaves no queue.
            if (_localCacheRepository != null)
            {
                _localCacheRepository.UploadQueueItemAdded -= OnUploadQueueItemAdded;
            }
            _localCacheRepository = localCacheRepository;
            lock (_uploadQueue)
            {
                // Rows listed for the previous repository no longer apply.
                _uploadQueue.UploadQueue.Clear();
            }
            if (_localCacheRepository != null)
            {
                // Dictations the cloud operations queue are uploaded as they arrive.
                _localCacheRepository.UploadQueueItemAdded += OnUploadQueueItemAdded;
            }
        }

        private void OnUploadQueueItemAdded(CacheItemInfoToUpload item)
        {
            RestartUploadQueueIfNeeded();
        }

        /// <summary>
        /// Starts the upload thread when it is not running, the client is connected and the
        /// queue of the account holds dictations.
        /// </summary>
        internal void RestartUploadQueueIfNeeded()
        {
            Trace.LogEnter("WebDriveQueueUploader", "RestartUploadQueueIfNeeded");
            // Checking and starting under one lock keeps two callers from starting two threads.
            lock (this)
            {
                // The cheap checks come first. ReadQueue comes last because it queries the
                // repository and also refreshes the rows.
                if (_localCacheRepository == null || IsRunningAndHasItems || ObjectFactory.GetInstance<ConnectionManager>().IsOffline
                    || ReadQueue().Length == 0)
                {
                    return;
                }
                // Clears a cancel left over from an earlier run; otherwise the new thread would
                // exit at once.
                _cancelRequested = false;
                // A restarted queue tries the dictations in conflict again.
                lock (_uploadQueue)
                {
                    foreach (var row in _uploadQueue.UploadQueue.Rows.Cast<DSUploadQueue.UploadQueueRow>().Where(r => r.State == (int)UploadState.InConflict))
                    {
                        row.State = (int)UploadState.Waiting;
                    }
                }
                _uploadThread = new Thread(Upload);
                _uploadThread.Name = "WebDriveUploadQueueThread";
                // As a background thread it does not keep the process alive on exit.
                _uploadThread.IsBackground = true;
                _uploadThread.Priority = ThreadPriority.BelowNormal;
                // The user's culture is passed on so texts produced on the upload thread use the
                // same language.
                _uploadThread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
                _uploadThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
                _uploadThread.Start();
            }
        }

        internal void AddDictationToQueue(string dictationFilePath)
        {
            Trace.LogEnter("WebDriveQueueUploader", "AddDictationToQueue", "{0}", dictationFilePath);
            if (_localCacheRepository == null)
            {
                return;
            }
            // Guid.Empty means no settings, a path outside the cloud drive, or a dictation not in
            // the cache; then nothing is queued.
            Guid dictationId = GetDictationId(dictationFilePath);
            if (dictationId != Guid.Empty)
            {
                _localCacheRepository.AddCacheItemOfDictationToUploadQueue(dictationId, AccountName, DateTime.UtcNow, 0, null);
                RestartUploadQueueIfNeeded();
            }
        }

        /// <summary>
        /// Without a queue (no cloud account initialised) no dictation is in it.
        /// </summary>
        internal DequeueResult DequeueDictationIfInQueue(string dictationFilePath)
        {
            Trace.LogEnter("WebDriveQueueUploader", "DequeueDictationIfInQueue", "{0}", dictationFilePath);
            if (_localCacheRepository == null)
            {
                return DequeueResult.NotInQueue;
            }
            Guid dictationId = GetDictationId(dictationFilePath);
            if (dictationId == Guid.Empty)
            {
                return DequeueResult.NotInQueue;
            }
            lock (_uploadQueue)
            {
                // The row state set by the upload thread is checked first. Waiting, or no row at
                // all, falls through to the repository's own state.
                var row = _uploadQueue.UploadQueue.Rows.Cast<DSUploadQueue.UploadQueueRow>().FirstOrDefault(r => r.DictationId == dictationId);
                if (row != null)
                {
                    switch ((UploadState)row.State)
                    {
                        case UploadState.Uploading:
                            return DequeueResult.CannotDequeueIsUploading;
                        case UploadState.Uploaded:
                            return DequeueResult.CannotDequeueIsUploaded;
                        case UploadState.InConflict:
                            return DequeueResult.CannotDequeueIsInConflictState;
                    }
                }
                var cacheItem = CreateCacheItemInfo(dictationFilePath, dictationId);
                switch (_localCacheRepository.GetCacheItemStateInUploadQueue(cacheItem))
                {
                    case CacheItemStateInUploadQueue.NotInUploadQueue:
                        return DequeueResult.NotInQueue;
                    case CacheItemStateInUploadQueue.ExistsOnServer:
                        return DequeueResult.ExistsOnServer;
                }
                // Removing from both the repository and the table keeps the pane from listing the
                // dictation again.
                _localCacheRepository.RemoveCacheItemOfDictationFromUploadQueue(dictationId);
                if (row != null)
                {
                    _uploadQueue.UploadQueue.Rows.Remove(row);
                }
                return DequeueResult.Dequeued;
            }
        }

        /// <summary>
        /// True when the caller may go on: nothing is uploading, or the upload was cancelled.
        /// </summary>
        internal bool CancelUploadAndWaitForExit(UploadQueueCancelOption cancelOption)
        {
            Trace.LogEnter("WebDriveQueueUploader", "CancelUploadAndWaitForExit", "{0}", cancelOption);
            // When nothing runs, the caller may go on without being asked.
            if (!IsRunningAndHasItems)
            {
                return true;
            }
            if (cancelOption != UploadQueueCancelOption.DoNotShowWarning)
            {
                // Yes is the default only for ShowWarningWithYesAsDefault; otherwise No is.
                MessageBoxDefaultButton defaultButton = cancelOption == UploadQueueCancelOption.ShowWarningWithYesAsDefault ? MessageBoxDefaultButton.Button1 : MessageBoxDefaultButton.Button2;
                if (FormManager.MsgBox(WLStrings.MESSAGE_CONFIRM_CANCEL_UPLOAD_QUEUE, WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning, defaultButton) != DialogResult.Yes)
                {
                    return false;
                }
            }
            // The dictation being uploaded is finished; the thread ends before the next one.
            _cancelRequested = true;
            Thread uploadThread = _uploadThread;
            while (uploadThread != null && uploadThread.IsAlive)
            {
                Thread.Sleep(100);
                // There is no timeout: this waits as long as the current upload takes. DoEvents
                // keeps the UI responsive meanwhile, so other UI events can run in between.
                Application.DoEvents();
            }
            return true;
        }

        private void Upload()
        {
            Trace.LogEnter("WebDriveQueueUploader", "Upload");
            // Errors of the upload go to the pane, never into message boxes (a pane of its own
            // while the main window gave none).
            UploadQueuePanel panel = Panel ?? new UploadQueuePanel();
            UploadQueueView view = new UploadQueueView(panel);
            // Conflict info and an abort from an earlier run are reset; an abort left set would
            // stop this run before its first dictation.
            view.ClearConflictInfo();
            view.ResetIsAborting();
            try
            {
                CacheItemInfoToUpload item;
                // Each pass reads the queue again, so items added or dequeued meanwhile are seen.
                // In-conflict items are skipped until a restart sets them back to Waiting.
                while (!_cancelRequested && !panel.IsAborting
                       && (item = ReadQueue().FirstOrDefault(i => StateOf(i.CacheItemInfo.DictationId) == UploadState.Waiting)) != null)
                {
                    var cacheItem = item.CacheItemInfo;
                    string dictationFilePath = GetLocalFilePath(cacheItem);
                    // Marking the item Uploading first makes Dequeue refuse it and keeps ReadQueue
                    // from dropping its row.
                    SetState(cacheItem.DictationId, UploadState.Uploading);
                    view.SetDictationFileSpec(dictationFilePath);
                    string audioFilePath = ObjectFactory.GetInstance<WebDriveUtility>().GetAudioFileNameForDictation(dictationFilePath);
                    panel.SetProgressLabel(Path.GetFileName(audioFilePath));
                    bool uploaded = false;
                    try
                    {
                        // An exception counts as a failed upload and leaves the item in conflict.
                        uploaded = new CommonDictationUploadVM(view, GetWebDriveFileTypes.Dictation).UploadChangedDictation(audioFilePath, true);
                    }
                    catch (Exception ex)
                    {
                        Trace.LogError(ex);
                        view.HandleException(ex);
                    }
                    if (uploaded)
                    {
                        // The item leaves the repository queue before it is marked Uploaded, so
                        // the next ReadQueue drops its row.
                        _localCacheRepository.RemoveCacheItemOfDictationFromUploadQueue(cacheItem.DictationId);
                        SetState(cacheItem.DictationId, UploadState.Uploaded);
                    }
                    else
                    {
                        // The dictation stays queued; the pane shows the conflict.
                        SetState(cacheItem.DictationId, UploadState.InConflict);
                    }
                }
            }
            finally
            {
                // This runs even when an exception outside the inner try ends the thread.
                view.ClearCurrentUploadInfo();
                panel.SetProgressLabel("");
            }
        }

        /// <summary>The account's queue, highest priority first and then in queued order; the rows follow it.</summary>
        private CacheItemInfoToUpload[] ReadQueue()
        {
            var settings = ObjectFactory.GetInstance<WebDriveSettingsController>().Settings;
            if (settings == null)
            {
                // Without settings the queue reads as empty, so RestartUploadQueueIfNeeded starts
                // nothing.
                return new CacheItemInfoToUpload[0];
            }
            // Example: items with priorities 0, 1, 1 come out with the two priority-1 items first,
            // the earlier QueuedTime of the two leading, then the priority-0 item.
            var queue = _localCacheRepository.GetUploadQueueContent(SubscriptionId, AccountName, null)
                            .OrderByDescending(i => i.Priority).ThenBy(i => i.QueuedTime).ToArray();
            lock (_uploadQueue)
            {
                var table = _uploadQueue.UploadQueue;
                // A dictation gone from the queue leaves the rows unless it is uploading; one queued
                // again after its upload waits again.
                foreach (var row in table.Rows.Cast<DSUploadQueue.UploadQueueRow>().ToArray())
                {
                    bool queued = queue.Any(i => i.CacheItemInfo.DictationId == row.DictationId);
                    if (!queued && row.State != (int)UploadState.Uploading)
                    {
                        table.Rows.Remove(row);
                    }
                    else if (queued && row.State == (int)UploadState.Uploaded)
                    {
                        row.State = (int)UploadState.Waiting;
                    }
                }
                // New queue entries are appended as Waiting rows, so table order need not match
                // queue order.
                foreach (var item in queue.Where(i => !table.Rows.Cast<DSUploadQueue.UploadQueueRow>().Any(r => r.DictationId == i.CacheItemInfo.DictationId)))
                {
                    var row = (DSUploadQueue.UploadQueueRow)table.NewRow();
                    row.DictationId = item.CacheItemInfo.DictationId;
                    row.State = (int)UploadState.Waiting;
                    row.Filename = item.CacheItemInfo.FileName;
                    row.Hierarchy = item.CacheItemInfo.Hierarchy;
                    row.WebFolderId = item.CacheItemInfo.WebDriveFolderId;
                    table.Rows.Add(row);
                }
            }
            return queue;
        }

        private UploadState StateOf(Guid dictationId)
        {
            lock (_uploadQueue)
            {
                var row = _uploadQueue.UploadQueue.Rows.Cast<DSUploadQueue.UploadQueueRow>().FirstOrDefault(r => r.DictationId == dictationId);
                // A dictation without a row counts as Waiting.
                return row == null ? UploadState.Waiting : (UploadState)row.State;
            }
        }

        private void SetState(Guid dictationId, UploadState state)
        {
            lock (_uploadQueue)
            {
                // Every row with this id is updated, duplicates included.
                foreach (var row in _uploadQueue.UploadQueue.Rows.Cast<DSUploadQueue.UploadQueueRow>().Where(r => r.DictationId == dictationId))
                {
                    row.State = (int)state;
                }
            }
        }

        private static int SubscriptionId
        {
            // Gives -1 when the setting is absent. Settings must not be null here; the callers
            // check that first.
            get { return ObjectFactory.GetInstance<WebDriveSettingsController>().Settings.APPSETTINGS.GetSettingValue("WebDrive_SubscriptionId", -1); }
        }

        private static string AccountName
        {
            // Gives "" when the setting is absent.
            get { return ObjectFactory.GetInstance<WebDriveSettingsController>().Settings.APPSETTINGS.GetSettingValue("WebDrive_AccountName", ""); }
        }

        /// <summary>The cache item of the dictation's information file (the queue is keyed by it).</summary>
        private static CacheItemInfo CreateCacheItemInfo(string dictationFilePath, Guid dictationId)
        {
            var utility = ObjectFactory.GetInstance<WebDriveUtility>();
            Guid webFolderId = utility.GetWebfolderId(dictationFilePath);
            // The queue is keyed by the dictation's XML information file, not by its audio file.
            string xmlFilePath = utility.GetXMLFileNameForDictation(dictationFilePath);
            return new CacheItemInfo(dictationId, Path.GetFileName(xmlFilePath),
                utility.ConstructSubfolderHierarchy(SubscriptionId, webFolderId, xmlFilePath), webFolderId, SubscriptionId);
        }

        private Guid GetDictationId(string dictationFilePath)
        {
            if (ObjectFactory.GetInstance<WebDriveSettingsController>().Settings == null
                || !ObjectFactory.GetInstance<WebDriveUtility>().IsWebDrivePath(dictationFilePath))
            {
                return Guid.Empty;
            }
            try
            {
                // The id is not known yet; finding it is the point of this lookup.
                return _localCacheRepository.GetDictationIdOfCacheItem(CreateCacheItemInfo(dictationFilePath, Guid.Empty));
            }
            catch (CacheItemNotFoundException)
            {
                return Guid.Empty;
            }
        }

        private static string GetLocalFilePath(CacheItemInfo cacheItem)
        {
            string folder = ObjectFactory.GetInstance<WebDriveUtility>().GetLocalPathForWebfolderId(cacheItem.SubscriptionId, cacheItem.WebDriveFolderId);
            // Empty segments are dropped, so a null hierarchy or doubled backslashes still
            // combine. Example: folder C:\Cache, hierarchy "A\B\" and file "x.xml" give
            // C:\Cache\A\B\x.xml.
            return Path.Combine(Path.Combine(new[] { folder }.Concat((cacheItem.Hierarchy ?? "").Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries)).ToArray()), cacheItem.FileName);
        }
    }
}
