using System;
using SpExec.WebDrive.Client.Interfaces;

namespace SpExec.WebDrive.Client.ViewModels.MultipleDictationOperations
{
    /// <summary>
    /// Synchronises dictations with the cloud around a local operation: logs in, fetches the
    /// current version of a dictation before the operation and uploads it after.
    /// </summary>
    public class CommonDictationUploadVM
    {
        private readonly IWebDriveViewBase _view;
        private readonly GetWebDriveFileTypes _fileTypes;

        public CommonDictationUploadVM(IWebDriveViewBase view, GetWebDriveFileTypes fileTypes)
        {
            _view = view;
            _fileTypes = fileTypes;
        }

        public bool TryLoginToWebDriveIfNeeded(string[] dictationFilePaths, ErrorHandlingType errorHandlingType = ErrorHandlingType.Quiet)
        {
            throw new NotImplementedException("W17: the cloud server connection is not joined yet.");
        }

        public bool SynchronizeSourceDictation(string dictationFilePath)
        {
            throw new NotImplementedException("W17: the cloud server connection is not joined yet.");
        }

        public bool AddDictationToUploadQueue(string dictationFilePath)
        {
            throw new NotImplementedException("W17: the cloud server connection is not joined yet.");
        }

        public bool AddDictationToUploadQueueWithNewName(string dictationFilePath, string newFileName)
        {
            throw new NotImplementedException("W17: the cloud server connection is not joined yet.");
        }

        public bool UploadChangedDictation(string dictationFilePath, bool uploadAudio)
        {
            throw new NotImplementedException("W17: the cloud server connection is not joined yet.");
        }
    }
}
