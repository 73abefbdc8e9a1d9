/*
 * Keeps dictations in a DataTable-backed queue guarded by one lock, and recognizes them one at a
 * time on a single background thread. Add, Remove and RequeueRejectedItem change rows under the
 * lock, then go through OnContentChanged, which raises QueueContentChanged and hands the
 * serialized queue to the host to store. Start creates the worker. On each pass the worker takes
 * the oldest Queued row, marks it Recognizing and calls Recognize, which writes the text, updates
 * the dictation's properties and leaves the row Finished, Rejected or Queued again. Stop and Abort
 * set StopType and the abort flag, which the worker loop and the engine's progress callback check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using SpeechRecognitionEngine;
using Zentevik.GALNENIA.SpeechExec.Common.EventHandling;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition.Data;
using Strings = Zentevik.GALNENIA.SpeechExec.Recognition.Resources.Strings;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition
{
    /// <summary>
    /// A queue item was added, changed or removed.
    /// </summary>
    public class QueueItemChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Remove, RequeueRejectedItem and Load pass a null path because they may touch several
        /// rows at once.
        /// </summary>
        public QueueItemChangedEventArgs(string dictationPath) { DictationPath = dictationPath; }

        public string DictationPath { get; private set; }

        /// <summary>Active when an active item was recognised (it leaves the active view).</summary>
        public QueueItemChangeReason QueueItemChangeReason { get; set; }

        /// <summary>The length of the recognised dictation's audio, in bytes.</summary>
        public int DictationLength { get; set; }

        public bool IsEncrypted { get; set; }
    }

    /// <summary>
    /// None is the default on every argument object built here, except the one Recognize raises
    /// after a recognition produced text.
    /// </summary>
    public enum QueueItemChangeReason
    {
        None,
        Active,
    }

    /// <summary>
    /// The recognizer's user profile could not be restored; a fatal one stops the recognition.
    /// </summary>
    public class ProfileRestoreException : Exception
    {
        /// <summary>
        /// The message is kept both as Exception.Message and as LocalizedMessage.
        /// </summary>
        public ProfileRestoreException(string localizedMessage, bool isFatalError) : base(localizedMessage)
        {
            LocalizedMessage = localizedMessage;
            IsFatalError = isFatalError;
        }

        public string LocalizedMessage { get; private set; }

        public bool IsFatalError { get; private set; }
    }

    /// <summary>
    /// The offline recognition queue: dictations wait in the Queue table and, while the queue
    /// runs, are recognized one after the other on a worker thread into a text file beside the
    /// dictation ("name.wav.txt", named as the dictations' documents are), ending Finished or
    /// Rejected with the reason. Events of the worker come on the thread that started the queue.
    /// </summary>
    public sealed partial class QueueManager
    {
        public delegate void QueueContentChangedEventHandler(object sender, QueueItemChangedEventArgs e);
        /// <summary>
        /// The QueueStopping handler returns one of these. Cancel leaves the queue running, Abort
        /// also sets the abort flag, and Wait lets the current item finish.
        /// </summary>
        public delegate OfflineRecognitionQueueStopType StopOfflineQueueDelegate();

        /// <summary>
        /// GetRecognizedTextPath appends this to the full path rather than replacing the extension,
        /// so the dictation's own extension stays in the name.
        /// </summary>
        public const string RecognizedTextExtension = ".txt";

        /// <summary>
        /// Guards the Queue rows, the hand-over of _worker and the StopType reset. Events are
        /// raised after it is released.
        /// </summary>
        private readonly object _lock = new object();
        private readonly DSRecognitionQueue _ds = new DSRecognitionQueue();
        /// <summary>
        /// Cleared in Run's finally block; IsQueueRunning depends on it.
        /// </summary>
        private Thread _worker;
        /// <summary>
        /// Set from the caller's thread by Stop and Abort, and read on the worker inside the
        /// engine's progress callback and by ConversionProgressChanged. Start resets it.
        /// </summary>
        private volatile bool _abortCurrent;
        /// <summary>
        /// Captured by Start. It is null when Start ran on a thread without a context, and then
        /// worker events are raised directly on the worker.
        /// </summary>
        private SynchronizationContext _context;
        /// <summary>
        /// Unlike _worker, this is not cleared when Run ends, so Raise can still tell that it is
        /// executing on the worker during Run's finally block.
        /// </summary>
        private Thread _workerThread;

        public QueueManager()
        {
            // Cancel here means that no stop is requested, which Run's loop needs in order to keep
            // taking items.
            StopType = OfflineRecognitionQueueStopType.Cancel;
        }

        #region Events
        public event QueueContentChangedEventHandler QueueContentChanged;
        public event TemplatedVoidDelegate<OfflineRecognitionQueueState> QueueStateChange;
        public event StopOfflineQueueDelegate QueueStopping;
        public event TemplatedVoidDelegate<ProfileRestoreException> ProfileRestoreFailed;
        public event Action QueueStopped;
        #endregion

        #region Properties
        public DSRecognitionQueue.QueueDataTable Queue => _ds.Queue;

        /// <summary>
        /// Read without the lock; it is true from Start until Run's finally block sets _worker to
        /// null.
        /// </summary>
        public bool IsQueueRunning => _worker != null;

        public OfflineRecognitionQueueStopType StopType { get; private set; }

        /// <summary>The folder the recognised texts are backed up to.</summary>
        public string BackupFolder { get; set; }

        /// <summary>The dictations not yet finished or rejected.</summary>
        public int ActiveCount
        {
            // Deleted rows are skipped because reading a field of a deleted DataRow throws. Every
            // state other than Finished and Rejected is counted.
            get { lock (_lock) { return Queue.Count(r => r.RowState != System.Data.DataRowState.Deleted && r.RecognitionState != OfflineRecognitionState.Finished && r.RecognitionState != OfflineRecognitionState.Rejected); } }
        }

        /// <summary>
        /// Reset by Start and incremented by Recognize. Run reports FinishedWithError when the
        /// rejected count is above zero.
        /// </summary>
        public int NumOfFinishedItemsInCurrentProcess { get; private set; }

        public int NumOfRejectedItemsInCurrentProcess { get; private set; }

        private static RecognitionEngine Engine => RecognitionEngine.Instance;
        #endregion

        #region Queue content
        /// <summary>
        /// Queues the dictation; returns why it was not queued, or null when it was.
        /// </summary>
        public RecognitionItemInformationBase Add(string dictationPath)
        {
            // Checked before the lock, so a missing file is reported without touching the table.
            if (!File.Exists(dictationPath))
            {
                return new RecognitionItemInformationBase(dictationPath, Enums.RejectionCode.REJECTION_DICTATION_NOT_FOUND, string.Format(Strings.QUEUE_DICTATION_NOT_FOUND, dictationPath));
            }
            lock (_lock)
            {
                // Paths are compared case-insensitively, so "C:\A.wav" blocks "c:\a.wav". A path
                // that is only Finished or Rejected does not block, and adding it again creates a
                // second row for it.
                if (Queue.Any(r => string.Equals(r.DictationPath, dictationPath, StringComparison.OrdinalIgnoreCase) && r.RecognitionState != OfflineRecognitionState.Finished && r.RecognitionState != OfflineRecognitionState.Rejected))
                {
                    return new RecognitionItemInformationBase(dictationPath, Enums.RejectionCode.REJECTION_DICTATION_ALREADY_QUEUED, string.Format(Strings.QUEUE_DICTATION_ALREADY_QUEUED, dictationPath));
                }
                var row = (DSRecognitionQueue.QueueRow)Queue.NewRow();
                row.DictationPath = dictationPath;
                row.DictationFileName = Path.GetFileName(dictationPath);
                row.RecognitionState = OfflineRecognitionState.Queued;
                // Run processes Queued rows in order of this value.
                row.DictationCreationTime = File.GetCreationTime(dictationPath);
                // Truncated to the whole second, which is what Find's one-second comparison relies
                // on.
                row.LastStateChangeDate = Now();
                row.Workstation = Environment.MachineName;
                Queue.Rows.Add(row);
                Queue.AcceptChanges();
            }
            // Raised after the lock is released; OnContentChanged also serializes the table, which
            // takes the lock again.
            OnContentChanged(dictationPath);
            return null;
        }

        /// <summary>
        /// Removes the dictations of the view with these paths and state-change dates. With
        /// <paramref name="onlyRemovableStates"/> an item that began recognition meanwhile stays.
        /// </summary>
        public void Remove(List<string> dictationPaths, OfflineRecognitionView view, List<DateTime> lastStateChangeDates, bool onlyRemovableStates)
        {
            // A host that handles removals (with its progress and cloud synchronisation) removes
            // them itself through this method without the flag.
            if (onlyRemovableStates && QueueRemoveStart != null)
            {
                // The rows are left untouched here; the host is expected to call back without the
                // flag.
                QueueRemoveStart(dictationPaths, view, lastStateChangeDates);
                return;
            }
            var removedActive = new List<string>();
            lock (_lock)
            {
                for (int i = 0; i < dictationPaths.Count; i++)
                {
                    // dictationPaths and lastStateChangeDates are matched by index, so entry i of
                    // each describes the same item.
                    DSRecognitionQueue.QueueRow row = Find(dictationPaths[i], lastStateChangeDates[i]);
                    if (row == null || ViewOf(row.RecognitionState) != view)
                    {
                        continue;
                    }
                    // With the flag set, only Queued, Finished and Rejected rows can go. A row the
                    // worker moved to Recognizing after the list was taken now has a different
                    // state and stays.
                    if (onlyRemovableStates && row.RecognitionState != OfflineRecognitionState.Queued && row.RecognitionState != OfflineRecognitionState.Finished && row.RecognitionState != OfflineRecognitionState.Rejected)
                    {
                        continue;
                    }
                    // The host may refuse to remove an active item (its cloud copy could not be synchronised).
                    if (view == OfflineRecognitionView.Active && QueueSingleActiveItemRemoveStart != null && !QueueSingleActiveItemRemoveStart(row.DictationPath))
                    {
                        continue;
                    }
                    if (view == OfflineRecognitionView.Active)
                    {
                        // Collected so that the Finish callbacks run after the lock is released.
                        removedActive.Add(row.DictationPath);
                    }
                    // Delete followed by AcceptChanges removes the row from the table.
                    row.Delete();
                }
                Queue.AcceptChanges();
            }
            removedActive.ForEach(path => QueueSingleActiveItemRemoveFinish?.Invoke(path));
            OnContentChanged(null);
        }

        /// <summary>
        /// Queues the rejected dictations with these paths and state-change dates again.
        /// </summary>
        public void RequeueRejectedItem(string[] dictationPaths, DateTime[] lastChangeDates)
        {
            // Invoked before the lock, with every requested path, including those that will not
            // match below.
            RequeueRejectedItemsStart?.Invoke(dictationPaths);
            lock (_lock)
            {
                for (int i = 0; i < dictationPaths.Length; i++)
                {
                    DSRecognitionQueue.QueueRow row = Find(dictationPaths[i], lastChangeDates[i]);
                    // Once a row is requeued, SetState gives it a new LastStateChangeDate, so a
                    // repeated request with the old date finds nothing.
                    if (row != null && row.RecognitionState == OfflineRecognitionState.Rejected)
                    {
                        // A running worker picks this row up on a later pass, because it looks for
                        // Queued rows each time.
                        SetState(row, OfflineRecognitionState.Queued, string.Empty);
                        row.Progress = 0;
                    }
                }
                Queue.AcceptChanges();
            }
            OnContentChanged(null);
            RequeueRejectedItemsFinish?.Invoke();
        }

        /// <summary>
        /// Shows the recognition progress of the dictation being recognized.
        /// </summary>
        public void ChangeRecognizedItemProgress(int percent)
        {
            lock (_lock)
            {
                // Finds the first row in Recognizing, which is the row Run marked before calling
                // Recognize.
                DSRecognitionQueue.QueueRow row = Queue.FirstOrDefault(r => r.RowState != System.Data.DataRowState.Deleted && r.RecognitionState == OfflineRecognitionState.Recognizing);
                if (row != null)
                {
                    // Clamped to 0 through 100; for example, 130 becomes 100 and -5 becomes 0.
                    row.Progress = Math.Max(0, Math.Min(100, percent));
                    // Only the row is committed and OnContentChanged is not called, so progress
                    // ticks neither raise events nor save the queue.
                    row.AcceptChanges();
                }
            }
        }

        /// <summary>
        /// Returns null when nothing matches. For example, a stored 12:00:05 and a grid value of
        /// 12:00:05.4 differ by 0.4 s and match; 12:00:06 does not.
        /// </summary>
        private DSRecognitionQueue.QueueRow Find(string path, DateTime lastStateChangeDate)
        {
            // The dates come back from the grid's text, so they are compared to the second.
            return Queue.FirstOrDefault(r => r.RowState != System.Data.DataRowState.Deleted
                && string.Equals(r.DictationPath, path, StringComparison.OrdinalIgnoreCase)
                && Math.Abs((r.LastStateChangeDate - lastStateChangeDate).TotalSeconds) < 1);
        }

        /// <summary>
        /// Every state other than Finished and Rejected, including Converting, Canceling and
        /// Synchronizing, belongs to the Active view.
        /// </summary>
        private static OfflineRecognitionView ViewOf(OfflineRecognitionState state)
        {
            return state == OfflineRecognitionState.Finished ? OfflineRecognitionView.Finished
                : state == OfflineRecognitionState.Rejected ? OfflineRecognitionView.Rejected : OfflineRecognitionView.Active;
        }

        private static DateTime Now()
        {
            DateTime now = DateTime.Now;
            // Removes the sub-second ticks; for example, 12:00:05.730 becomes 12:00:05.000.
            return now.AddTicks(-(now.Ticks % TimeSpan.TicksPerSecond));
        }

        /// <summary>
        /// Callers hold _lock and call AcceptChanges afterwards.
        /// </summary>
        private void SetState(DSRecognitionQueue.QueueRow row, OfflineRecognitionState state, string errorMessage)
        {
            row.RecognitionState = state;
            row.ErrorMessage = errorMessage;
            row.LastStateChangeDate = Now();
        }

        private void OnContentChanged(string path)
        {
            Raise(() => QueueContentChanged?.Invoke(this, new QueueItemChangedEventArgs(path)));
            OnSaveQueue();
        }

        private void Raise(Action raise)
        {
            SynchronizationContext context = _context;
            // Only calls made on the worker are posted. Post does not wait, so the worker carries
            // on before the handlers run. Calls from any other thread run inline.
            if (context != null && Thread.CurrentThread == _workerThread)
            {
                context.Post(s => raise(), null);
            }
            else
            {
                raise();
            }
        }
        #endregion

        #region Start and stop
        /// <summary>
        /// Throws when the recognizer does not respond.
        /// </summary>
        public void PingDragon()
        {
            // Start does not call this.
            if (!Engine.Ping())
            {
                throw new RecognitionEngineException(Strings.QUEUE_RECOGNIZER_NOT_RESPONDING);
            }
        }

        public void Start()
        {
            // Both checks run before the lock, so a QueueStartingPreview handler runs on the
            // caller's thread even when the queue is already running.
            if (IsQueueProcessingDenied || IsStartCancelled())
            {
                return;
            }
            lock (_lock)
            {
                if (_worker != null)
                {
                    return;
                }
                // Resets the state of the run: no stop requested, counters at zero and the abort
                // flag cleared.
                StopType = OfflineRecognitionQueueStopType.Cancel;
                NumOfFinishedItemsInCurrentProcess = 0;
                NumOfRejectedItemsInCurrentProcess = 0;
                _abortCurrent = false;
                _context = SynchronizationContext.Current;
                // A background thread does not keep the process alive.
                _worker = _workerThread = new Thread(Run) { IsBackground = true, Name = "OfflineRecognitionQueue" };
            }
            // Raised on the caller's thread before the worker exists as a running thread.
            QueueStateChange?.Invoke(OfflineRecognitionQueueState.Processing);
            _worker.Start();
        }

        /// <summary>
        /// Asks the stop handler whether to abort the recognition in progress, wait for it or
        /// keep the queue running.
        /// </summary>
        public void Stop()
        {
            // Without a handler, the queue stops after the current item.
            OfflineRecognitionQueueStopType stopType = QueueStopping != null ? QueueStopping() : OfflineRecognitionQueueStopType.Wait;
            // When the queue is not running, StopType is left unchanged.
            if (stopType == OfflineRecognitionQueueStopType.Cancel || !IsQueueRunning)
            {
                return;
            }
            // Any value other than Cancel ends Run's loop before it takes the next item.
            StopType = stopType;
            if (stopType == OfflineRecognitionQueueStopType.Abort)
            {
                // The progress callback then returns false to the engine, and
                // ConversionProgressChanged reports cancel to the host.
                _abortCurrent = true;
                QueueStateChange?.Invoke(OfflineRecognitionQueueState.Aborting);
            }
        }

        public void Abort()
        {
            // No handler is asked and no Aborting state is raised. DeInitialize calls this before
            // it saves the queue.
            StopType = OfflineRecognitionQueueStopType.Abort;
            _abortCurrent = true;
            Thread worker = _worker;
            // Waits at most 10 seconds for the worker to end, then returns either way.
            worker?.Join(10000);
        }

        private void Run()
        {
            // Stays Idle when the loop ends because no Queued row is left, or after a Wait stop
            // with no rejections.
            OfflineRecognitionQueueState endState = OfflineRecognitionQueueState.Idle;
            try
            {
                while (StopType == OfflineRecognitionQueueStopType.Cancel)
                {
                    DSRecognitionQueue.QueueRow row;
                    lock (_lock)
                    {
                        // Oldest creation time first; OrderBy is stable, so rows with equal times
                        // keep their table order.
                        row = Queue.Where(r => r.RowState != System.Data.DataRowState.Deleted && r.RecognitionState == OfflineRecognitionState.Queued)
                                   .OrderBy(r => r.DictationCreationTime).FirstOrDefault();
                        if (row == null)
                        {
                            break;
                        }
                        // Marked under the lock so that ChangeRecognizedItemProgress finds this
                        // row.
                        SetState(row, OfflineRecognitionState.Recognizing, string.Empty);
                        row.Progress = 0;
                        row.AcceptChanges();
                    }
                    OnContentChanged(row.DictationPath);
                    if (!Recognize(row))
                    {
                        // If the recognizer still answers, the run counts as aborted; if it does
                        // not, the recognizer is taken to have crashed.
                        endState = Engine.Ping() ? OfflineRecognitionQueueState.Aborted : OfflineRecognitionQueueState.DragonCrashed;
                        break;
                    }
                }
                // For example, three finished items and one rejected item give FinishedWithError.
                if (endState == OfflineRecognitionQueueState.Idle && NumOfRejectedItemsInCurrentProcess > 0)
                {
                    endState = OfflineRecognitionQueueState.FinishedWithError;
                }
                // Checked after the rejection check, so an aborted run that also rejected items
                // reports FinishedWithError.
                if (endState == OfflineRecognitionQueueState.Idle && StopType == OfflineRecognitionQueueStopType.Abort)
                {
                    endState = OfflineRecognitionQueueState.Aborted;
                }
            }
            finally
            {
                // Runs even when Recognize throws, so Start can create a new worker afterwards.
                lock (_lock)
                {
                    _worker = null;
                    StopType = OfflineRecognitionQueueStopType.Cancel;
                }
                // Posted to the starting thread; the state change is raised before QueueStopped.
                Raise(() =>
                {
                    QueueStateChange?.Invoke(endState);
                    QueueStopped?.Invoke();
                });
            }
        }

        /// <summary>
        /// Recognizes the dictation; false when it was aborted or the recognizer stopped
        /// answering (the dictation is queued again).
        /// </summary>
        private bool Recognize(DSRecognitionQueue.QueueRow row)
        {
            // Uses the host's specific profile only when the flag is set and a profile is given;
            // otherwise it uses the engine's current user.
            string profile = IsUseSpecificDragonProfileForOfflineRecognition && UsedDragonProfile != null ? UsedDragonProfile.Name : Engine.CurrentUser;
            string text = null, error = null;
            try
            {
                if (!Engine.ProfileExists(profile))
                {
                    // Caught below, so a missing profile rejects this item and the queue moves on.
                    throw new RecognitionEngineException(string.Format(Strings.QUEUE_PROFILE_NOT_FOUND, profile));
                }
                // The host may split the spoken instructions off; then only the dictation part is recognised.
                var separation = new SpokenInstructionSeparationEventArgs(row.DictationPath);
                RequestSpokenInstructionsSeparation?.Invoke(this, separation);
                // When the host reports that only spoken instructions were present, the text is
                // empty and the engine is not called. When the host supplied a temp file, that
                // file is recognized instead of the dictation.
                text = separation.IsDictationLengthNullAfterSeparation ? string.Empty : Engine.Recognize(profile, separation.TempDictationFilePath ?? row.DictationPath, percent =>
                {
                    ChangeRecognizedItemProgress(percent);
                    // Returning false asks the engine to stop.
                    return !_abortCurrent;
                });
                // With null text, nothing is written and the row is returned to Queued below.
                if (text != null)
                {
                    // Overwrites any text left by an earlier recognition of the same dictation.
                    File.WriteAllText(GetRecognizedTextPath(row.DictationPath), text);
                    // The recognised text becomes the dictation's document, in the state the host chose.
                    if (DictPropControl != null && GetDictStateAfterRecognition != null)
                    {
                        DictController.IDictationProperty dictation = DictPropControl.GetDictationProperty(row.DictationPath);
                        dictation.State = GetDictStateAfterRecognition();
                        dictation.MainDocumentFileName = Path.GetFileName(GetRecognizedTextPath(row.DictationPath));
                        dictation.SaveDictationProperties();
                    }
                    // A cloud dictation goes back to the server after the host's wait (an aborted wait skips it).
                    if (IsSpeechLiveDictation != null && IsSpeechLiveDictation(row.DictationPath) && DelaySpeechLiveSynchronization() && !SynchronizeSpeechLiveDictation(row.DictationPath))
                    {
                        // The text file and properties are already written, but the row still ends
                        // Rejected with this reason.
                        error = Resources.RecognitionErrorStrings.OFFLINE_RECOGNITION_REJECT_REASON_WEBDRIVE_UPLOAD_FAILED;
                    }
                }
            }
            catch (Exception ex) when (ex is RecognitionEngineException || ex is IOException || ex is UnauthorizedAccessException)
            {
                // Exceptions of other types leave Recognize; Run's finally block still clears the
                // worker and raises the end state.
                error = ex.Message;
            }
            // Pinged after the attempt so that a recognizer that died during it puts the row back
            // in the queue.
            bool alive = Engine.Ping();
            lock (_lock)
            {
                // && binds tighter than ||. A row goes back to Queued when there is neither text
                // nor error, or when the recognizer is gone, even if text was written.
                if (text == null && error == null || !alive)
                {
                    SetState(row, OfflineRecognitionState.Queued, string.Empty);
                }
                else if (error != null)
                {
                    SetState(row, OfflineRecognitionState.Rejected, error);
                    NumOfRejectedItemsInCurrentProcess++;
                }
                else
                {
                    SetState(row, OfflineRecognitionState.Finished, string.Empty);
                    row.Progress = 100;
                    NumOfFinishedItemsInCurrentProcess++;
                }
                row.AcceptChanges();
            }
            // Raised for every item that got text while the recognizer answers, including one
            // rejected for a failed upload.
            if (text != null && alive)
            {
                // The dictation file's size in bytes, cast to int.
                var args = new QueueItemChangedEventArgs(row.DictationPath) { QueueItemChangeReason = QueueItemChangeReason.Active, DictationLength = (int)new FileInfo(row.DictationPath).Length };
                Raise(() => QueueContentChanged?.Invoke(this, args));
            }
            OnContentChanged(row.DictationPath);
            // False stops Run's loop. That happens when the recognizer is gone, or when the
            // attempt yielded neither text nor an error, as after an abort.
            return alive && (text != null || error != null);
        }
        #endregion
    }
}
