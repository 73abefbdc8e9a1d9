using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.DictPropUI;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    internal static partial class DictContWrapper
    {
        private static DictationPropertyUI m_dictPropUI;
        private static DictationPropertyController m_dictPropController;

        /// <summary>
        /// The dictations of folders and their properties as last read.
        /// </summary>
        internal static DictationPropertyController DictPropController
        {
            get { return m_dictPropController ?? (m_dictPropController = new DictationPropertyController(() => Configuration)); }
        }

        /// <summary>
        /// The properties of the dictation; as last read when fromCache is set.
        /// </summary>
        internal static IDictationProperty getDictationPropertyObject(string dictationFileSpec, bool fromCache)
        {
            return fromCache ? DictPropController.GetDictationProperty(dictationFileSpec) : getDictationPropertyObject(dictationFileSpec);
        }

        /// <summary>
        /// The dictation properties dialog the Worklist shares between its commands.
        /// </summary>
        internal static DictationPropertyUI DictPropUI
        {
            get { return m_dictPropUI ?? (m_dictPropUI = new DictationPropertyUI(() => Configuration)); }
        }

        /// <summary>Caption of the state in the dictation's tooltip.</summary>
        internal static string StateDisplayText
        {
            get { return Configuration["Status"]?.DisplayName ?? "Status"; }
        }

        internal static string AuthorDisplayText
        {
            get { return Configuration["Author"]?.DisplayName ?? "Author"; }
        }

        internal static string LastModifiedTimeDisplayText
        {
            get { return Configuration["LastModificationDateTime"]?.DisplayName ?? "LastModificationDateTime"; }
        }

        /// <summary>
        /// Whether the user may change the dictation's properties: not when it is locked for him.
        /// </summary>
        internal static bool isDictPropEditableByUser(IDictationProperty dict)
        {
            return !isLockedForCurrentUser(dict.Locked, dict.State, dict.LastUserName);
        }

        internal static bool isDictPropEditableByUser(string dictFileSpec)
        {
            return isDictPropEditableByUser(getDictationPropertyObject(dictFileSpec));
        }

        /// <summary>
        /// The values of the named properties of the dictation, in the given order (unknown IDs
        /// are left out).
        /// </summary>
        internal static IEnumerable<KeyValuePair<string, string>> GetProperties(IDictationProperty dict, string[] propertyIdentifiers)
        {
            foreach (string id in propertyIdentifiers ?? new string[0])
            {
                if (isExistingDictPropertyID(id))
                {
                    object value = null;
                    dict.GetCustomProperty(id, ref value);
                    yield return new KeyValuePair<string, string>(id, value?.ToString() ?? "");
                }
            }
        }

        /// <summary>
        /// Deletes the files of the dictation and forgets its cached properties.
        /// </summary>
        internal static void deleteDictation(string dictFileSpec)
        {
            Trace.LogEnter("DictContWrapper", "deleteDictation", "{0}", dictFileSpec);
            DictFileMan.Delete(dictFileSpec);
            DictPropController.DeleteFileFromCache(dictFileSpec);
        }

        /// <summary>
        /// Moves the files of the dictation to the new audio file name (properties and special
        /// instruction follow it).
        /// </summary>
        internal static void moveDictation(string sourceDictFileSpec, string targetDictFileSpec)
        {
            Trace.LogEnter("DictContWrapper", "moveDictation", "{0}, {1}", sourceDictFileSpec, targetDictFileSpec);
            foreach (KeyValuePair<string, string> pair in dictationFilePairs(sourceDictFileSpec, targetDictFileSpec))
            {
                File.Move(pair.Key, pair.Value);
            }
            DictPropController.DeleteFileFromCache(sourceDictFileSpec);
        }

        /// <summary>
        /// Copies the files of the dictation into the folder, under the same name.
        /// </summary>
        internal static void copyDictation(string sourceDictFileSpec, string targetFolder)
        {
            copyDictationWithNewName(sourceDictFileSpec, Path.Combine(targetFolder, Path.GetFileName(sourceDictFileSpec)), enDictationRefreshMode.REFRESH_ONE_BY_ONE);
        }

        /// <summary>
        /// Whether the dictation lies on the connected portable recorder.
        /// </summary>
        internal static bool isDPMFile(string dictFileSpec)
        {
            string dpmFolder = Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes.DPMNode.I.FolderPath;
            return dpmFolder != "" && dictFileSpec.StartsWith(dpmFolder, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Whether the current user may delete (or cut) the dictation: not when it is locked for him.
        /// </summary>
        internal static bool isDeletableForCurrentUser(string dictFileSpec)
        {
            return isDictPropEditableByUser(dictFileSpec);
        }

        internal static string[] getDeletableDictForCurrentUser(string[] dictFileSpecs)
        {
            return dictFileSpecs.Where(isDeletableForCurrentUser).ToArray();
        }

        /// <summary>
        /// Whether the current user may record into the dictation: not when it is locked for him.
        /// </summary>
        internal static bool isSoundFileEditableByUser(IDictationProperty dict)
        {
            return isDictPropEditableByUser(dict);
        }

        internal static void copyDictationWithNewName(string sourceDictFileSpec, string targetDictFileSpec, enDictationRefreshMode refreshMode)
        {
            Trace.LogEnter("DictContWrapper", "copyDictationWithNewName", "{0}, {1}, {2}", sourceDictFileSpec, targetDictFileSpec, refreshMode);
            foreach (KeyValuePair<string, string> pair in dictationFilePairs(sourceDictFileSpec, targetDictFileSpec))
            {
                File.Copy(pair.Key, pair.Value, true);
            }
        }

        /// <summary>
        /// Clears the read-only flag of the dictation's files; a failure is logged.
        /// </summary>
        internal static void clearReadOnlyDictationFlagSafe(string dictFileSpec)
        {
            try
            {
                DictFileMan.HandleReadOnlyFlag(dictFileSpec, false);
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
            }
        }

        /// <summary>
        /// Each existing file of the source dictation with its name for the target dictation.
        /// </summary>
        private static IEnumerable<KeyValuePair<string, string>> dictationFilePairs(string sourceDictFileSpec, string targetDictFileSpec)
        {
            string[] files = null;
            DictFileMan.GetDictationFiles(ref files, sourceDictFileSpec);
            string sourceBase = Path.Combine(Path.GetDirectoryName(sourceDictFileSpec), Path.GetFileNameWithoutExtension(sourceDictFileSpec));
            string targetBase = Path.Combine(Path.GetDirectoryName(targetDictFileSpec), Path.GetFileNameWithoutExtension(targetDictFileSpec));
            return files.Select(f => new KeyValuePair<string, string>(f, targetBase + f.Substring(sourceBase.Length))).ToList();
        }
    }
}
