using System;
using System.IO;

namespace SpExec.WebDrive.LocalCache.Helpers {
    /// <summary>
    /// The file system operations of the repository, in one replaceable place.
    /// </summary>
    public class IOOperation {
        public virtual bool FileExists(string path) {
            return File.Exists(path);
        }

        public virtual bool DirectoryExists(string path) {
            return Directory.Exists(path);
        }

        public virtual void CreateDirectory(string path) {
            Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Writes the stream to a new file, replacing any file at that path.
        /// </summary>
        public virtual void CreateFile(Stream stream, string path) {
            using (var file = File.Create(path)) {
                stream.CopyTo(file);
            }
        }

        public virtual void CopyFile(string sourcePath, string destinationPath) {
            File.Copy(sourcePath, destinationPath, true);
        }

        public virtual void MoveFile(string sourcePath, string destinationPath) {
            File.Move(sourcePath, destinationPath);
        }
    }
}
