namespace SpExec.WebDrive.Client.Interfaces
{
    /// <summary>
    /// The Worklist side of a cloud operation: progress, messages and the dictation worked on.
    /// </summary>
    public interface IWebDriveViewBase
    {
        string DictationFileSpec { get; }

        void InterruptBackgroundSynchronizationAndWaitForExitIfRunning();
    }
}
