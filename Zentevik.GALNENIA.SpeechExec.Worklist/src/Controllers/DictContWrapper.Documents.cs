using System;
using System.IO;
using System.Linq;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Shared.Exceptions;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    internal static partial class DictContWrapper
    {
        /// <summary>
        /// The document operations of the dictation files.
        /// </summary>
        internal static class DictFileManEx
        {
            private static readonly string[] s_notAttachable = { ".dss", ".ds2", ".dra", DictationProperty.XML_EXTENSION };

            /// <summary>
            /// Copies the document next to the dictation under the dictation's name (encrypted with
            /// the password when given), replacing the one attached before, and names it in the
            /// property. Audio, dictation and properties files are no documents.
            /// </summary>
            /// <exception cref="ExInvalidFile">The file is no document.</exception>
            internal static void AttachDocument(string dictFileSpec, string propertyIdentifier, string documentFileSpec, string password, out string mainDocumentExtension)
            {
                Trace.LogEnter("DictFileManEx", "AttachDocument", "{0}, {1}, {2}", dictFileSpec, propertyIdentifier, documentFileSpec);
                mainDocumentExtension = Path.GetExtension(documentFileSpec);
                if (documentFileSpec.fileHasMediaExtension() || s_notAttachable.Contains(mainDocumentExtension, StringComparer.OrdinalIgnoreCase))
                {
                    throw new ExInvalidFile(documentFileSpec);
                }
                IDictationProperty dict = getDictationPropertyObject(dictFileSpec);
                object previous = null;
                dict.GetCustomProperty(propertyIdentifier, false, ref previous);
                string sFolder = Path.GetDirectoryName(dictFileSpec);
                if (!String.IsNullOrEmpty(previous as string) && File.Exists(Path.Combine(sFolder, (string)previous)))
                {
                    File.Delete(Path.Combine(sFolder, (string)previous));
                }
                string sDocumentName = Path.GetFileNameWithoutExtension(dictFileSpec) + mainDocumentExtension;
                string sTarget = Path.Combine(sFolder, sDocumentName);
                File.Copy(documentFileSpec, sTarget, true);
                if (password != null)
                {
                    DictFileMan.EncryptFileWithSpeechExecEncryption(sTarget, password);
                }
                dict.SetCustomProperty(propertyIdentifier, sDocumentName);
                dict.SaveDictationProperties();
                DictPropController.SaveFileToCache(dict);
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
