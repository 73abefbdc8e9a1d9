using System;
using SpExec.WebDrive.Client.Helpers;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Core;
using SpExec.WebDrive.Client.Interfaces;

namespace SpExec.WebDrive.Client.ViewModels.SingleDictationOperations
{
    /// <summary>
    /// Checks a cloud dictation out for recording or transcription and back in when it is finished, suspended, deleted or cancelled.
    /// </summary>
    public class RecordOrTranscribeDictationVM
    {
        private readonly IRecordOrTranscribeDictationView _view;

        public RecordOrTranscribeDictationVM(IRecordOrTranscribeDictationView view)
        {
            _view = view;
        }

        /// <summary>Fetches the server's version of the dictation, its audio file too.</summary>
        public bool SynchronizeSourceDictation(string dictationFilePath)
        {
            Trace.LogEnter("RecordOrTranscribeDictationVM", "SynchronizeSourceDictation", "{0}", dictationFilePath);
            return WebDriveDictation.Perform(_view, dictationFilePath, (dictation, client) => dictation.Download(client, true));
        }

        /// <summary>
        /// Fetches the server's version and checks the dictation out; when another user has it
        /// checked out, the check-out stops (the view learns it) and gives false.
        /// </summary>
        public bool CheckOut(string dictationFilePath)
        {
            Trace.LogEnter("RecordOrTranscribeDictationVM", "CheckOut", "{0}", dictationFilePath);
            return WebDriveDictation.Perform(_view, dictationFilePath, (dictation, client) =>
            {
                dictation.Download(client, true);
                try
                {
                    dictation.CheckOut(client);
                }
                catch (Exception ex) when (WebDriveDictation.IsCheckedOutByOther(ex))
                {
                    _view.IsCheckOutStopped = true;
                    throw;
                }
            });
        }

        /// <summary>Uploads the changed dictation and checks it in.</summary>
        public bool FinishOrSuspend(string dictationFilePath)
        {
            Trace.LogEnter("RecordOrTranscribeDictationVM", "FinishOrSuspend", "{0}", dictationFilePath);
            return WebDriveDictation.Perform(_view, dictationFilePath, (dictation, client) =>
            {
                dictation.Upload(client, true);
                dictation.CheckIn(client);
            });
        }

        /// <summary>
        /// The dictation was saved under a new name: the old one is checked in and deleted on the
        /// server, the new one uploaded; the view learns the new path.
        /// </summary>
        public bool FinishOrSuspendWithNewName(string dictationFilePath, string newDictationFilePath)
        {
            Trace.LogEnter("RecordOrTranscribeDictationVM", "FinishOrSuspendWithNewName", "{0}, {1}", dictationFilePath, newDictationFilePath);
            return WebDriveDictation.Perform(_view, dictationFilePath, (dictation, client) =>
            {
                dictation.CheckIn(client);
                dictation.Upload(client, true);
                WebDriveDictation.Of(newDictationFilePath).Upload(client, true);
                _view.SetDictationFileSpec(newDictationFilePath);
            });
        }

        /// <summary>Checks the dictation in and deletes it on the server and in the cache.</summary>
        public bool Delete(string dictationFilePath)
        {
            Trace.LogEnter("RecordOrTranscribeDictationVM", "Delete", "{0}", dictationFilePath);
            return WebDriveDictation.Perform(_view, dictationFilePath, (dictation, client) =>
            {
                dictation.CheckIn(client);
                dictation.Delete(client);
            });
        }

        /// <summary>Checks the dictation in unchanged.</summary>
        public bool Cancel(string dictationFilePath)
        {
            Trace.LogEnter("RecordOrTranscribeDictationVM", "Cancel", "{0}", dictationFilePath);
            return WebDriveDictation.Perform(_view, dictationFilePath, (dictation, client) => dictation.CheckIn(client));
        }
    }
}
