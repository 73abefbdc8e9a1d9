using System;
using SpExec.WebDrive.Client.Helpers;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Core;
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
            Trace.LogEnter("DeleteDictationVM", "Delete", "{0}", dictationFilePath);
            if (_view.DequeueDictation(dictationFilePath) == DequeueForDeleteResult.DequeueError)
            {
                return false;
            }
            return WebDriveDictation.Perform(_view, dictationFilePath, (dictation, client) =>
            {
                dictation.Delete(client);
                _view.DeleteDictation(dictationFilePath);
            });
        }
    }
}
