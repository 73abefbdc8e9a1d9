using System;
using SpExec.WebDrive.Client.Helpers;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Core;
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
            Trace.LogEnter("ChangeDictationStateVM", "TryLoginToWebDriveIfNeeded");
            return WebDriveDictation.TryLogin(_view, dictationFilePaths, errorHandlingType);
        }

        /// <summary>
        /// Fetches the server's version and checks it out, lets the view set the state here,
        /// uploads the changed dictation and checks it in. A dictation taken out of the upload
        /// queue goes back in instead of being uploaded.
        /// </summary>
        public bool SetDictationState(string dictationFilePath, bool isDequeued)
        {
            Trace.LogEnter("ChangeDictationStateVM", "SetDictationState", "{0}, {1}", dictationFilePath, isDequeued);
            if (WebDriveDictation.Of(dictationFilePath) == null || isDequeued)
            {
                _view.SetDictationState(dictationFilePath);
                return !isDequeued || WebDriveDictation.Perform(_view, dictationFilePath, (dictation, client) => dictation.Queue(ObjectFactory.GetInstance<Controllers.ConnectionManager>().AccountName), false);
            }
            return WebDriveDictation.Perform(_view, dictationFilePath, (dictation, client) =>
            {
                dictation.Download(client, true);
                dictation.CheckOut(client);
                try
                {
                    _view.SetDictationState(dictationFilePath);
                    dictation.Upload(client, true);
                }
                finally
                {
                    dictation.CheckIn(client);
                }
            });
        }
    }
}
