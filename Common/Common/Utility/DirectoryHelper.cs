using System;
using System.IO;

namespace Zentevik.GALNENIA.SpeechExec.Common.Utility
{
    /// <summary>
    /// File and folder operations on dictation paths. Paths in the settings may hold the folder
    /// variables and environment variables (%APPDATA%, ...); <see cref="resolvePath"/> expands them.
    /// </summary>
    public static class DirectoryHelper
    {
        /// <summary>
        /// The variables for folder paths: the user's documents folder.
        /// </summary>
        public static readonly string[] FolderVariables = { "%MYDOCUMENTS%" };

        public static string resolvePath(string path)
        {
            if (String.IsNullOrEmpty(path))
            {
                return "";
            }
            path = path.Replace(FolderVariables[0], Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
            return Environment.ExpandEnvironmentVariables(path);
        }

        /// <summary>
        /// The path with one separator at its end; an empty path stays empty.
        /// </summary>
        public static string addMissingBackslash(string path)
        {
            if (String.IsNullOrEmpty(path) || path.EndsWith("\\") || path.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                return path;
            }
            return path + Path.DirectorySeparatorChar;
        }

        public static bool CommonFastFileExists(string fileSpec)
        {
            return File.Exists(fileSpec);
        }

        public static bool directoryExists(string path)
        {
            return Directory.Exists(path);
        }

        /// <summary>
        /// The folder of the file, with the separator at its end when asked.
        /// </summary>
        public static string getDirectory(string fileSpec, bool withBackslash = false)
        {
            string directory = Path.GetDirectoryName(fileSpec) ?? "";
            return withBackslash ? addMissingBackslash(directory) : directory;
        }

        public static string getFileName(string fileSpec) => Path.GetFileName(fileSpec);

        public static string getFileNameWithoutExtension(string fileSpec) => Path.GetFileNameWithoutExtension(fileSpec);

        /// <summary>
        /// The extension without its dot.
        /// </summary>
        public static string getFileExtension(string fileSpec) => Path.GetExtension(fileSpec).TrimStart('.');

        /// <summary>
        /// The full path without the extension.
        /// </summary>
        public static string getFullFileNameWithoutExtension(string fileSpec)
        {
            return Path.Combine(getDirectory(fileSpec), Path.GetFileNameWithoutExtension(fileSpec));
        }

        public static void createDirectory(string path)
        {
            Directory.CreateDirectory(path);
        }

        public static bool createDirectorySafe(string path)
        {
            try
            {
                Directory.CreateDirectory(path);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static void copyFile(string source, string target, bool overwrite = false)
        {
            File.Copy(source, target, overwrite);
        }

        public static void deleteFile(string fileSpec)
        {
            File.Delete(fileSpec);
        }

        public static bool deleteFileSafe(string fileSpec)
        {
            try
            {
                if (File.Exists(fileSpec))
                {
                    File.SetAttributes(fileSpec, FileAttributes.Normal);
                    File.Delete(fileSpec);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Whether both paths name the same folder, whatever their case and closing separator.
        /// </summary>
        public static bool dirCompareByPath(string path1, string path2)
        {
            if (String.IsNullOrEmpty(path1) || String.IsNullOrEmpty(path2))
            {
                return false;
            }
            return String.Equals(addMissingBackslash(Path.GetFullPath(resolvePath(path1))), addMissingBackslash(Path.GetFullPath(resolvePath(path2))), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Whether a file can be created in the folder (tried with a temporary file).
        /// </summary>
        public static bool directoryWritable(string path)
        {
            try
            {
                string probe = Path.Combine(path, Guid.NewGuid().ToString("N") + ".tmp");
                using (File.Create(probe, 1, FileOptions.DeleteOnClose))
                {
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool isFileReadOnly(string fileSpec)
        {
            return (File.GetAttributes(fileSpec) & FileAttributes.ReadOnly) != 0;
        }

        /// <summary>
        /// A dictation recorded with the speech recognition recorder (".dra" package), named by
        /// its audio file or by its ".xml" sidecar.
        /// </summary>
        public static bool IsDragonDictation(string fileSpec)
        {
            string name = fileSpec.EndsWith(".xml", StringComparison.OrdinalIgnoreCase) ? fileSpec.Substring(0, fileSpec.Length - 4) : fileSpec;
            return name.EndsWith(".dra", StringComparison.OrdinalIgnoreCase);
        }
    }
}
