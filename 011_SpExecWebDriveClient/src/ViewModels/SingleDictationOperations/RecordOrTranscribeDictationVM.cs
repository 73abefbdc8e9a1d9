using System;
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

        public bool SynchronizeSourceDictation(string dictationFilePath)
        {
            throw new NotImplementedException("W17: the cloud server connection is not joined yet.");
        }

        public bool CheckOut(string dictationFilePath)
        {
            throw new NotImplementedException("W17: the cloud server connection is not joined yet.");
        }

        public bool FinishOrSuspend(string dictationFilePath)
        {
            throw new NotImplementedException("W17: the cloud server connection is not joined yet.");
        }

        public bool FinishOrSuspendWithNewName(string dictationFilePath, string newDictationFilePath)
        {
            throw new NotImplementedException("W17: the cloud server connection is not joined yet.");
        }

        public bool Delete(string dictationFilePath)
        {
            throw new NotImplementedException("W17: the cloud server connection is not joined yet.");
        }

        public bool Cancel(string dictationFilePath)
        {
            throw new NotImplementedException("W17: the cloud server connection is not joined yet.");
        }
    }
}
