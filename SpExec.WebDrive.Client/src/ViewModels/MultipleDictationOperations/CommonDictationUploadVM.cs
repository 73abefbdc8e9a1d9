using System;
using SpExec.WebDrive.Client.Helpers;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Core;
using SpExec.WebDrive.Client.Controllers;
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
            Trace.LogEnter("CommonDictationUploadVM", "TryLoginToWebDriveIfNeeded");
            return WebDriveDictation.TryLogin(_view, dictationFilePaths, errorHandlingType);
        }

        /// <summary>
        /// Fetches the server's version of the dictation; the audio file only when the file types
        /// asked for take it (the light types leave an audio file not here on the server).
        /// </summary>
        public bool SynchronizeSourceDictation(string dictationFilePath)
        {
            Trace.LogEnter("CommonDictationUploadVM", "SynchronizeSourceDictation", "{0}", dictationFilePath);
            return WebDriveDictation.Perform(_view, dictationFilePath, (dictation, client) => dictation.Download(client, _fileTypes != GetWebDriveFileTypes.LightWebdriveFiles_Undownloaded));
        }

        /// <summary>Records the dictation's local changes in the cache and queues it for upload.</summary>
        public bool AddDictationToUploadQueue(string dictationFilePath)
        {
            Trace.LogEnter("CommonDictationUploadVM", "AddDictationToUploadQueue", "{0}", dictationFilePath);
            return WebDriveDictation.Perform(_view, dictationFilePath, (dictation, client) => dictation.Queue(ObjectFactory.GetInstance<ConnectionManager>().AccountName), false);
        }

        /// <summary>
        /// The dictation was replaced here by one of the new name: both are queued, the old one
        /// to be deleted on the server, the new one to be uploaded.
        /// </summary>
        public bool AddDictationToUploadQueueWithNewName(string dictationFilePath, string newFileName)
        {
            Trace.LogEnter("CommonDictationUploadVM", "AddDictationToUploadQueueWithNewName", "{0}, {1}", dictationFilePath, newFileName);
            return AddDictationToUploadQueue(dictationFilePath) && AddDictationToUploadQueue(newFileName);
        }

        /// <summary>Uploads the dictation's changed files now (its audio file only with uploadAudio or when the server has none).</summary>
        public bool UploadChangedDictation(string dictationFilePath, bool uploadAudio)
        {
            Trace.LogEnter("CommonDictationUploadVM", "UploadChangedDictation", "{0}, {1}", dictationFilePath, uploadAudio);
            return WebDriveDictation.Perform(_view, dictationFilePath, (dictation, client) => dictation.Upload(client, uploadAudio));
        }
    }
}
