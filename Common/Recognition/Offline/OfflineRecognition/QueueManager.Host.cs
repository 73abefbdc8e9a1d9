using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Zentevik.GALNENIA.SpeechExec.Common.EventHandling;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition.Data;
using Zentevik.GALNENIA.SpeechExec.Shared;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition
{
    public delegate void OfflineConversionStartEventHandler(string dictationFilePath, WAVEFORMATEX targetFormat, TemplatedVoidDelegate<Exception> errorCallback);

    /// <summary>
    /// What the queue's host (the Worklist) sets and handles: the profile to use, the state and
    /// document a recognised dictation gets, the saved queue content, and its say before the
    /// queue starts, removes or requeues items.
    /// </summary>
    public sealed partial class QueueManager
    {
        /// <summary>Reads and writes the properties of the queued dictations.</summary>
        public DictationPropertyController DictPropControl { get; set; }

        /// <summary>Raised with the queue content (XML) whenever it changed, to be stored.</summary>
        public event TemplatedVoidDelegate<string> SaveQueue;

        /// <summary>Raised before the queue starts; a handler may cancel the start.</summary>
        public event TemplatedVoidDelegate<CancelEventArgs> QueueStartingPreview;

        public event Action<List<string>, OfflineRecognitionView, List<DateTime>> QueueRemoveStart;

        public event Func<string, bool> QueueSingleActiveItemRemoveStart;

        public event Func<string, bool> QueueSingleActiveItemRemoveFinish;

        public event TemplatedVoidDelegate<string[]> RequeueRejectedItemsStart;

        public event Action RequeueRejectedItemsFinish;

        public event OfflineConversionStartEventHandler OfflineConversionStart;

        public event EventHandler<SpokenInstructionSeparationEventArgs> RequestSpokenInstructionsSeparation;

        /// <summary>With it set, the profile in UsedDragonProfile recognises the queue.</summary>
        public bool IsUseSpecificDragonProfileForOfflineRecognition { get; set; }

        public DragonProfile UsedDragonProfile { get; set; }

        public string DragonProfileFolderPath { get; set; }

        /// <summary>While set, the queue does not start (another SR action holds the engine).</summary>
        public bool IsQueueProcessingDenied { get; set; }

        public Func<enDictationState> GetDictStateAfterRecognition { get; set; }

        public Func<RecognizedDocumentFormat> GetTargetDocumentFormat { get; set; }

        /// <summary>Waits before a cloud dictation is synchronised; false when the wait was aborted.</summary>
        public Func<bool> DelaySpeechLiveSynchronization { get; set; }

        /// <summary>Tells whether the dictation lives in a cloud folder.</summary>
        public Func<string, bool> IsSpeechLiveDictation { get; set; }

        /// <summary>Uploads the recognised cloud dictation to the server; false when that failed.</summary>
        public Func<string, bool> SynchronizeSpeechLiveDictation { get; set; }

        /// <summary>The recognised text of a dictation is kept beside it.</summary>
        public static string GetRecognizedTextPath(string dictationPath)
        {
            return dictationPath + RecognizedTextExtension;
        }

        /// <summary>Restores the queue from content that SaveQueue handed out.</summary>
        public void Load(string queueContent)
        {
            if (string.IsNullOrEmpty(queueContent))
            {
                return;
            }
            var loaded = new DSRecognitionQueue();
            using (var reader = new StringReader(queueContent))
            {
                loaded.ReadXml(reader);
            }
            lock (_lock)
            {
                Queue.Clear();
                Queue.Merge(loaded.Queue);
                Queue.AcceptChanges();
            }
            Raise(() => QueueContentChanged?.Invoke(this, new QueueItemChangedEventArgs(null)));
        }

        /// <summary>Stops a running queue and hands out the content to be stored.</summary>
        public void DeInitialize()
        {
            if (IsQueueRunning)
            {
                Abort();
            }
            OnSaveQueue();
        }

        public void Remove(List<string> dictationPaths, OfflineRecognitionView view)
        {
            lock (_lock)
            {
                foreach (string path in dictationPaths)
                {
                    foreach (DSRecognitionQueue.QueueRow row in Queue.Select())
                    {
                        if (string.Equals(row.DictationPath, path, StringComparison.OrdinalIgnoreCase) && ViewOf(row.RecognitionState) == view)
                        {
                            row.Delete();
                        }
                    }
                }
                Queue.AcceptChanges();
            }
            OnContentChanged(null);
        }

        /// <summary>While set, the dictation being recognised is converted for the engine by the host.</summary>
        public bool IsConverting { get; private set; }

        /// <summary>Shows the conversion progress on the item being recognised; an abort cancels the conversion.</summary>
        public void ConversionProgressChanged(int progress, ref bool isCancel)
        {
            IsConverting = true;
            ChangeRecognizedItemProgress(progress);
            isCancel = isCancel || _abortCurrent;
        }

        public void ConversionFinished()
        {
            IsConverting = false;
            ChangeRecognizedItemProgress(0);
        }

        private bool IsStartCancelled()
        {
            var e = new CancelEventArgs();
            QueueStartingPreview?.Invoke(e);
            return e.Cancel;
        }

        private void OnSaveQueue()
        {
            string content;
            lock (_lock)
            {
                using (var writer = new StringWriter())
                {
                    Queue.DataSet.WriteXml(writer);
                    content = writer.ToString();
                }
            }
            Raise(() => SaveQueue?.Invoke(content));
        }
    }
}
