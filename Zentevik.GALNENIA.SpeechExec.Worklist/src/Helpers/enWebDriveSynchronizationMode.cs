namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    /// <summary>How a change to a dictation reaches the cloud (WebDrive).</summary>
    internal enum enWebDriveSynchronizationMode
    {
        Off = 0,
        None = Off,
        Automatic = 1,
        UploadInQueue = 2,
    }
}
