using System;
using SpExec.WebDrive.Client.Interfaces;

namespace SpExec.WebDrive.Client.ViewModels.MultipleDictationOperations
{
    /// <summary>
    /// Deletes a cloud dictation: takes it out of the upload queue, removes it from the server, then deletes it locally through the view.
    /// </summary>
    public class DeleteDictationVM
    {
        private readonly IDeleteDictationView _view;

        public DeleteDictationVM(IDeleteDictationView view)
        {
            _view = view;
        }

        public bool Delete(string dictationFilePath)
        {
            throw new NotImplementedException("W17: the cloud server connection is not joined yet.");
        }
    }
}
