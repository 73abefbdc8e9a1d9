using System;

namespace SpExec.WebDrive.Client.Interfaces
{
    /// <summary>
    /// The Worklist side of a cloud operation: progress, messages and the dictation worked on.
    /// </summary>
    public interface IWebDriveViewBase
    {
        string DictationFileSpec { get; }

        /// <summary>Tells where the dictation ended up (after a rename).</summary>
        void SetDictationFileSpec(string dictationFileSpec);

        /// <summary>Reports an error of the operation to the user.</summary>
        void HandleException(Exception ex);

        void InterruptBackgroundSynchronizationAndWaitForExitIfRunning();
    }
}
