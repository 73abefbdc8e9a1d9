using System;
using System.Threading;
using SpExec.WebDrive.Client.ThreadParams;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive
{
    /// <summary>
    /// Runs a cloud operation in its own thread while a progress form shows its progress.
    /// </summary>
    internal class WebDriveProcess
    {
        internal void Start(ParameterizedThreadStart operation, WebDriveThreadParamBase threadParam, bool showProgressImmediately = true, bool cancelable = true)
        {
            Trace.LogEnter("WebDriveProcess", "Start");
            throw new NotImplementedException("W17: cloud operations are not joined yet.");
        }

        internal void Start(string dictationFileSpec, ParameterizedThreadStart operation, WebDriveThreadParamBase threadParam)
        {
            Trace.LogEnter("WebDriveProcess", "Start", "{0}", dictationFileSpec);
            throw new NotImplementedException("W17: cloud operations are not joined yet.");
        }
    }

    /// <summary>
    /// An error a cloud operation reported (the Worklist only names it).
    /// </summary>
    internal class WebDriveError
    {
    }
}
