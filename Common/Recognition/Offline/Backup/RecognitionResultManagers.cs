/*
 * Keeps a copy of each recognised text outside its dictation's folder and removes the copy again.
 * Both managers subscribe to the same QueueManager.QueueContentChanged event in their constructors
 * and unsubscribe only in Deinitialize, so they keep reacting until that is called. On a change,
 * the backup manager copies the existing result file into the backup folder, overwriting an older
 * copy. The cleanup manager deletes that copy once no undeleted queue row has the dictation's
 * path. Both compute the copy's path the same way, and the factory hands the backup manager to the
 * cleanup manager so that both use one folder.
 */
using System.IO;
using System.Linq;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Backup
{
    /// <summary>
    /// Copies each recognised text of the queue into the backup folder, so a result survives
    /// when its dictation is lost.
    /// </summary>
    public class RecognitionResultBackupManager
    {
        private readonly QueueManager _queueManager;

        public RecognitionResultBackupManager(QueueManager queueManager)
        {
            _queueManager = queueManager;
            _queueManager.QueueContentChanged += OnQueueContentChanged;
        }

        /// <summary>The queue's backup folder; no copies while it is empty.</summary>
        public string BackupFolder => _queueManager.BackupFolder;

        /// <summary>
        /// Keeps only the file name of the result path, so copies land flat in the backup folder
        /// whatever folder the dictation is in. Results whose text files share a name share one
        /// backup path.
        /// </summary>
        internal static string GetBackupFilePath(string backupFolder, string dictationPath)
        {
            return Path.Combine(backupFolder, Path.GetFileName(QueueManager.GetRecognizedTextPath(dictationPath)));
        }

        private void OnQueueContentChanged(object sender, QueueItemChangedEventArgs e)
        {
            // The handler runs for every queue change, not only for finished recognitions. Whether
            // there is anything to copy is decided by the existence check below.
            if (string.IsNullOrEmpty(BackupFolder) || string.IsNullOrEmpty(e.DictationPath))
            {
                return;
            }
            string resultPath = QueueManager.GetRecognizedTextPath(e.DictationPath);
            if (File.Exists(resultPath))
            {
                // CreateDirectory does nothing when the folder already exists, so it can run on
                // every change.
                Directory.CreateDirectory(BackupFolder);
                // Overwrite is on, so each later change of the same dictation replaces the copy
                // with the current result.
                File.Copy(resultPath, GetBackupFilePath(BackupFolder, e.DictationPath), true);
            }
        }

        public void Deinitialize()
        {
            _queueManager.QueueContentChanged -= OnQueueContentChanged;
        }
    }

    /// <summary>
    /// Deletes the backup copy of a result once its dictation has left the queue.
    /// </summary>
    public class RecognitionResultCleanupManager
    {
        private readonly QueueManager _queueManager;
        private readonly RecognitionResultBackupManager _backupManager;

        public RecognitionResultCleanupManager(QueueManager queueManager, RecognitionResultBackupManager backupManager)
        {
            _queueManager = queueManager;
            _backupManager = backupManager;
            _queueManager.QueueContentChanged += OnQueueContentChanged;
        }

        private void OnQueueContentChanged(object sender, QueueItemChangedEventArgs e)
        {
            // RowState is tested first because reading DictationPath from a Deleted row throws. A
            // row marked Deleted but not yet accepted already counts as gone. Paths compare
            // ignoring case.
            if (string.IsNullOrEmpty(_backupManager.BackupFolder) || string.IsNullOrEmpty(e.DictationPath) ||
                _queueManager.Queue.Any(r => r.RowState != System.Data.DataRowState.Deleted && string.Equals(r.DictationPath, e.DictationPath, System.StringComparison.OrdinalIgnoreCase)))
            {
                return;
            }
            string backupPath = RecognitionResultBackupManager.GetBackupFilePath(_backupManager.BackupFolder, e.DictationPath);
            if (File.Exists(backupPath))
            {
                File.Delete(backupPath);
            }
        }

        public void Deinitialize()
        {
            _queueManager.QueueContentChanged -= OnQueueContentChanged;
        }
    }

    /// <summary>
    /// Holds both managers so the caller can call Deinitialize on each.
    /// </summary>
    public class RecognitionResultManagerFactoryCreateAndInitResult
    {
        public RecognitionResultBackupManager BackupManager { get; set; }

        public RecognitionResultCleanupManager CleanupManager { get; set; }
    }

    /// <summary>
    /// Creates the result managers of a queue, the cleanup working on the backup's folder.
    /// </summary>
    public static class RecognitionResultManagerFactory
    {
        public static RecognitionResultManagerFactoryCreateAndInitResult CreateAndInitRecognitionResultMangers(QueueManager queueManager)
        {
            // Created first because the cleanup manager reads its BackupFolder. This also makes
            // the backup manager subscribe before the cleanup manager.
            var backupManager = new RecognitionResultBackupManager(queueManager);
            return new RecognitionResultManagerFactoryCreateAndInitResult
            {
                BackupManager = backupManager,
                CleanupManager = new RecognitionResultCleanupManager(queueManager, backupManager),
            };
        }
    }
}
