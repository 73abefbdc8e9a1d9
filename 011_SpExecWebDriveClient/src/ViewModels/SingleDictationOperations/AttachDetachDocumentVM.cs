using System;
using SpExec.WebDrive.Client.Interfaces;

namespace SpExec.WebDrive.Client.ViewModels.SingleDictationOperations
{
    /// <summary>
    /// Attaches a document to a cloud dictation or detaches it, on the server and locally through
    /// the view.
    /// </summary>
    public class AttachDetachDocumentVM
    {
        private readonly IAttachDetachDocumentView _view;

        public AttachDetachDocumentVM(IAttachDetachDocumentView view)
        {
            _view = view;
        }

        public bool DoAttachDetach(string dictationFilePath, DocumentOperationType operationType)
        {
            throw new NotImplementedException("W17: the cloud server connection is not joined yet.");
        }
    }
}
