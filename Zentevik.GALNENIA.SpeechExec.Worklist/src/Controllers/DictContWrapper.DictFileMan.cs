using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AudioCodec;
using Microsoft.VisualBasic.FileIO;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Shared.Exceptions;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    internal static partial class DictContWrapper
    {
        /// <summary>
        /// The file side of dictations: the files a dictation is made of (audio, ".xml" properties,
        /// special instruction), their access, read-only flag and removal.
        /// </summary>
        internal static class DictFileMan
        {
            /// <summary>
            /// Whether read-only dictation files may be deleted (their flag is cleared first).
            /// </summary>
            internal static bool CanDeleteReadOnlyFiles { get; set; }

            internal static bool CanAccess(string fileSpec)
            {
                Trace.LogEnter("DictFileMan", "CanAccess", "{0}", fileSpec);
                try
                {
                    using (File.Open(fileSpec, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        return true;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }

            /// <summary>
            /// Whether nobody else has the file open; usable tells whether it exists at all.
            /// </summary>
            internal static bool CanAccessExclusively(ref bool usable, string fileSpec)
            {
                Trace.LogEnter("DictFileMan", "CanAccessExclusively", "{0}", fileSpec);
                usable = File.Exists(fileSpec);
                if (!usable)
                {
                    return false;
                }
                try
                {
                    using (File.Open(fileSpec, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                    {
                        return true;
                    }
                }
                catch (IOException)
                {
                    return false;
                }
            }

            /// <summary>
            /// The special instruction file of a dictation: "rec01.dss" has "rec01i.dss".
            /// </summary>
            internal static bool GetSpecialInstructionFileName(ref string specialInstructionFileSpec, string dictFileSpec)
            {
                specialInstructionFileSpec = Path.Combine(Path.GetDirectoryName(dictFileSpec), Path.GetFileNameWithoutExtension(dictFileSpec) + "i" + Path.GetExtension(dictFileSpec));
                return File.Exists(specialInstructionFileSpec);
            }

            /// <summary>
            /// The existing files that make up the dictation: audio, properties, special instruction.
            /// </summary>
            internal static void GetDictationFiles(ref string[] files, string dictFileSpec)
            {
                Trace.LogEnter("DictFileMan", "GetDictationFiles", "{0}", dictFileSpec);
                string specialInstruction = null;
                GetSpecialInstructionFileName(ref specialInstruction, dictFileSpec);
                files = new[] { dictFileSpec, dictFileSpec + DictationProperty.XML_EXTENSION, specialInstruction }.Where(File.Exists).ToArray();
            }

            /// <summary>
            /// The dictation audio files of the folder; with all files, every file of the folder
            /// and its subfolders (the dictations' properties files among them).
            /// </summary>
            internal static void ReadFolder(ref string[] files, string path, bool allFiles)
            {
                Trace.LogEnter("DictFileMan", "ReadFolder", "{0}, {1}", path, allFiles);
                files = allFiles ? Directory.GetFiles(path, "*", System.IO.SearchOption.AllDirectories) : DictPropController.GetDictationPaths(path, false, false);
            }

            internal static bool IsDictationReadOnly(string dictFileSpec)
            {
                return File.Exists(dictFileSpec) && (File.GetAttributes(dictFileSpec) & FileAttributes.ReadOnly) != 0;
            }

            /// <summary>
            /// Sets or clears the read-only flag of all files of the dictation.
            /// </summary>
            internal static void HandleReadOnlyFlag(string dictFileSpec, bool readOnly)
            {
                Trace.LogEnter("DictFileMan", "HandleReadOnlyFlag", "{0}, {1}", dictFileSpec, readOnly);
                string[] files = null;
                GetDictationFiles(ref files, dictFileSpec);
                foreach (string file in files)
                {
                    FileAttributes attributes = File.GetAttributes(file);
                    File.SetAttributes(file, readOnly ? attributes | FileAttributes.ReadOnly : attributes & ~FileAttributes.ReadOnly);
                }
            }

            internal static void Delete(string dictFileSpec)
            {
                Trace.LogEnter("DictFileMan", "Delete", "{0}", dictFileSpec);
                foreach (string file in prepareRemoval(dictFileSpec))
                {
                    File.Delete(file);
                }
            }


            private static IEnumerable<string> prepareRemoval(string dictFileSpec)
            {
                string[] files = null;
                GetDictationFiles(ref files, dictFileSpec);
                if (CanDeleteReadOnlyFiles)
                {
                    HandleReadOnlyFlag(dictFileSpec, false);
                }
                return files;
            }

            /// <summary>
            /// Writes the properties file of a new dictation.
            /// </summary>
            internal static void CreateXMLFile(string xmlFileSpec)
            {
                Trace.LogEnter("DictFileMan", "CreateXMLFile", "{0}", xmlFileSpec);
                getDictationPropertyObject(xmlFileSpec).SaveDictationProperties();
            }

            internal static bool IsFileEncrypted(string fileSpec)
            {
                return IsFileDSSEncrypted(fileSpec) || IsFileSpeechExecEncrypted(fileSpec);
            }

            /// <summary>Encrypted with the encryption the DSS/DS2 format carries in its header.</summary>
            internal static bool IsFileDSSEncrypted(string fileSpec)
            {
                bool formatEncryption;
                return AudioEdit.IsEncrypted(fileSpec, out formatEncryption) && formatEncryption;
            }

            /// <summary>
            /// Whether the DSS/DS2 file comes from the maker's own codec: its data is the codec's
            /// dictation container (plain or encrypted); other makers' files are not.
            /// </summary>
            internal static bool IsZentevikDssFile(string fileSpec)
            {
                Trace.LogEnter("DictFileMan", "IsZentevikDssFile", "{0}", fileSpec);
                bool formatEncryption;
                if (AudioEdit.IsEncrypted(fileSpec, out formatEncryption))
                {
                    return true;
                }
                try
                {
                    AudioFile.Read(fileSpec);
                    return true;
                }
                catch (NotSupportedException)
                {
                    return false;
                }
            }

            /// <summary>Encrypted with the program's own file encryption.</summary>
            internal static bool IsFileSpeechExecEncrypted(string fileSpec)
            {
                bool formatEncryption;
                return AudioEdit.IsEncrypted(fileSpec, out formatEncryption) && !formatEncryption;
            }

            internal static bool IsPasswordValidForFileWithDSSEncryption(string fileSpec, string password)
            {
                return IsFileDSSEncrypted(fileSpec) && AudioEdit.IsPasswordValid(fileSpec, password);
            }

            internal static bool IsPasswordValidForFileWithSpeechExecEncryption(string fileSpec, string password)
            {
                return IsFileSpeechExecEncrypted(fileSpec) && AudioEdit.IsPasswordValid(fileSpec, password);
            }

            /// <summary>Encrypts the file (a dictation or a document) in place.</summary>
            internal static void EncryptFileWithSpeechExecEncryption(string fileSpec, string password)
            {
                Trace.LogEnter("DictFileMan", "EncryptFileWithSpeechExecEncryption", "{0}", fileSpec);
                string temp = fileSpec + ".enc";
                AudioEdit.Encrypt(fileSpec, temp, password, false);
                replaceFile(temp, fileSpec);
            }

            /// <summary>Decrypts the file in place.</summary>
            /// <exception cref="ExArgument">The password does not open the file.</exception>
            internal static void DecryptFileWithSpeechExecEncryption(string fileSpec, string password)
            {
                Trace.LogEnter("DictFileMan", "DecryptFileWithSpeechExecEncryption", "{0}", fileSpec);
                string temp = fileSpec + ".dec";
                try
                {
                    AudioEdit.Decrypt(fileSpec, temp, password);
                }
                catch (UnauthorizedAccessException ex)
                {
                    throw new ExArgument(ex.Message);
                }
                replaceFile(temp, fileSpec);
            }

            private static void replaceFile(string source, string target)
            {
                FileAttributes attributes = File.GetAttributes(target);
                File.SetAttributes(target, attributes & ~FileAttributes.ReadOnly);
                File.Delete(target);
                File.Move(source, target);
                File.SetAttributes(target, attributes);
            }

            internal static void MoveToRecycleBin(string dictFileSpec)
            {
                Trace.LogEnter("DictFileMan", "MoveToRecycleBin", "{0}", dictFileSpec);
                foreach (string file in prepareRemoval(dictFileSpec))
                {
                    FileSystem.DeleteFile(file, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin);
                }
            }

            /// <summary>
            /// Moves the document named by the property out of the dictation's folder into the
            /// target folder (decrypted with the password when given) and clears the property.
            /// </summary>
            internal static void DetachDocument(string dictFileSpec, string propertyIdentifier, string targetPath, string password)
            {
                Trace.LogEnter("DictFileMan", "DetachDocument", "{0}, {1}, {2}", dictFileSpec, propertyIdentifier, targetPath);
                IDictationProperty dict = getDictationPropertyObject(dictFileSpec);
                object value = null;
                dict.GetCustomProperty(propertyIdentifier, ref value);
                string documentName = Convert.ToString(value);
                string source = Path.Combine(Path.GetDirectoryName(dictFileSpec), documentName);
                string target = Path.Combine(targetPath, documentName);
                File.Copy(source, target, true);
                if (password != null && IsFileSpeechExecEncrypted(target))
                {
                    DecryptFileWithSpeechExecEncryption(target, password);
                }
                File.SetAttributes(source, File.GetAttributes(source) & ~FileAttributes.ReadOnly);
                File.Delete(source);
                dict.SetCustomProperty(propertyIdentifier, "");
                dict.SaveDictationProperties();
                DictPropController.SaveFileToCache(dict);
            }

            /// <summary>
            /// Splits the dictation's audio into count parts (prefix + "001" + suffix ...) in a new
            /// temporary folder, each part after the first starting overlap seconds earlier, and
            /// returns that folder.
            /// </summary>
            internal static string SplitDictation(string dictFileSpec, string prefix, string suffix, int count, int overlap)
            {
                Trace.LogEnter("DictFileMan", "SplitDictation", "{0}, {1}, {2}, {3}", dictFileSpec, prefix, count, overlap);
                string tempDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
                Directory.CreateDirectory(tempDir);
                try
                {
                    AudioEdit.Split(dictFileSpec, tempDir, prefix, suffix, count, overlap);
                }
                catch
                {
                    Directory.Delete(tempDir, true);
                    throw;
                }
                return tempDir;
            }

            /// <summary>
            /// Writes the length read from the audio file, and its modification (and, when asked,
            /// creation) time into the properties file.
            /// </summary>
            internal static void UpdateDictationPropertiesWithSoundfileInformation(string xmlFileSpec, string audioFileSpec, bool setCreationTime)
            {
                Trace.LogEnter("DictFileMan", "UpdateDictationPropertiesWithSoundfileInformation", "{0}, {1}, {2}", xmlFileSpec, audioFileSpec, setCreationTime);
                IDictationProperty dict = new DictationProperty(xmlFileSpec, Configuration);
                dict.DictationLength = new DictationFileAudioInformation(audioFileSpec).Length;
                dict.LastModificationDateTime = File.GetLastWriteTime(audioFileSpec);
                if (setCreationTime)
                {
                    dict.CreationDateTime = File.GetCreationTime(audioFileSpec);
                }
                dict.SaveDictationProperties();
                DictPropController.DeleteFileFromCache(dict.DictationFileName);
            }
        }
    }
}
