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

        /// <summary>
        /// The folder path with its variables expanded and one separator at its end, so that a
        /// file name can be appended to it; an empty path stays empty.
        /// </summary>
        public static string resolvePath(string path)
        {
            if (String.IsNullOrEmpty(path))
            {
                return "";
            }
            path = path.Replace(FolderVariables[0], Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
            return addMissingBackslash(Environment.ExpandEnvironmentVariables(path));
        }

        /// <summary>
        /// The path with one separator at its end; an empty path stays empty.
        /// </summary>
        public static string addMissingBackslash(this string path)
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

        public static string getFileName(string fileSpec, bool withExtension = true) => withExtension ? Path.GetFileName(fileSpec) : Path.GetFileNameWithoutExtension(fileSpec);

        public static string getFileNameWithoutExtension(string fileSpec) => Path.GetFileNameWithoutExtension(fileSpec);

        /// <summary>
        /// The extension, without its dot unless asked.
        /// </summary>
        public static string getFileExtension(string fileSpec, bool withDot = false) => withDot ? Path.GetExtension(fileSpec) : Path.GetExtension(fileSpec).TrimStart('.');

        /// <summary>
        /// The full path without the extension.
        /// </summary>
        public static string getFullFileNameWithoutExtension(this string fileSpec)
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
        public static void moveFile(string source, string target)
        {
            File.Move(source, target);
        }

        /// <summary>
        /// Copies over an existing target, which loses its read-only flag first; the copy is
        /// writable.
        /// </summary>
        public static void copyFileWithReadOnlyClear(string source, string target)
        {
            if (File.Exists(target))
            {
                File.SetAttributes(target, File.GetAttributes(target) & ~FileAttributes.ReadOnly);
            }
            File.Copy(source, target, true);
            File.SetAttributes(target, File.GetAttributes(target) & ~FileAttributes.ReadOnly);
        }

        /// <summary>
        /// Whether both files hold the same bytes (and, when asked, have the same length first).
        /// </summary>
        public static bool fileCompareByContent(string file1, string file2, bool compareLengthFirst)
        {
            if (compareLengthFirst && new FileInfo(file1).Length != new FileInfo(file2).Length)
            {
                return false;
            }
            byte[] content1 = File.ReadAllBytes(file1);
            byte[] content2 = File.ReadAllBytes(file2);
            if (content1.Length != content2.Length)
            {
                return false;
            }
            for (int i = 0; i < content1.Length; i++)
            {
                if (content1[i] != content2[i])
                {
                    return false;
                }
            }
            return true;
        }

        public static void deleteDirectoryRecursive(string path)
        {
            Directory.Delete(path, true);
        }

        /// <summary>
        /// Deletes the folder (with its content when recursive); reports failure instead of
        /// throwing.
        /// </summary>
        public static bool deleteDirectorySafe(string path, bool recursive = false)
        {
            try
            {
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, recursive);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The program's temporary folder.
        /// </summary>
        public static string getTempDirectory()
        {
            string path = Path.Combine(Path.GetTempPath(), "SpeechExec");
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// A new, empty folder for files handed to delivery, below the temporary folder of the role.
        /// </summary>
        public static string createTempDeliverySubDir(Zentevik.GALNENIA.SpeechExec.Shared.enWorklistUserRoleEnum role)
        {
            string path = Path.Combine(getTempDirectory(), "Delivery", role.ToString(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// The path itself when no such folder exists, else the first of "path (2)", "path (3)"...
        /// that does not.
        /// </summary>
        public static string GetFirstNonExistingSubfolderPath(string path)
        {
            string candidate = path;
            for (int i = 2; Directory.Exists(candidate); i++)
            {
                candidate = path + " (" + i + ")";
            }
            return candidate;
        }

        /// <summary>
        /// The program folder of the user interface language (its help files).
        /// </summary>
        public static string getSpeechExecAppDirectoryForActualLanguage()
        {
            string appDirectory = Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SpeechExecEnvironment.I.ApplicationDirectory;
            string languageDirectory = Path.Combine(appDirectory, System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);
            return addMissingBackslash(Directory.Exists(languageDirectory) ? languageDirectory : appDirectory);
        }

        /// <summary>
        /// Throws when the folder of the path (a UNC or local path) cannot be reached.
        /// </summary>
        public static void validateUNCPathWithEx(string fileSpec)
        {
            string directory = getDirectory(fileSpec);
            if (!Directory.Exists(directory))
            {
                throw new DirectoryNotFoundException(directory);
            }
        }

        /// <summary>
        /// The folder that M4A dictations are converted into before playback.
        /// </summary>
        public static string M4aConversionTempPath
        {
            get { return Path.Combine(getTempDirectory(), "M4aConversion"); }
        }

        /// <summary>
        /// The folder the program runs from.
        /// </summary>
        public static string getApplicationDirectory()
        {
            return Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SpeechExecEnvironment.I.ApplicationDirectory;
        }

        /// <summary>
        /// Whether the folder exists; a folder on a network share that does not answer within a
        /// few seconds counts as missing.
        /// </summary>
        public static bool directoryExistsWithTimeout(string path)
        {
            var check = System.Threading.Tasks.Task.Run(() => Directory.Exists(path));
            return check.Wait(TimeSpan.FromSeconds(5)) && check.Result;
        }

        /// <summary>
        /// Whether the folder exists and its content can be listed.
        /// </summary>
        public static bool isPathAccessible(string path)
        {
            try
            {
                Directory.GetFileSystemEntries(path);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes the files of the folder, read-only ones too when asked; the folder itself and
        /// its subfolders stay.
        /// </summary>
        public static void deleteFilesFromDirectory(string path, bool includeReadOnly)
        {
            foreach (string fileSpec in Directory.GetFiles(path))
            {
                if (includeReadOnly)
                {
                    File.SetAttributes(fileSpec, File.GetAttributes(fileSpec) & ~FileAttributes.ReadOnly);
                }
                File.Delete(fileSpec);
            }
        }

        /// <summary>
        /// Makes the file read-only; answers false when that is not possible.
        /// </summary>
        public static bool setReadOnlyFileAttributeSafe(string fileSpec)
        {
            try
            {
                File.SetAttributes(fileSpec, File.GetAttributes(fileSpec) | FileAttributes.ReadOnly);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
