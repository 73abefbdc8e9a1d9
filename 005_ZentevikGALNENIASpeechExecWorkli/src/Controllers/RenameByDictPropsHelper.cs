using System;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// Renames a finished dictation after its properties, as the user's naming rule says (job W7).
    /// </summary>
    internal class RenameByDictPropsHelper
    {
        private static RenameByDictPropsHelper m_instance;

        internal static RenameByDictPropsHelper I
        {
            get { return m_instance ?? (m_instance = new RenameByDictPropsHelper()); }
        }

        internal FileOperationResult renameByDictProps(string dictFileSpec) { return renameByDictProps(dictFileSpec, false, false); }

        internal FileOperationResult renameByDictProps(string dictFileSpec, bool keepOriginal, bool multipleFiles) { throw new NotImplementedException(); }
    }
}
