using System;
using SpExec.WebDrive.Client.Helpers;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Core;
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

        /// <summary>
        /// Renames the dictation's files here, on the server and in the cache; the view learns the
        /// new path. A dictation taken out of the upload queue for the rename goes back in under
        /// its new name.
        /// </summary>
        public bool Rename(string dictationFilePath, string newDictationFilePath, bool isDequeued)
        {
            Trace.LogEnter("RenameDictationVM", "Rename", "{0}, {1}, {2}", dictationFilePath, newDictationFilePath, isDequeued);
            return WebDriveDictation.Perform(_view, dictationFilePath, (dictation, client) =>
            {
                string newPath = dictation.Rename(client, System.IO.Path.GetFileName(newDictationFilePath));
                if (isDequeued)
                {
                    WebDriveDictation.Of(newPath).Queue(ObjectFactory.GetInstance<Controllers.ConnectionManager>().AccountName);
                }
                _view.SetDictationFileSpec(newPath);
            });
        }
    }
}
