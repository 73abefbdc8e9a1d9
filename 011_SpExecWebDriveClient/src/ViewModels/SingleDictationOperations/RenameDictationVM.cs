using System;
using SpExec.WebDrive.Client.Interfaces;

namespace SpExec.WebDrive.Client.ViewModels.SingleDictationOperations
{
    /// <summary>
    /// Renames a cloud dictation on the server and locally.
    /// </summary>
    public class RenameDictationVM
    {
        private readonly IWebDriveViewBase _view;

        public RenameDictationVM(IWebDriveViewBase view)
        {
            _view = view;
        }

        public bool Rename(string dictationFilePath, string newDictationFilePath, bool isDequeued)
        {
            throw new NotImplementedException("W17: the cloud server connection is not joined yet.");
        }
    }
}
