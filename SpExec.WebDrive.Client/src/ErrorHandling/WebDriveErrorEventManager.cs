using System;
using System.ServiceModel;
using SpExec.WebDrive.Client.WebDriveServer;

namespace SpExec.WebDrive.Client.ErrorHandling
{
    /// <summary>
    /// The questions a cloud operation asks its view when the server reports a conflict or a
    /// subscription problem. A view answers by handling these events.
    /// </summary>
    public class WebDriveErrorEventManager
    {
        /// <summary>A dictation changed on both sides (file, changed by the same user).</summary>
        public event Func<string, bool, DictationConflictResolveType> DictationChangedErrorOccured;

        /// <summary>The subscription is suspended (account name); true goes on.</summary>
        public event Func<string, bool> SubscriptionSuspendedErrorOccured;

        /// <summary>The subscription is cancelled (file, account name).</summary>
        public event Action<string, string> SubscriptionCanceledErrorOccured;

        /// <summary>
        /// Raises the event of the error a cloud operation met, when it is one of them: the server's
        /// 409 (the dictation is changed by another user), its 403 (the subscription is suspended),
        /// a cancelled operation.
        /// </summary>
        public void Raise(Exception ex, string file, string accountName)
        {
            var fault = ex as FaultException<GenericFaultDetail>;
            int status = fault != null && fault.Detail.Exception is WebDriveServerRefusedException ? ((WebDriveServerRefusedException)fault.Detail.Exception).Status : 0;
            if (status == 409)
            {
                DictationChangedErrorOccured?.Invoke(file, false);
            }
            else if (status == 403)
            {
                SubscriptionSuspendedErrorOccured?.Invoke(accountName);
            }
            else if (ex is OperationCanceledException)
            {
                SubscriptionCanceledErrorOccured?.Invoke(file, accountName);
            }
        }
    }

    /// <summary>
    /// How a dictation changed both locally and on the server is resolved.
    /// </summary>
    public enum DictationConflictResolveType
    {
        Override,
    }
}
