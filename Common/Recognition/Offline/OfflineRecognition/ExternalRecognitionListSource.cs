using System;
using System.IO;
using System.Linq;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition
{
    /// <summary>
    /// Watches the shared folder of the automatic transcription queue and reports each
    /// dictation that arrives in it.
    /// </summary>
    public class ExternalRecognitionListSource
    {
        private readonly OfflineRecognitionFolderManager _folderManager;
        private FileSystemWatcher _watcher;

        public ExternalRecognitionListSource(OfflineRecognitionFolderManager folderManager)
        {
            _folderManager = folderManager;
        }

        /// <summary>Raised on the watcher's thread with the new file.</summary>
        public event Action<string> DictationFound;

        /// <summary>
        /// Watches the folder (and, if asked, its subfolders); an empty path stops watching.
        /// </summary>
        public void SetDictationSourcePath(string folderPath, bool watchFirstLevelSubfolders)
        {
            if (_watcher != null)
            {
                _watcher.Dispose();
                _watcher = null;
            }
            if (String.IsNullOrEmpty(folderPath) || !Directory.Exists(folderPath))
            {
                return;
            }
            _watcher = new FileSystemWatcher(folderPath) { IncludeSubdirectories = watchFirstLevelSubfolders };
            // Only dictation audio files, in the folder or (if asked) in its first-level
            // subfolders: not their property files nor the recognised texts written beside them.
            string root = folderPath.TrimEnd(Path.DirectorySeparatorChar);
            _watcher.Created += (s, e) =>
            {
                string parent = Path.GetDirectoryName(e.FullPath);
                bool isDictation = e.FullPath.fileHasMediaExtension() || new[] { ".dss", ".ds2" }.Contains(Path.GetExtension(e.FullPath).ToLowerInvariant());
                if (isDictation && (string.Equals(parent, root, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(Path.GetDirectoryName(parent), root, StringComparison.OrdinalIgnoreCase)))
                {
                    DictationFound?.Invoke(e.FullPath);
                }
            };
            _watcher.EnableRaisingEvents = true;
        }
    }
}
