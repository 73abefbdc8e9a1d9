using System;
using SpExec.WebDrive.Client.Interfaces;

namespace SpExec.WebDrive.Client.ViewModels.MultipleDictationOperations
{
    /// <summary>
    /// Changes the state of cloud dictations on the server and then locally through the view.
    /// </summary>
    public class ChangeDictationStateVM
    {
        private readonly IChangeDictationStateView _view;

        public ChangeDictationStateVM(IChangeDictationStateView view)
        {
            _view = view;
        }

        public bool TryLoginToWebDriveIfNeeded(string[] dictationFilePaths, ErrorHandlingType errorHandlingType)
        {
            throw new NotImplementedException("W17: the cloud server connection is not joined yet.");
        }

        public bool SetDictationState(string dictationFilePath, bool isDequeued)
        {
            throw new NotImplementedException("W17: the cloud server connection is not joined yet.");
        }
    }
}
