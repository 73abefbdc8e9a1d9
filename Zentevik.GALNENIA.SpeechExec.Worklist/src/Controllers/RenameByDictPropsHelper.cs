using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zentevik.GALNENIA.SpeechExec.DictController;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// Renames a finished dictation after its properties, as the user's naming rule says.
    /// </summary>
    internal class RenameByDictPropsHelper
    {
        private static RenameByDictPropsHelper m_instance;

        internal static RenameByDictPropsHelper I
        {
            get { return m_instance ?? (m_instance = new RenameByDictPropsHelper()); }
        }

        internal FileOperationResult renameByDictProps(string dictFileSpec) { return renameByDictProps(dictFileSpec, false, false); }

        /// <summary>
        /// The new name is the values of the configured properties (comma-separated IDs), joined by
        /// the configured separator; empty values are left out, a name already taken in the folder
        /// gets "_1", "_2"... Nothing happens when the rule is off or gives no name. keepOriginal
        /// copies instead of moving; several files refresh the list at the end.
        /// </summary>
        internal FileOperationResult renameByDictProps(string dictFileSpec, bool keepOriginal, bool multipleFiles)
        {
            Trace.LogEnter("RenameByDictPropsHelper", "renameByDictProps", "{0}, {1}, {2}", dictFileSpec, keepOriginal, multipleFiles);
            FileOperationResult result = new FileOperationResult(false);
            IDictationProperty dict = UserSettController.QuickAccess.Dict_RenameNewDictFilenameUsingDictProps ? DictContWrapper.getDictationPropertyObject(dictFileSpec) : null;
            if (dict == null)
            {
                return result;
            }
            List<string> values = new List<string>();
            foreach (string id in UserSettController.QuickAccess.Dict_RenameNewDictFilenameDictPropIDs.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                object value = null;
                dict.GetCustomProperty(id.Trim(), ref value);
                string text = value == null ? "" : new string(value.ToString().Where(c => !Path.GetInvalidFileNameChars().Contains(c)).ToArray()).Trim();
                if (text.Length > 0)
                {
                    values.Add(text);
                }
            }
            string folder = Path.GetDirectoryName(dictFileSpec);
            string extension = Path.GetExtension(dictFileSpec);
            string name = string.Join(UserSettController.QuickAccess.Dict_RenameNewDictFilenameSeparator, values);
            string target = Path.Combine(folder, name + extension);
            if (values.Count == 0 || string.Equals(target, dictFileSpec, StringComparison.OrdinalIgnoreCase))
            {
                return result;
            }
            for (int i = 1; File.Exists(target); i++)
            {
                target = Path.Combine(folder, name + "_" + i + extension);
            }
            try
            {
                if (keepOriginal)
                {
                    DictContWrapper.copyDictationWithNewName(dictFileSpec, target, multipleFiles ? enDictationRefreshMode.REFRESH_AT_END : enDictationRefreshMode.REFRESH_ONE_BY_ONE);
                }
                else
                {
                    DictContWrapper.moveDictation(dictFileSpec, target);
                }
                result.OperationHappened = true;
                result.DestinationFileInfo = new FileInfo(target);
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
                result.ErrorHappened = true;
                result.LastException = ex;
            }
            return result;
        }
    }
}
