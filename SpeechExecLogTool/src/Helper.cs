/*
 * Static utilities shared by the log tool. They expand the %TEMP%, %SPEXECAPPDATA% and
 * %EXEFILENAME% placeholders in configured log paths, pack collected log files into one archive
 * while reporting to an IProgressCallback, and copy an application's configuration files or
 * folders into an output folder. They also offer tolerant file and path checks and elevation
 * helpers for Windows Forms buttons. Many file helpers swallow exceptions and signal failure
 * through a false, empty or zero result, so callers must check return values. ZipFiles, CopyFile,
 * CopyDirectory and GetFilesFromFolder let I/O errors propagate.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using ICSharpCode.SharpZipLib.Zip;
using SpeechExecLogTool.Forms.ProgressForms;
using SpeechExecLogTool.Forms.ProgressForms.Jobs;
using SpeechExecLogTool.Resources;
using static System.Environment;

namespace SpeechExecLogTool.DataHandling
{
    /// <summary>
    /// Has only static members, and the only shared data is a read-only character array, so nothing
    /// here keeps state between calls.
    /// </summary>
    class Helper
    {
        internal const int MAX_PATH = 260; // maximum length of a path in Windows (in characters)

        #region Constants

        internal const int BCM_FIRST = 0x1600;
        /// <summary>
        /// Works out to 0x160C, the button-control message that AddShieldToButton sends through
        /// SendMessage.
        /// </summary>
        internal const int BCM_SETSHIELD = (BCM_FIRST + 0x000C); //Elevated button

        #endregion Constants

        /// <summary>
        /// Expands at most one folder token, %TEMP% or %SPEXECAPPDATA%, matched without regard to
        /// case; %TEMP% wins if both appear. It then replaces %EXEFILENAME% with the application
        /// type name and turns forward slashes into backslashes. Example: "
        /// %Temp%logs/%EXEFILENAME%.log" with SEEDict is trimmed, the token is found at 0 and its 6
        /// characters are removed, and the temp folder is prefixed with a trailing backslash,
        /// giving &lt;temp&gt;\logs\SEEDict.log. Null input yields "".
        /// </summary>
        internal static string ResolvePath(string logFilePath, SEApplicationType appType)
        {
            logFilePath = (logFilePath == null) ? "" : logFilePath.Trim();
            int nPos = -1;
            if ((nPos = logFilePath.ToLower().IndexOf("%" + enPathVariable.TEMP.ToString().ToLower() + "%")) > -1)
            {
                // Text before the token is discarded, so the expanded folder starts the result.
                if (nPos > 0)
                {
                    logFilePath = logFilePath.Remove(0, nPos);
                }
                // The upper-case token has the same length as the lower-cased one that was found,
                // so removing this many characters drops exactly the token, whatever its casing.
                logFilePath = logFilePath.Remove(0, ("%" + enPathVariable.TEMP.ToString() + "%").Length);
                logFilePath = Helper.AddMissingBackslash(System.IO.Path.GetTempPath()) + logFilePath;

            }
            else if ((nPos = logFilePath.ToLower().IndexOf("%" + enPathVariable.SPEXECAPPDATA.ToString().ToLower() + "%")) > -1)
            {
                if (nPos > 0)
                {
                    logFilePath = logFilePath.Remove(0, nPos);
                }
                logFilePath = logFilePath.Remove(0, ("%" + enPathVariable.SPEXECAPPDATA.ToString() + "%").Length);
                logFilePath = Helper.AddMissingBackslash(SpeechExecAppDataFolder) + logFilePath;

            }

            string pathVariable = GetPathVariableWithPercentSigns(enPathVariable.EXEFILENAME);
            // This IndexOf is case-sensitive, unlike the folder matches above, so only
            // %EXEFILENAME% spelled as the enum name is replaced. Replace swaps every occurrence
            // in one pass, so the second test ends the loop.
            while ((nPos = logFilePath.IndexOf(pathVariable)) > -1)
            {
                logFilePath = logFilePath.Replace(pathVariable, appType.ToString());
            }

            logFilePath = logFilePath.Replace("/", "\\");

            return logFilePath;
        }

        /// <summary>
        /// Looks up an enum member by name, ignoring case. Null, empty or unknown names throw, and
        /// the message shows the trimmed, lower-cased input.
        /// </summary>
        internal static enPathVariable GetPathVariableEnumFromString(string s)
        {
            s = (s == null) ? "" : s.Trim().ToLower();
            foreach (enPathVariable v in Enum.GetValues(typeof(enPathVariable)))
            {
                if (v.ToString().Trim().ToLower() == s) return v;
            }

            throw new Exception(string.Format("Invalid enum value '{0}'!", s));
        }

        /// <summary>
        /// Uses the same name match as GetPathVariableEnumFromString for application types; the
        /// failure message comes from a resource string.
        /// </summary>
        internal static SEApplicationType GetAppTypeFromString(string appTypeString)
        {
            appTypeString = (appTypeString == null) ? "" : appTypeString.Trim().ToLower();

            foreach (SEApplicationType appType in Enum.GetValues(typeof(SEApplicationType)))
            {
                if (appType.ToString().Trim().ToLower() == appTypeString) return appType;
            }

            throw new Exception(string.Format(SELogToolStrings.MESSAGE_TEXT_APPTYPE_DOES_NOT_EXIST, appTypeString));
        }

        /// <summary>
        /// Builds the archive under sZipFileName + ".tmp" and moves it over sZipFileName only after
        /// every entry is written. Returns false when the callback reports an abort, leaving
        /// neither archive nor temp file. I/O errors propagate, but the finally block still deletes
        /// the temp file and calls End, so every Begin is paired with End.
        /// </summary>
        internal static bool ZipFiles(LogFileInfo[] files, string sZipFileName, IProgressCallback progressCallback)
        {
            {
                // One buffer is reused for every chunk of every file, so files are streamed in 4
                // MB pieces rather than read whole.
                byte[] _buffer = new byte[4194304]; // 4MB buffer
                Action<string, ZipOutputStream> _addFileToStream = (fileSpecToAdd, outputStream) =>
                {
                    // FileShare.ReadWrite allows opening log files that another process still
                    // holds open for writing.
                    using (var inputStream = File.Open(fileSpecToAdd, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        int bytesRead;
                        do
                        {
                            bytesRead = inputStream.Read(_buffer, 0, _buffer.Length);
                            outputStream.Write(_buffer, 0, bytesRead);

                            // Returning here only leaves the lambda; the caller checks IsAborting
                            // right after the file and abandons the archive.
                            if (progressCallback.IsAborting) return;
                        } while (bytesRead > 0);
                    }
                };

                var fileNameToZipTo = sZipFileName + ".tmp";

                try
                {
                    progressCallback.Begin(0, files.Length);

                    // Records entry names already used, folder prefix included, so two source
                    // files with the same name get distinct entries.
                    var listOfFilenamesAlreadyAdded = new StringCollection();

                    using (var zipStream = new ZipOutputStream(File.Create(fileNameToZipTo)))
                    {
                        // SharpZipLib compression levels run from 0 to 9; 6 is a middle setting.
                        zipStream.SetLevel(6);
                        for (int i = 0; i < files.Length; i++)
                        {
                            string sFilename = Path.GetFileName(files[i].FilePath);
                            // Example: three files named log.txt with no folder become log.txt,
                            // log_2.txt and log_3.txt. For the third, the first pass gives
                            // log_2.txt, and the next pass cuts the two characters "_2" before
                            // appending "_3". The test combines FolderName each time, so equal
                            // names in different folders get no suffix.
                            int nNum = 2;
                            while (listOfFilenamesAlreadyAdded.Contains(string.IsNullOrEmpty(files[i].FolderName) ? sFilename : Path.Combine(files[i].FolderName, sFilename)))
                            {
                                if (nNum > 2)
                                    sFilename = Path.GetFileNameWithoutExtension(sFilename).Substring(0, Path.GetFileNameWithoutExtension(sFilename).Length - 2) + "_" + nNum.ToString() + Path.GetExtension(sFilename);
                                else
                                    sFilename = Path.GetFileNameWithoutExtension(sFilename) + "_" + nNum.ToString() + Path.GetExtension(sFilename);
                                nNum++;
                            }

                            if (!string.IsNullOrEmpty(files[i].FolderName))
                            {
                                sFilename = Path.Combine(files[i].FolderName, sFilename);
                            }

                            var entry = new ZipEntry(sFilename);
                            listOfFilenamesAlreadyAdded.Add(sFilename);
                            zipStream.PutNextEntry(entry);
                            _addFileToStream(files[i].FilePath, zipStream);
                            // Checked after each entry, so an abort stops before the next file;
                            // the partial temp archive is removed in finally.
                            if (progressCallback.IsAborting) return false;
                            progressCallback.Increment(1);
                        }

                        zipStream.Finish();
                        zipStream.Close();
                    }

                    // Removes any existing archive with the target name first, because File.Move
                    // fails when the destination already exists.
                    if (string.Compare(sZipFileName, fileNameToZipTo, true) != 0)
                    {
                        Helper.DeleteFileIfExists(sZipFileName);

                        File.Move(fileNameToZipTo, sZipFileName);
                    }
                }
                finally
                {
                    // Cleans up after an abort or error; after a successful move the temp file is
                    // gone and this does nothing.
                    DeleteFileIfExists(fileNameToZipTo);
                    progressCallback.End();
                }
            }

            return true;
        }

        /// <summary>
        /// Best-effort delete: a missing file and any delete error are both ignored.
        /// </summary>
        private static void DeleteFileIfExists(string fileName)
        {
            try
            {
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
            }
            catch { }
        }

        /// <summary>
        /// Example: "C:\Logs" becomes "C:\Logs\"; null and empty strings come back unchanged.
        /// </summary>
        internal static string AddMissingBackslash(string s)
        {
            if (!string.IsNullOrEmpty(s) && !s.EndsWith("\\"))
                s += "\\";
            return s;
        }

        /// <summary>
        /// Clearing read-only on the destination first lets an overwrite succeed, since File.Copy
        /// will not replace a read-only file. Clearing it again afterwards drops the read-only flag
        /// the copy takes over from the source.
        /// </summary>
        internal static void CopyFile(string sourceFileName, string destFileName, bool bOverwriteDestination, bool bClearROFlag)
        {
            if (bClearROFlag) ClearReadOnlyFileAttribute(destFileName);
            File.Copy(sourceFileName, destFileName, bOverwriteDestination);
            if (bClearROFlag) ClearReadOnlyFileAttribute(destFileName);
        }

        /// <summary>
        /// Returns true when sFileName is an existing file whose read-only flag is now clear,
        /// whether or not it had to change. Directories, blank names, missing files and access
        /// errors give false.
        /// </summary>
        internal static bool ClearReadOnlyFileAttribute(string sFileName)
        {
            if (string.IsNullOrWhiteSpace(sFileName)) return false;

            try
            {
                FileAttributes attributes = File.GetAttributes(sFileName);
                if ((attributes & FileAttributes.Directory) != 0) return false;

                if ((attributes & FileAttributes.ReadOnly) != 0)
                {
                    attributes = attributes & ~FileAttributes.ReadOnly;
                    System.IO.File.SetAttributes(sFileName, attributes);
                }

                return true;
            }
            catch { }

            return false;
        }

        /// <summary>
        /// Copies only the top-level files of three named subfolders. Missing subfolders are
        /// skipped, and every error is ignored. Returns the number of files copied.
        /// </summary>
        internal static int CopySEERoot(string root, string destination)
        {
            int nCopied = 0;
            try
            {
                // The destination is created even when none of the subfolders exist. An error
                // while creating it skips all copying and returns 0.
                destination = Helper.AddMissingBackslash(destination);
                if (!System.IO.Directory.Exists(destination))
                {
                    System.IO.Directory.CreateDirectory(destination);
                }
                                
                // try to copy 
                // - all files in the subfolder 'DictationProperties' 
                // - all files in the subfolder 'SystemConfiguration' 
                // - all files in the subfolder 'UserConfiguration' 

                nCopied += CopySubfolder(root, destination, "DictationProperties");
                nCopied += CopySubfolder(root, destination, "SystemConfiguration");
                nCopied += CopySubfolder(root, destination, "UserConfiguration");
                      
            }
            catch { }
            return nCopied;
        }

        /// <summary>
        /// Copies only files directly inside root\folderName into destination\folderName,
        /// overwriting existing ones; nested folders are not copied. If one copy throws, the rest
        /// of that folder is skipped and the count so far is returned.
        /// </summary>
        private static int CopySubfolder(string root, string destination, string folderName)
        {
            int nCopied = 0;
            try
            {
                string sourceSubfolder = System.IO.Path.Combine(root, folderName);
                if (System.IO.Directory.Exists(sourceSubfolder))
                {
                    string destSubfolder = System.IO.Path.Combine(destination, folderName);
                    if (!System.IO.Directory.Exists(destSubfolder))
                    {
                        System.IO.Directory.CreateDirectory(destSubfolder);
                    }
                    
                    foreach (var sourcePath in System.IO.Directory.EnumerateFiles(sourceSubfolder))
                    {
                        System.IO.File.Copy(sourcePath, System.IO.Path.Combine(destSubfolder, System.IO.Path.GetFileName(sourcePath)), true);
                        nCopied++;
                    }
                }
            }
            catch { }
            return nCopied;
        }


        /// <summary>
        /// Copies files and subfolders recursively. It catches nothing, so a missing source, or an
        /// existing file when bOverwrite is false, throws and leaves the copy part-done.
        /// </summary>
        internal static void CopyDirectory(string sSource, string sDestination, bool bOverwrite)
        {
            sDestination = AddMissingBackslash(sDestination);
            if (!System.IO.Directory.Exists(sDestination))
            {
                System.IO.Directory.CreateDirectory(sDestination);
            }

            foreach (var sourcePath in System.IO.Directory.GetFileSystemEntries(sSource))
            {
                if (System.IO.Directory.Exists(sourcePath))
                {
                    Helper.CopyDirectory(sourcePath, System.IO.Path.Combine(sDestination, System.IO.Path.GetFileName(sourcePath)), bOverwrite);
                }
                else
                {
                    System.IO.File.Copy(sourcePath, System.IO.Path.Combine(sDestination, System.IO.Path.GetFileName(sourcePath)), bOverwrite);
                }
            }
        }

        /// <summary>
        /// Characters that IsValidPath rejects. Backslash and colon are not in the set, so ordinary
        /// absolute Windows paths pass this test.
        /// </summary>
        internal static readonly char[] INVALID_FILENAME_CHARACTERS = new char[] { '*', '?', '"', '<', '>', '|', '/' };

        /// <summary>
        /// The suffix test trims and ignores case; e.g. ("Report.ZIP", ".zip") returns "Report".
        /// Null arguments or no match return sFileName unchanged.
        /// </summary>
        internal static string RemoveFileExtensionIfExists(string sFileName, string sExtension)
        {
            if (sFileName != null && sExtension != null && sFileName.Trim().ToLower().EndsWith(sExtension.Trim().ToLower()))
            {
                return sFileName.Substring(0, sFileName.Length - sExtension.Length);
            }
            return sFileName;
        }

        /// <summary>
        /// Returns "" when Path.GetDirectoryName gives null, as for a root such as "C:\". Input
        /// that Path cannot parse is returned as is, and null becomes "".
        /// </summary>
        internal static string GetDirectoryName(string sPath)
        {
            if (!string.IsNullOrEmpty(sPath))
            {
                try
                {
                    string sRet = Path.GetDirectoryName(sPath);
                    return (sRet == null) ? "" : sRet;
                }
                catch { }
            }
            return (sPath == null) ? "" : sPath;
        }

        /// <summary>
        /// Has the same fallbacks as GetDirectoryName: input that cannot be parsed is returned
        /// unchanged, and null becomes "".
        /// </summary>
        internal static string GetFileName(string sPath)
        {
            if (!string.IsNullOrEmpty(sPath))
            {
                try
                {
                    string sRet = Path.GetFileName(sPath);
                    return (sRet == null) ? "" : sRet;
                }
                catch { }
            }
            return (sPath == null) ? "" : sPath;
        }

        /// <summary>
        /// SEE applications get their root subfolders copied. Other applications get three
        /// configuration files, each in its own try, so one failed copy does not stop the rest.
        /// Returns the number of files copied.
        /// </summary>
        internal static int CopyFiles(SysInfo sysInfo, ApplicationInfo appInfo, string sOutputPath)
        {
            int nCopied = 0;
            if (appInfo.AppType == SEApplicationType.SEEDict || appInfo.AppType == SEApplicationType.SEETrans)
            {
                if (System.IO.Directory.Exists(appInfo.SEERootDir))
                {
                    nCopied = Helper.CopySEERoot(appInfo.SEERootDir, System.IO.Path.Combine(sOutputPath, "SEE_Root"));
                }
            }
            else
            {
                try
                {
                    if (System.IO.File.Exists(appInfo.DictConfigFile))
                    {
                        Helper.CopyFile(appInfo.DictConfigFile, System.IO.Path.Combine(sOutputPath, "GALNENIA.SpeechExec.DictationPropConfiguration.xml"), true, true);
                        nCopied++;
                    }
                    else if (System.IO.File.Exists(System.IO.Path.Combine(appInfo.ApplicationDir, "GALNENIA.SpeechExec.DictationPropConfiguration.xml")) &&
                        (appInfo.ApplicationDir.ToLower() != sOutputPath.ToLower()))
                    {
                        Helper.CopyFile(System.IO.Path.Combine(appInfo.ApplicationDir, "GALNENIA.SpeechExec.DictationPropConfiguration.xml"), System.IO.Path.Combine(sOutputPath, "GALNENIA.SpeechExec.DictationPropConfiguration.xml"), true, true);
                        nCopied++;
                    }
                }
                catch { }

                try
                {
                    if (System.IO.File.Exists(appInfo.SysDefaultFile))
                    {
                        Helper.CopyFile(appInfo.SysDefaultFile, System.IO.Path.Combine(sOutputPath, "GALNENIA.SpeechExec.SystemDefaultSettings.xml"), true, true);
                        nCopied++;
                    }
                    else if (System.IO.File.Exists(System.IO.Path.Combine(appInfo.ApplicationDir, "GALNENIA.SpeechExec.SystemDefaultSettings.xml")) &&
                        (appInfo.ApplicationDir.ToLower() != sOutputPath.ToLower()))
                    {
                        Helper.CopyFile(System.IO.Path.Combine(appInfo.ApplicationDir, "GALNENIA.SpeechExec.SystemDefaultSettings.xml"), System.IO.Path.Combine(sOutputPath, "GALNENIA.SpeechExec.SystemDefaultSettings.xml"), true, true);
                        nCopied++;
                    }
                }
                catch { }

                try
                {
                    // User settings are tried in order: the configured file, then a fixed
                    // subfolder of the roaming and then of the local application-data folder.
                    // Whichever is found is saved under the current user name plus ".xml".
                    if (!string.IsNullOrEmpty(appInfo.UserCfgFile) && System.IO.File.Exists(appInfo.UserCfgFile))
                    {
                        Helper.CopyFile(appInfo.UserCfgFile, System.IO.Path.Combine(sOutputPath, sysInfo.CurrentUserName + ".xml"), true, true);
                        nCopied++;
                    }
                    else
                    {
                        if (System.IO.File.Exists(System.IO.Path.Combine(System.IO.Path.Combine(sysInfo.ApplicationFolder, @"Zentevik Speech\SpeechExec"), sysInfo.CurrentUserName + ".xml")))
                        {
                            Helper.CopyFile(System.IO.Path.Combine(System.IO.Path.Combine(sysInfo.ApplicationFolder, @"Zentevik Speech\SpeechExec"), sysInfo.CurrentUserName + ".xml"),
                                            System.IO.Path.Combine(sOutputPath, sysInfo.CurrentUserName + ".xml"), true, true);
                            nCopied++;
                        }
                        else if (System.IO.File.Exists(System.IO.Path.Combine(System.IO.Path.Combine(sysInfo.LocalApplicationFolder, @"Zentevik Speech\SpeechExec"), sysInfo.CurrentUserName + ".xml")))
                        {
                            Helper.CopyFile(System.IO.Path.Combine(System.IO.Path.Combine(sysInfo.LocalApplicationFolder, @"Zentevik Speech\SpeechExec"), sysInfo.CurrentUserName + ".xml"),
                                            System.IO.Path.Combine(sOutputPath, sysInfo.CurrentUserName + ".xml"), true, true);
                            nCopied++;
                        }
                    }
                }
                catch { }
            }
            return nCopied;
        }

        /// <summary>
        /// Blank names return false without touching the file system, and any parse or access error
        /// counts as not existing.
        /// </summary>
        internal static bool FileExists(string sFile)
        {
            bool bRet = false;
            try
            {
                if (!string.IsNullOrWhiteSpace(sFile)) bRet = new System.IO.FileInfo(sFile).Exists;
            }
            catch { }
            return bRet;
        }

        /// <summary>
        /// A null or malformed path throws inside DirectoryInfo and is reported as false.
        /// </summary>
        internal static bool DirectoryExists(string sDirPath)
        {
            bool bRet = false;
            try
            {
                bRet = (new System.IO.DirectoryInfo(sDirPath)).Exists;
            }
            catch { }
            return bRet;
        }

        /// <summary>
        /// Accepts only strings that avoid INVALID_FILENAME_CHARACTERS and that Uri can parse as
        /// absolute. "C:\logs\a.txt" passes, while an empty string or a relative path such as
        /// "logs\a.txt" makes Uri throw and returns false.
        /// </summary>
        internal static bool IsValidPath(string sPath)
        {
            try
            {
                if (sPath == null) sPath = "";
                if (sPath.IndexOfAny(Helper.INVALID_FILENAME_CHARACTERS) < 0)
                {
                    Uri uri = new Uri(sPath);
                    return true;
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Builds the token with the enum name's exact spelling, which the case-sensitive match in
        /// ResolvePath depends on.
        /// </summary>
        internal static string GetPathVariableWithPercentSigns(enPathVariable variable)
        {
            return "%" + variable.ToString() + "%";
        }

        /// <summary>
        /// Returns only top-level files; a missing folder throws.
        /// </summary>
        internal static IEnumerable<string> GetFilesFromFolder(string folderSpec, string searchPattern = "*.*")
        {
            return Directory.GetFiles(folderSpec, searchPattern);
        }

        /// <summary>
        /// Writes the whole array, then flushes and closes a non-null dest in every case, even when
        /// source is null or the write failed, so dest is unusable after this call.
        /// </summary>
        internal static void CopyStream(byte[] source, Stream dest)
        {
            try
            {
                if (source != null && dest != null)
                {
                    dest.Write(source, 0, source.Length);
                }
            }
            catch { }
            finally
            {
                if (dest != null)
                {
                    dest.Flush();
                    dest.Close();
                }
            }
        }

        /// <summary>
        /// Roaming application data + "Zentevik Speech\SpeechExec\", always ending in a backslash.
        /// </summary>
        internal static string SpeechExecAppDataFolder
        {
            get
            {
                return AddMissingBackslash(Environment.GetFolderPath(SpecialFolder.ApplicationData)) + AddMissingBackslash(@"Zentevik Speech\SpeechExec");
            }
        }

        /// <summary>
        /// Recognizes only space, tab, CR and LF, a narrower set than char.IsWhiteSpace.
        /// </summary>
        internal static bool IsWhiteSpace(char c)
        {
            return (c == ' ' || c == '\t' || c == '\r' || c == '\n');
        }

        /// <summary>
        /// Performs the same best-effort delete as DeleteFileIfExists but is internal, so other
        /// classes can use it.
        /// </summary>
        internal static void DeleteFileSafe(string filePath)
        {
            try
            {
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
            catch { }
        }

        /// <summary>
        /// Binds user32 SendMessage with 32-bit wParam and lParam, which is enough for the button
        /// message sent below.
        /// </summary>
        [DllImport("user32", EntryPoint = "SendMessage")]
        public static extern uint SendMessage(IntPtr hWnd, UInt32 msg, UInt32 wParam, UInt32 lParam);

        /// <summary>
        /// True only if the current process token is in the Administrators role. Under UAC a
        /// non-elevated token usually reports false even for an administrator account.
        /// </summary>
        internal static bool IsAdmin()
        {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// Reading button.Handle creates the native window if needed. Windows draws the shield only
        /// on system-drawn buttons, so the button needs FlatStyle.System for it to appear.
        /// </summary>
        internal static void AddShieldToButton(Button button)
        {
            SendMessage(button.Handle, BCM_SETSHIELD, 0, 0xFFFFFFFF);
        }

        /// <summary>
        /// Uses a strict less-than, so 259 characters pass and 260 fail; a null path throws.
        /// </summary>
        internal static bool IsPathLengthValid(string resolvedSELogFilePath)
        {
            return (resolvedSELogFilePath.Length < MAX_PATH);
        }
    }
}
