using System.ComponentModel;
using System.Diagnostics;
using Zentevik.GALNENIA.SpeechExec.Core.Threading.Exceptions;

namespace Zentevik.GALNENIA.SpeechExec.Core.Threading
{
    /// <summary>
    /// Starts other programs and documents for the program's windows.
    /// </summary>
    public class ProcessHelper
    {
        /// <summary>The error Windows gives when the user declines the elevation prompt.</summary>
        private const int ERROR_CANCELLED = 1223;

        /// <summary>Opens a file, program or web address with the shell.</summary>
        public Process Start(string fileName)
        {
            return Process.Start(new ProcessStartInfo(fileName) { UseShellExecute = true });
        }

        /// <summary>
        /// Runs the program with administrator rights, waits up to the timeout and answers its
        /// exit code (-1 while it still runs).
        /// </summary>
        public int StartElevated(string fileName, string workingDirectory, string arguments, int timeoutMs)
        {
            ProcessStartInfo info = new ProcessStartInfo(System.IO.Path.Combine(workingDirectory, fileName), arguments)
            {
                WorkingDirectory = workingDirectory,
                UseShellExecute = true,
                Verb = "runas",
            };
            try
            {
                using (Process process = Process.Start(info))
                {
                    return process.WaitForExit(timeoutMs) ? process.ExitCode : -1;
                }
            }
            catch (Win32Exception ex) when (ex.NativeErrorCode == ERROR_CANCELLED)
            {
                throw new UserCanceledElevationException(ex);
            }
        }

        /// <summary>Runs the work on a background worker and the completion handler after it.</summary>
        public void StartActionInBackgroundWorker(DoWorkEventHandler work, RunWorkerCompletedEventHandler completed)
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += work;
            worker.RunWorkerCompleted += completed;
            worker.RunWorkerAsync();
        }
    }
}
