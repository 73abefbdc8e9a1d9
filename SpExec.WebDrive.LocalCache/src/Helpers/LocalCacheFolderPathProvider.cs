using System;
using System.IO;

namespace SpExec.WebDrive.LocalCache.Helpers {
    /// <summary>
    /// Paths of the local cache database files: the current version (101) and the older versions
    /// that Initialize migrates from, all in one folder under the user's application data.
    /// </summary>
    public class LocalCacheFolderPathProvider {
        private readonly string _LocalCacheFolderPath;

        public LocalCacheFolderPathProvider()
            : this(Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "SpeechExec", "WebDrive")) {
        }

        public LocalCacheFolderPathProvider(string localCacheFolderPath) {
            _LocalCacheFolderPath = localCacheFolderPath;
        }

        public virtual string GetLocalCacheDbFilePath() {
            return Path.Combine(_LocalCacheFolderPath, "WebDriveLocalCache_101.sdf");
        }

        public virtual string GetLocalCacheDbFilePathVersion100() {
            return Path.Combine(_LocalCacheFolderPath, "WebDriveLocalCache_100.sdf");
        }

        public virtual string GetLocalCacheDbFilePathVersion86() {
            return Path.Combine(_LocalCacheFolderPath, "WebDriveLocalCache_86.sdf");
        }

        public virtual string GetLocalCacheDbFilePathVersion80() {
            return Path.Combine(_LocalCacheFolderPath, "WebDriveLocalCache.sdf");
        }
    }
}
