/*
 * Attaches a document file to a dictation and detaches it again, using the document path and
 * password given at construction. The password is kept as passed in and decrypted only at each
 * call, and a null or empty one is sent as null. AttachDocument turns an invalid-file error into a
 * message box and a false result, while DetachDocument lets every error reach its caller.
 */
using Zentevik.GALNENIA.SpeechExec.Common.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Shared.Exceptions;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using SpExec.WebDrive.Client.Interfaces;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.Views
{
    public class AttachDetachDocumentView : WebDriveViewBase, IAttachDetachDocumentView
    {
        private string _documentFilePath;
        /// <summary>
        /// Held in encrypted form and decrypted by FrmPwdDlg.EncryptionObject only at the point of
        /// use, so no field of this class holds the plain text.
        /// </summary>
        private string _password;

        public AttachDetachDocumentView(IProgressCallback progressForm, string documentFilePath, string password)
            : base(progressForm)
        {
            _documentFilePath = documentFilePath;
            _password = password;
        }

        public bool AttachDocument(string dictationFilePath)
        {
            try
            {
                string maindocumentExtension;
                // The extension reported for the main document is received but not used here. Only
                // ExInvalidFile is caught, so any other exception propagates to the caller.
                DictContWrapper.DictFileManEx.AttachDocument(dictationFilePath,
                                                         "MainDocumentFileName",
                                                         _documentFilePath,
                                                         string.IsNullOrEmpty(_password)
                                                             ? null
                                                             : FrmPwdDlg.EncryptionObject.DecryptString(_password),
                                                             out maindocumentExtension);
            }
            catch (ExInvalidFile)
            {
                FormManager.MsgBoxError(WLStrings.MESSAGE_ERROR_NOT_ALLOWED_FILE_TYPE_FOR_ATTACHED_DOCUMENT);
                return false;
            }
            return true;
        }

        public void DetachDocument(string dictationFilePath)
        {
            DictContWrapper.DictFileMan.DetachDocument(dictationFilePath,
                                                    "MainDocumentFileName",
                                                    _documentFilePath,
                                                    string.IsNullOrEmpty(_password)
                                                                    ? null
                                                                    : FrmPwdDlg.EncryptionObject.DecryptString(_password));
        }
    }
}
