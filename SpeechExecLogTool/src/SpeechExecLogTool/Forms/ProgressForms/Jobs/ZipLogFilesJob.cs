using System;
using System.Threading;
using System.Windows.Forms;
using SpeechExecLogTool.DataHandling;

namespace SpeechExecLogTool.Forms.ProgressForms.Jobs
{
    /// <summary>
    /// Zips the log files on a worker thread while the progress window shows. Returns false when
    /// the user aborted; an error of the zip is thrown again on the calling thread.
    /// </summary>
    internal class ZipLogFilesJob
    {
        internal static bool Run(IWin32Window owner, LogFileInfo[] files, string sZipFileName)
        {
            bool bRet = false;
            Exception error = null;
            using (var frmProgress = new FrmProgress("Zipping log files"))
            {
                var thread = new Thread(() =>
                {
                    try { bRet = Helper.ZipFiles(files, sZipFileName, frmProgress); }
                    catch (Exception ex) { error = ex; }
                }) { IsBackground = true };
                frmProgress.Shown += (s, e) => thread.Start();
                frmProgress.ShowDialog(owner);
                // End closes the window before ZipFiles returns; wait for its result.
                thread.Join();
            }
            if (error != null) throw error;
            return bRet;
        }
    }
}
