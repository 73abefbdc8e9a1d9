/*
 * Deletes the source dictation after a move, then tidies the local web drive cache by removing the
 * dictation's subfolder if it is now empty. Dequeueing maps the upload queue's result the same way
 * as a normal delete does. The progress callback may be omitted and then defaults to null.
 */
using System;
using Zentevik.GALNENIA.SpeechExec.Common.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.UploadQueue;
using SpExec.WebDrive.Client;
using SpExec.WebDrive.Client.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.WebService;
using SpExec.WebDrive.Client.Interfaces;
using SpExec.WebDrive.Client.Interfaces.WebDriveService;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.Views
{
    public class DeleteSourceDictationAfterMoveView : WebDriveViewBase, IDeleteDictationView
    {
        public DeleteSourceDictationAfterMoveView(IProgressCallback progressForm = null) : base(progressForm)
        {
        }

        public void DeleteDictation(string dictationFilePath)
        {
            // The dictation is deleted before the try block, so a failure here propagates and the
            // folder cleanup is skipped.
            DictContWrapper.deleteDictation(dictationFilePath);

            try
            {
                var webDriveUtility = ObjectFactory.GetInstance<WebDriveUtility>();
                // The web folder id resolves both the local root path for the current subscription
                // and the subfolder chain between that root and the dictation.
                var webfolderId = webDriveUtility.GetWebfolderId(dictationFilePath);
                var localPath = webDriveUtility.GetLocalPathForWebfolderId(SubscriptionId, webfolderId);
                var dictationSubfolderPath = webDriveUtility.ConstructSubfolderHierarchy(SubscriptionId, webfolderId, dictationFilePath);
                // An empty subfolder path leaves nothing to remove, so only a non-empty hierarchy
                // is passed on to the cleanup.
                if (!String.IsNullOrEmpty(dictationSubfolderPath))
                {
                    ObjectFactory.GetInstance<LocalCacheHelper>().DeleteSubfolderIfEmpty(localPath, dictationSubfolderPath);
                }
            }
            catch
            {
                // We don't care about possible exceptions. We just want to delete subfolders.
            }
        }

        public DequeueForDeleteResult DequeueDictation(string dictationFilePath)
        {
            var dequeueResult = WebDriveQueueUploader.I.DequeueDictationIfInQueue(dictationFilePath);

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
    }
}
