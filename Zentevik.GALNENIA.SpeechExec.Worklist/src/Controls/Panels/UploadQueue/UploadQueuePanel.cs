/*
 * Shows the progress of a running upload and its last conflict in a pane, and lets the user stop
 * the upload from the conflict button. Progress arrives through the IProgressCallback methods and
 * text arrives through the internal setters. Each change goes through OnUiThread, so any thread
 * may call them. IsAborting is set only by the button and cleared only by ResetIsAborting, so it
 * stays set until that is called.
 */
using System;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common.Interfaces;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Panels.UploadQueue
{
    /// <summary>
    /// The upload queue pane: shows the dictation being uploaded to the cloud with its
    /// additional information and progress, and the last conflict with the button that resolves it.
    /// </summary>
    public class UploadQueuePanel : UserControl, IProgressCallback
    {
        private readonly ProgressBar m_progress = new ProgressBar { Dock = DockStyle.Top, Height = 16, Visible = false };
        private readonly Label m_lblCurrent = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 20 };
        private readonly Label m_lblAdditional = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 20 };
        private readonly Label m_lblConflict = new Label { Dock = DockStyle.Fill, AutoSize = false };
        private readonly Button m_btnConflict = new Button { Dock = DockStyle.Bottom, Visible = false };

        internal UploadQueuePanel()
        {
            // Docking runs from the last added control back, so the current label, additional
            // label and progress bar stack from the top, the button sits at the bottom and the
            // conflict label fills the rest.
            Controls.Add(m_lblConflict);
            Controls.Add(m_btnConflict);
            Controls.Add(m_progress);
            Controls.Add(m_lblAdditional);
            Controls.Add(m_lblCurrent);
            m_btnConflict.Click += (s, e) => IsAborting = true;
        }

        /// <summary>Set when the user stopped the upload by the conflict button.</summary>
        public bool IsAborting { get; private set; }

        internal void ResetIsAborting()
        {
            IsAborting = false;
        }

        internal void SetConflictInfo(string sMessage, string sButtonText)
        {
            OnUiThread(() =>
            {
                m_lblConflict.Text = sMessage ?? "";
                m_btnConflict.Text = sButtonText ?? "";
                // A null button text hides the button, and ClearConflictInfo relies on this to
                // remove both the message and the button.
                m_btnConflict.Visible = sButtonText != null;
            });
        }

        internal void ClearConflictInfo()
        {
            SetConflictInfo("", null);
        }

        public void SetProgressLabel(string sProgressLabel)
        {
            OnUiThread(() => m_lblCurrent.Text = sProgressLabel ?? "");
        }

        public void Begin()
        {
            Begin(0, 100);
        }

        public void Begin(int minimum, int maximum)
        {
            // The range is queued before the value, so the new minimum already lies inside the
            // range when it is set as the value.
            SetRange(minimum, maximum);
            OnUiThread(() =>
            {
                m_progress.Value = minimum;
                m_progress.Visible = true;
            });
        }

        public void End()
        {
            OnUiThread(() => m_progress.Visible = false);
        }

        public void SetRange(int minimum, int maximum)
        {
            OnUiThread(() =>
            {
                m_progress.Minimum = minimum;
                m_progress.Maximum = Math.Max(minimum, maximum);
            });
        }

        public void StepTo(int val)
        {
            // The value is clamped to the range: with 0..100, 130 gives 100 and -5 gives 0.
            OnUiThread(() => m_progress.Value = Math.Max(m_progress.Minimum, Math.Min(m_progress.Maximum, val)));
        }

        public void Increment(int val)
        {
            OnUiThread(() => StepTo(m_progress.Value + val));
        }

        internal void SetAdditionalInformationValue(string sValue)
        {
            OnUiThread(() => m_lblAdditional.Text = sValue ?? "");
        }

        internal void ResetAdditionalInformationValue()
        {
            SetAdditionalInformationValue("");
        }

        /// <summary>The upload thread reports here: the change is made on the pane's thread.</summary>
        private void OnUiThread(Action action)
        {
            // BeginInvoke queues the change without waiting, so the reporting thread never blocks,
            // and changes are applied in the order they were made.
            if (InvokeRequired) BeginInvoke(action);
            else action();
        }
    }
}
