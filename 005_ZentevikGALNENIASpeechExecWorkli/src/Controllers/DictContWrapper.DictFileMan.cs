using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zentevik.GALNENIA.SpeechExec.DictController;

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
            /// The dictation audio files of the folder (and its subfolders when recursive).
            /// </summary>
            internal static void ReadFolder(ref string[] files, string path, bool recursive)
            {
                Trace.LogEnter("DictFileMan", "ReadFolder", "{0}, {1}", path, recursive);
                files = DictPropController.GetDictationPaths(path, recursive, false);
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

            // W11 (encryption) and W10 (split, attach/detach, sound file information): the codec
            // work behind these comes with those jobs.
            internal static bool IsFileDSSEncrypted(string fileSpec) { throw new NotImplementedException(); }
            internal static bool IsZentevikDssFile(string fileSpec) { throw new NotImplementedException("W: DSS origin check"); }
            internal static bool IsFileSpeechExecEncrypted(string fileSpec) { throw new NotImplementedException(); }
            internal static bool IsPasswordValidForFileWithDSSEncryption(string fileSpec, string password) { throw new NotImplementedException(); }
            internal static bool IsPasswordValidForFileWithSpeechExecEncryption(string fileSpec, string password) { throw new NotImplementedException(); }
            internal static void EncryptFileWithSpeechExecEncryption(string fileSpec, string password) { throw new NotImplementedException(); }
            internal static void DecryptFileWithSpeechExecEncryption(string fileSpec, string password) { throw new NotImplementedException(); }
            internal static void MoveToRecycleBin(string dictFileSpec) { throw new NotImplementedException(); }
            internal static void DetachDocument(string dictFileSpec, string propertyIdentifier, string targetPath, string password) { throw new NotImplementedException(); }
            internal static string SplitDictation(string dictFileSpec, string prefix, string suffix, int count, int overlap) { throw new NotImplementedException(); }
            internal static void UpdateDictationPropertiesWithSoundfileInformation(string xmlFileSpec, string audioFileSpec, bool setCreationTime) { throw new NotImplementedException(); }
        }
    }
}
