/*
 * Adapts web drive synchronization for offline speech recognition. Errors are answered without
 * asking the user, progress goes to the recognition queue, and background-processed items are not
 * excluded.
 */
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.WebService;
using SpExec.WebDrive.Client.ErrorHandling;
using SpExec.WebDrive.Client.Exceptions;
using System;
using System.ServiceModel;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.Views
{
    public class OfflineSRSyncView : WebDriveViewBase
    {
        protected override void AttachEvents()
        {
            //all ok, ignore, just override change
            _eventManager.DictationChangedErrorOccured += (s, b) => DictationConflictResolveType.Override;
            // A suspended subscription yields false and a cancelled one is ignored, so none of the
            // three handlers asks the user anything.
            _eventManager.SubscriptionSuspendedErrorOccured += (s) => false;
            _eventManager.SubscriptionCanceledErrorOccured += (f, s) => { };
        }

        protected override void InternalUpdateProgressPercent(int percent)
        {
            SRController.I.QueueManager.ChangeRecognizedItemProgress(percent);
        }

        protected override void HandleWebDriveExceptions(Exception ex)
        {
            // A sync wrapper that has an inner exception is unwrapped recursively. The first
            // exception that is not such a wrapper is the one that gets logged and rethrown.
            if (ex is SynchronizeFromClientException && ex.InnerException != null)
            {
                HandleWebDriveExceptions(ex.InnerException);
            }
            else
            {
                // Fault exceptions are rethrown without being logged here.
                if (!(ex is FaultException))
                {
                    Trace.LogError(ex);
                }
                throw ex;
            }
        }

        protected override bool InternalExcludeBackgroundProcessedItems()
        {
            return false;
        }
    }
}
