using System;
using SpExec.WebDrive.Client.Helpers;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Core;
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

        /// <summary>
        /// Fetches the server's version and checks it out, lets the view attach or detach the
        /// document here, uploads the changed files (the document too, or deletes it on the
        /// server) and checks the dictation in. False when the view refused the document.
        /// </summary>
        public bool DoAttachDetach(string dictationFilePath, DocumentOperationType operationType)
        {
            Trace.LogEnter("AttachDetachDocumentVM", "DoAttachDetach", "{0}, {1}", dictationFilePath, operationType);
            bool attached = true;
            bool done = WebDriveDictation.Perform(_view, dictationFilePath, (dictation, client) =>
            {
                dictation.Download(client, true);
                dictation.CheckOut(client);
                try
                {
                    if (operationType == DocumentOperationType.Attach)
                    {
                        attached = _view.AttachDocument(dictationFilePath);
                    }
                    else
                    {
                        _view.DetachDocument(dictationFilePath);
                    }
                    dictation.Upload(client, false);
                }
                finally
                {
                    dictation.CheckIn(client);
                }
            });
            return done && attached;
        }
    }
}
