using System;
using System.IO;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    internal static partial class DictContWrapper
    {
        /// <summary>
        /// Whether the document attached to the dictation (a path of its own, or a name in the
        /// dictation's folder) exists.
        /// </summary>
        internal static bool HasExistingAttachedDocument(string dictFileSpec, string mainDocumentFileName)
        {
            if (String.IsNullOrEmpty(mainDocumentFileName))
            {
                return false;
            }
            return File.Exists(Path.Combine(Path.GetDirectoryName(dictFileSpec), mainDocumentFileName));
        }
    }
}
