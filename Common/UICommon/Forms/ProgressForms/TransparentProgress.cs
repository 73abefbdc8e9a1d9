/*
 * Shows a small borderless, slightly see-through window with a marquee bar and a cancel button
 * while a worker runs. The worker calls Begin and End from the base class, which wait for the
 * window to be shown and then run on its thread. DoEnd here closes the window. SetProgressLabel
 * may be called from any thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms.ProgressForms
{
    /// <summary>
    /// A small borderless progress window over its owner while a worker runs; it closes when the
    /// worker ends.
    /// </summary>
    public class TransparentProgress : FrmBeginEndCallbackBase
    {
        private readonly ProgressBar _progressBar = new ProgressBar { Style = ProgressBarStyle.Marquee, Dock = DockStyle.Fill };
        /// <summary>
        /// Clicking sets the window's DialogResult to Cancel.
        /// </summary>
        private readonly Button _btnCancel = new Button { Dock = DockStyle.Right, Width = 80, DialogResult = DialogResult.Cancel };

        public TransparentProgress()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            ClientSize = new Size(300, 30);
            Padding = new Padding(4);
            Opacity = 0.9;
            _btnCancel.Text = Resources.UICommonStrings.TEXT_CANCEL;
            // The Fill bar is added before the right-docked button, so the button takes its edge
            // first and the bar fills the rest.
            Controls.Add(_progressBar);
            Controls.Add(_btnCancel);
        }

        public bool RestorePositionInFirstPaint { get; set; }

        public bool CancelButtonVisible { get => _btnCancel.Visible; set => _btnCancel.Visible = value; }

        public bool ProgressBarVisible { get => _progressBar.Visible; set => _progressBar.Visible = value; }

        public bool CancelButtonEnabled { get => _btnCancel.Enabled; set => _btnCancel.Enabled = value; }

        /// <summary>Shows the text of the step in progress as the window's title.</summary>
        public void SetProgressLabel(string progressLabel)
        {
            // From another thread the call is posted to the window's thread and returns without
            // waiting.
            if (InvokeRequired) { BeginInvoke(new System.Action<string>(SetProgressLabel), progressLabel); return; }
            Text = progressLabel;
        }

        protected override void DoEnd()
        {
            Close();
        }
    }
}
