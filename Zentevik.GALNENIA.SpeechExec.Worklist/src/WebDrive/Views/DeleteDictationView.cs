/*
 * Removes dictation files either from the upload queue or from disk. DequeueDictation and
 * DeleteDictation are separate steps, so the caller decides their order. The recycle-bin choice
 * comes from the thread parameter and stays false when the public constructor is used.
 */
using Zentevik.GALNENIA.SpeechExec.Common.Interfaces;
using SpExec.WebDrive.Client.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Core;
using SpExec.WebDrive.Client;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.UploadQueue;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.Views
{
    public class DeleteDictationView : WebDriveViewBase, IDeleteDictationView
    {
        private bool _deleteToRecycleBin;
        public DeleteDictationView(IProgressCallback progressForm) : base(progressForm)
        {
        }

        internal DeleteDictationView(DeleteFilesThreadParam deleteFilesThreadParam, bool updateProgressPercent)
            : base(deleteFilesThreadParam.ProgressCallback, updateProgressPercent)
        {
            _deleteToRecycleBin = deleteFilesThreadParam.DeleteToRecycleBin;
        }

        public DequeueForDeleteResult DequeueDictation(string dictationFilePath)
        {
            var dequeueResult = WebDriveQueueUploader.I.DequeueDictationIfInQueue(dictationFilePath);

            // Any result other than NotInQueue or Dequeued is reported as DequeueError.
            switch (dequeueResult)
            {
                case DequeueResult.NotInQueue:
                    return DequeueForDeleteResult.DictNotInQueue;

                case DequeueResult.Dequeued:
                    return DequeueForDeleteResult.DictDequeued;

                default:
                    return DequeueForDeleteResult.DequeueError;
            }
        }

        public void DeleteDictation(string dictationFilePath)
        {
            // The read-only flag is cleared and the file is closed in the player first, so the
            // move or delete below works on a writable, closed file.
            DictContWrapper.DictFileMan.HandleReadOnlyFlag(dictationFilePath,false);
            PlayRecController.I.closeFileIfOpened(dictationFilePath);

            // Web drive paths are always deleted outright, even when the recycle bin was
            // requested.
            if (_deleteToRecycleBin && !ObjectFactory.GetInstance<WebDriveUtility>().IsWebDrivePath(dictationFilePath))
                DictContWrapper.DictFileMan.MoveToRecycleBin(dictationFilePath);
            else
                DictContWrapper.DictFileMan.Delete(dictationFilePath);
            // The cached properties are dropped last, once the file itself is gone.
            DictContWrapper.DictPropController.DeleteFileFromCache(dictationFilePath);
        }
    }
}
