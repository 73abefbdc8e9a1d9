using System;
using System.IO;
using System.Threading;
using SpExec.WebDrive.Client.ThreadParams;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive
{
    /// <summary>
    /// Runs a cloud operation in its own thread while a progress form shows its progress.
    /// </summary>
    internal class WebDriveProcess
    {
        /// <summary>Without showProgressImmediately the form shows only once the operation took this long.</summary>
        private const int ProgressDelayMilliseconds = 500;

        /// <summary>
        /// Runs the operation with the thread parameter and returns when it has ended. A thread
        /// parameter that already has a progress form keeps it and no form is shown; the form's
        /// title is the given one, else the application's.
        /// </summary>
        internal void Start(ParameterizedThreadStart operation, WebDriveThreadParamBase threadParam, bool showProgressImmediately = true, bool cancelable = true, string title = null)
        {
            Trace.LogEnter("WebDriveProcess", "Start");
            if (threadParam.ProgressForm != null)
            {
                operation(threadParam);
                return;
            }
            using (FrmProgressWindow progressWindow = new FrmProgressWindow())
            {
                progressWindow.Text = title ?? Resources.WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC;
                progressWindow.CancelButtonVisible = cancelable;
                threadParam.ProgressForm = progressWindow;
                Exception operationException = null;
                Thread thread = new Thread(() =>
                {
                    try
                    {
                        operation(threadParam);
                    }
                    catch (Exception ex)
                    {
                        operationException = ex;
                    }
                    finally
                    {
                        progressWindow.End();
                    }
                });
                thread.Name = "WebDriveProcessThread";
                thread.IsBackground = true;
                thread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
                thread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
                thread.Start();
                // The form is modal while the operation runs; a short operation ends before it shows.
                if (!thread.Join(showProgressImmediately ? 0 : ProgressDelayMilliseconds))
                {
                    if (WorklistMainClass.I != null && WorklistMainClass.I.MainForm != null)
                    {
                        progressWindow.ShowDialog(WorklistMainClass.I.MainForm);
                    }
                    else
                    {
                        progressWindow.ShowDialog();
                    }
                }
                thread.Join();
                threadParam.ProgressForm = null;
                if (operationException != null)
                {
                    Trace.LogError(operationException);
                    threadParam.IsAborted = true;
                }
            }
        }

        /// <summary>
        /// Runs the operation on the dictation; the progress form names the dictation.
        /// </summary>
        internal void Start(string dictationFileSpec, ParameterizedThreadStart operation, WebDriveThreadParamBase threadParam)
        {
            Trace.LogEnter("WebDriveProcess", "Start", "{0}", dictationFileSpec);
            Start(operation, threadParam, false, true, Path.GetFileName(dictationFileSpec));
        }
    }

    /// <summary>
    /// An error a cloud operation reported (the Worklist only names it).
    /// </summary>
    internal class WebDriveError
    {
    }
}
