using System;
using System.Threading;
using SpExec.WebDrive.LocalCache.Interfaces;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.UploadQueue
{
    /// <summary>
    /// Uploads the queued cloud dictations in the background. The queue itself is kept by the
    /// local cache repository handed to Initialize; before that there is no queue.
    /// </summary>
    internal class WebDriveQueueUploader
    {
        private static readonly WebDriveQueueUploader _instance = new WebDriveQueueUploader();
        private ILocalCacheRepository _localCacheRepository;
        private Thread _uploadThread;

        internal static WebDriveQueueUploader I
        {
            get { return _instance; }
        }

        internal bool IsRunningAndHasItems
        {
            get { return _uploadThread != null && _uploadThread.IsAlive; }
        }

        internal void Initialize(ILocalCacheRepository localCacheRepository)
        {
            Trace.LogEnter("WebDriveQueueUploader", "Initialize");
            _localCacheRepository = localCacheRepository;
        }

        internal void RestartUploadQueueIfNeeded()
        {
            Trace.LogEnter("WebDriveQueueUploader", "RestartUploadQueueIfNeeded");
            throw new NotImplementedException("W17: the cloud upload is not joined yet.");
        }

        internal void AddDictationToQueue(string dictationFilePath)
        {
            Trace.LogEnter("WebDriveQueueUploader", "AddDictationToQueue", "{0}", dictationFilePath);
            throw new NotImplementedException("W17: the cloud upload is not joined yet.");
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
            throw new NotImplementedException("W17: the cloud upload is not joined yet.");
        }

        /// <summary>
        /// True when the caller may go on: nothing is uploading, or the upload was cancelled.
        /// </summary>
        internal bool CancelUploadAndWaitForExit(UploadQueueCancelOption cancelOption)
        {
            Trace.LogEnter("WebDriveQueueUploader", "CancelUploadAndWaitForExit", "{0}", cancelOption);
            if (!IsRunningAndHasItems)
            {
                return true;
            }
            throw new NotImplementedException("W17: the cloud upload is not joined yet.");
        }
    }
}
