/*
 * Shows a modal progress label, bar and cancel button for work that runs on another thread. Each
 * progress call that comes from another thread is posted to the UI thread with BeginInvoke, so the
 * worker never waits for the window. Cancel only sets IsAborting, and the worker has to check that
 * flag itself. End sets a flag and posts Close; if End comes before the window is shown, OnShown
 * closes it as soon as it appears.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common.Interfaces;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
    /// <summary>
    /// The modal progress window of a file operation that runs in another thread: the worker
    /// reports through <see cref="IProgressCallback"/> (any thread) and closes the window with End;
    /// Cancel asks the worker to stop (IsAborting).
    /// </summary>
    public class FrmProgressWindow : FrmBase, IProgressCallback, IBeginEndCallback
    {
        private readonly Label _lblProgress = new Label { Dock = DockStyle.Top, Height = 36, AutoEllipsis = true };
        private readonly ProgressBar _progressBar = new ProgressBar { Dock = DockStyle.Top, Height = 18 };
        private readonly Button _btnCancel = new Button { Anchor = AnchorStyles.Top | AnchorStyles.Right, Width = 100 };
        /// <summary>
        /// Set by End, so OnShown can close a window whose work finished before the window first
        /// appeared.
        /// </summary>
        private bool _ended;

        public FrmProgressWindow()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Padding = new Padding(10);
            ClientSize = new Size(420, 120);
            _btnCancel.Text = UICommonStrings.TEXT_CANCEL;
            // Disabling the button makes further clicks do nothing; the worker learns of the
            // cancel only through IsAborting.
            _btnCancel.Click += (s, e) => { IsAborting = true; _btnCancel.Enabled = false; };
            Panel bottom = new Panel { Dock = DockStyle.Bottom, Height = 40 };
            bottom.Controls.Add(_btnCancel);
            // The panel still has its default width at this point; the right anchor then keeps the
            // button flush with the panel's right edge once docking widens it.
            _btnCancel.Location = new Point(bottom.Width - _btnCancel.Width, 10);
            Controls.Add(bottom);
            Controls.Add(_progressBar);
            Controls.Add(_lblProgress);
        }

        public bool CancelButtonEnabled { get => _btnCancel.Enabled; set => _btnCancel.Enabled = value; }

        public bool CancelButtonVisible { get => _btnCancel.Visible; set => _btnCancel.Visible = value; }

        public ProgressBarStyle ProgressBarStyle { get => _progressBar.Style; set => _progressBar.Style = value; }

        /// <summary>
        /// Written on the UI thread by the cancel button and read by the worker thread.
        /// </summary>
        public bool IsAborting { get; private set; }

        public void Begin(int minimum, int maximum)
        {
            SetRange(minimum, maximum);
        }

        public void Begin()
        {
            Trace.LogEnter("FrmProgressWindow", "Begin");
        }

        /// <summary>The worker is done: the window closes (at once, or as soon as it shows).</summary>
        public void End()
        {
            Trace.LogEnter("FrmProgressWindow", "End");
            _ended = true;
            // Close is posted rather than called, so it runs on the UI thread even when End comes
            // from the worker. Without a window handle nothing is posted, and OnShown handles the
            // close instead.
            if (IsHandleCreated) BeginInvoke(new Action(Close));
        }

        public void Increment(int val)
        {
            // The sum is capped at Maximum: a value of 95 with maximum 100, incremented by 10,
            // gives 100 instead of a value the bar would reject.
            OnUiThread(() => _progressBar.Value = Math.Min(_progressBar.Maximum, _progressBar.Value + val));
        }

        public void SetProgressLabel(string progressLabel)
        {
            OnUiThread(() => _lblProgress.Text = progressLabel);
        }

        public void SetRange(int minimum, int maximum)
        {
            // Value is reset to the new minimum, because the old value may lie outside the new
            // range.
            OnUiThread(() => { _progressBar.Minimum = minimum; _progressBar.Maximum = maximum; _progressBar.Value = minimum; });
        }

        public void StepTo(int val)
        {
            // StepTo clamps to both ends: with range 0 to 100, a value of -5 gives 0 and 120 gives
            // 100.
            OnUiThread(() => _progressBar.Value = Math.Max(_progressBar.Minimum, Math.Min(_progressBar.Maximum, val)));
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (_ended) Close();
        }

        private void OnUiThread(Action action)
        {
            // From a worker thread the action is posted and runs later, in posting order; on the
            // UI thread it runs at once.
            if (InvokeRequired) BeginInvoke(action);
            else action();
        }
    }
}
