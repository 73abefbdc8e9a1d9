using Zentevik.GALNENIA.SpeechExec.Common.Interfaces;

namespace SpExec.WebDrive.Client.ThreadParams
{
    /// <summary>
    /// What a cloud operation running in its own thread is given: the progress form it reports
    /// to, and whether it was aborted.
    /// </summary>
    public class WebDriveThreadParamBase
    {
        public IProgressCallback ProgressForm { get; set; }

        public bool IsAborted { get; set; }
    }
}
