using System;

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
    }

    /// <summary>
    /// How a dictation changed both locally and on the server is resolved.
    /// </summary>
    public enum DictationConflictResolveType
    {
        Override,
    }
}
