/*
 * Removes a list of offline recognition files from the recognition queue on a thread-pool worker
 * while a marquee progress window is shown. PerformQueueRemove packs the files, view and change
 * dates into a parameter object whose callback object is the progress window. It queues the worker
 * and then shows the window. The worker logs into the web drive when that is enabled, calls the
 * queue manager's Remove, and in its finally block resumes interrupted web-drive synchronization
 * and signals the end through the parameter's callback.
 */
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition;
using Zentevik.GALNENIA.SpeechExec.Recognition.Resources;
using Zentevik.GALNENIA.SpeechExec.Shared.Exceptions;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.Views;
using SpExec.WebDrive.Client;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.Controllers;
using SpExec.WebDrive.Client.Interfaces;
using SpExec.WebDrive.Client.ViewModels.MultipleDictationOperations;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.SR.QueueRemove
{
    internal class QueueRemoveProgressHelper
    {
        private QueueManager _srQueueManager;
        /// <summary>
        /// When true, the worker calls the two-argument Remove, which takes no change dates,
        /// instead of the overload that also takes the dates and false.
        /// </summary>
        private bool _removeFromBackground;

        internal QueueRemoveProgressHelper(QueueManager srQueueManager, bool removeFromBackground = false)
        {
            Trace.LogEnter(nameof(QueueRemoveProgressHelper),
                nameof(QueueRemoveProgressHelper));

            _srQueueManager = srQueueManager;
            _removeFromBackground = removeFromBackground;
        }

        internal void PerformQueueRemove(List<string> files, OfflineRecognitionView view, List<DateTime> lastChangeDates)
        {
            Trace.LogEnter(nameof(QueueRemoveProgressHelper),
                nameof(PerformQueueRemove));

            // The same list instances are handed to the worker, so changing them after this call
            // changes what the worker removes.
            SROfflineQueueRemoveProgressParam threadParam = new SROfflineQueueRemoveProgressParam(files, view, lastChangeDates);
            using (FrmProgressWindow progressFrm = new FrmProgressWindow())
            {
                progressFrm.CancelButtonEnabled = false;
                progressFrm.ProgressBarStyle = ProgressBarStyle.Marquee;
                progressFrm.Text = Strings.TEXT_REMOVING_ACTIVE_ITEMS_FROM_QUEUE;
                // Must be set before the work item is queued, because the worker reads its
                // progress and begin/end callbacks from this parameter.
                threadParam.CallbackObject = progressFrm;

                ThreadPool.QueueUserWorkItem(queueRemoveThreadWorker, threadParam);
                // The window is disposed by the using block once this call returns.
                SendToSRQueueAdapter.ShowProgressInMainThread(progressFrm);
            }
        }

        private void queueRemoveThreadWorker(object threadParam)
        {
            Trace.LogEnter(nameof(QueueRemoveProgressHelper),
                nameof(queueRemoveThreadWorker));

            // A non-matching object becomes null here and is rejected before the try block, so the
            // finally steps do not run for it.
            SROfflineQueueRemoveProgressParam param = threadParam as SROfflineQueueRemoveProgressParam;
            if (param == null)
            {
                throw new ExArgument("Thread parameter can not be null!");
            }
            try
            {
                // The 0–100 range is set even though the bar is in marquee style, which shows
                // activity rather than a percentage.
                param.ProgressCallback.Begin(0, 100);
                param.ProgressCallback.SetProgressLabel(Strings.TEXT_REMOVING_ACTIVE_ITEMS_FROM_QUEUE);

                FrmProgressWindow frmProgress = param.ProgressCallback as FrmProgressWindow;
                if (frmProgress != null)
                {
                    // Cancelling is hidden here as well as disabled in PerformQueueRemove, so the
                    // removal cannot be interrupted from the window.
                    frmProgress.CancelButtonVisible = false;
                }

                // With the web drive enabled, login must succeed first. On success the view model
                // is registered with ObjectFactory for later lookups. On failure, with errors
                // reported silently, the method returns without removing anything, though the
                // finally block still runs.
                if (ObjectFactory.GetInstance<WebDriveSettingsController>().IsWebDriveEnabled)
                {
                    CommonDictationUploadVM commonDictationUploadVm = new CommonDictationUploadVM(new WebDriveViewBase(param.ProgressCallback), GetWebDriveFileTypes.DictationsWithReplacementRules);
                    if (commonDictationUploadVm.TryLoginToWebDriveIfNeeded(param.Files.ToArray(), ErrorHandlingType.SilentErrorCallback))
                    {
                        ObjectFactory.RegisterInstance(commonDictationUploadVm);
                    }
                    else
                    {
                        return;
                    }
                }

                if (!_removeFromBackground)
                {
                    _srQueueManager.Remove(param.Files, param.View, param.LastChangeDates, false);
                }
                else
                {
                    _srQueueManager.Remove(param.Files, param.View);
                }
            }
            finally
            {
                // Runs on every exit from the try, including a failed login or an exception from
                // Remove, and resumes synchronization only when it was interrupted.
                if (WebDriveAutoSynchronizator.I.IsInterrupted)
                {
                    WebDriveAutoSynchronizator.I.StartOrResumeSynchronization();
                }

                // Called last, after synchronization has been resumed.
                param.BeginEndCallback.End();
            }
        }
    }

    /// <summary>
    /// Carries the worker's inputs; the progress and begin/end callbacks come from the base class.
    /// </summary>
    internal class SROfflineQueueRemoveProgressParam : ProgressOpThreadParamBase
    {
        private List<string> _files;
        private OfflineRecognitionView _view;
        private List<DateTime> _lastChangeDates;

        public SROfflineQueueRemoveProgressParam(List<string> files, OfflineRecognitionView view, List<DateTime> lastChangeDates)
        {
            Trace.LogEnter(nameof(SROfflineQueueRemoveProgressParam),
                nameof(SROfflineQueueRemoveProgressParam));

            _files = files;
            _view = view;
            _lastChangeDates = lastChangeDates;
        }

        public List<string> Files
        {
            get { return _files; }
            set { _files = value; }
        }

        public OfflineRecognitionView View
        {
            get { return _view; }
            set { _view = value; }
        }

        public List<DateTime> LastChangeDates
        {
            get { return _lastChangeDates; }
            set { _lastChangeDates = value; }
        }
    }
}
