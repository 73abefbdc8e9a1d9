using System;
using System.IO;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    internal static partial class DictContWrapper
    {
        /// <summary>
        /// The document operations of the dictation files.
        /// </summary>
        internal static class DictFileManEx
        {
            internal static void AttachDocument(string dictFileSpec, string propertyIdentifier, string documentFileSpec, string password, out string mainDocumentExtension)
            {
                throw new NotImplementedException("W: attach document");
            }
        }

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
