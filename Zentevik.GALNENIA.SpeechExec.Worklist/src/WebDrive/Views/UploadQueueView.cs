/*
 * Routes web drive feedback for the upload queue into an UploadQueuePanel instead of dialogs.
 * Errors become conflict info on the panel, with an optional button text, and plain messages are
 * dropped. The other methods reset the panel's aborting state, conflict info and current-upload
 * details.
 */
using SpExec.WebDrive.Client;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Panels.UploadQueue;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.Views
{
    public class UploadQueueView : WebDriveViewBase
    {
        /// <summary>
        /// Recovers the panel type from the base field with an as cast. The constructor accepts
        /// only an UploadQueuePanel.
        /// </summary>
        private UploadQueuePanel ProgressForm => _progressForm as UploadQueuePanel;

        public UploadQueueView(UploadQueuePanel progressForm) : base(progressForm)
        {
            Trace.LogEnter("UploadQueueView", "UploadQueueView");
        }

        public void ResetIsAborting()
        {
            Trace.LogEnter("UploadQueueView", "ResetIsAborting");
            ProgressForm.ResetIsAborting();
        }

        public void ClearConflictInfo()
        {
            Trace.LogEnter("UploadQueueView", "ClearConflictInfo");
            ProgressForm.ClearConflictInfo();
        }

        public void ClearCurrentUploadInfo()
        {
            Trace.LogEnter("UploadQueueView", "ClearCurrentUploadInfo");
            // An empty file spec together with the reset additional value leaves no trace of the
            // previous upload on the panel.
            SetDictationFileSpec(string.Empty);
            ProgressForm.ResetAdditionalInformationValue();
        }

        protected override void DisplayWebDriveExceptionError(string errorMessage)
        {
            // Ordinary errors pass a null button text; only the upload-queue variant supplies one.
            ProgressForm.SetConflictInfo(errorMessage, null);
        }

        protected override void DisplayWebDriveExceptionErrorForUploadQueue(string errorMessage, string buttonText)
        {
            ProgressForm.SetConflictInfo(errorMessage, buttonText);
        }

        protected override void DisplayWebDriveMessage(string message, string title, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
        }
    }
}
