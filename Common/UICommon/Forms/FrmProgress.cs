/*
 * Lays out a fixed progress dialog with a text line, a bar clamped to 0–100, an optional log
 * listing each non-empty progress text, and a cancel button that only raises CancelButtonClicked.
 * SecondPaint is raised once, either on the second paint or from a call posted when the window is
 * shown, whichever comes first. Because OnShown calls the base class, showing the window also
 * releases threads waiting in Begin or End.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms.ProgressForms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Resources;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms
{
    /// <summary>
    /// A progress window: a text, a bar and a cancel button; with a log, every progress text is
    /// also listed. SecondPaint comes once the window has been painted twice, when it shows.
    /// </summary>
    public class FrmProgress : FrmBeginEndCallbackBase
    {
        private readonly Label _lblProgress = new Label { AutoSize = false, Dock = DockStyle.Top, Height = 36 };
        private readonly ProgressBar _progressBar = new ProgressBar { Dock = DockStyle.Top, Height = 18 };
        private readonly ListBox _log = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly Button _btnCancel = new Button { Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Width = 100 };
        private int _paintCount;
        private bool _secondPaintRaised;

        public FrmProgress() : this(false) { }

        public FrmProgress(bool showLog)
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Padding = new Padding(10);
            ClientSize = new Size(420, showLog ? 260 : 120);
            _btnCancel.Text = UICommonStrings.TEXT_CANCEL;
            _btnCancel.Location = new Point(ClientSize.Width - _btnCancel.Width - 10, ClientSize.Height - _btnCancel.Height - 10);
            _btnCancel.Click += (s, e) => CancelButtonClicked?.Invoke(this, e);
            var bottom = new Panel { Dock = DockStyle.Bottom, Height = 40 };
            bottom.Controls.Add(_btnCancel);
            // This replaces the form-relative place set above. The panel still has its default
            // width of 200 here, so the button lands at x 100. Anchored right, it keeps a zero gap
            // to the right edge once docking widens the panel.
            _btnCancel.Location = new Point(bottom.Width - _btnCancel.Width, 10);
            _btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _log.Visible = showLog;
            // Later docked controls are laid out first: the label takes the top, the bar goes
            // under it, the panel takes the bottom and the log fills the middle, which stays blank
            // while the log is hidden.
            Controls.Add(_log);
            Controls.Add(bottom);
            Controls.Add(_progressBar);
            Controls.Add(_lblProgress);
        }

        public event EventHandler CancelButtonClicked;

        public event EventHandler SecondPaint;

        public bool IsCancelVisible { get => _btnCancel.Visible; set => _btnCancel.Visible = value; }

        public bool IsProgressVisible { get => _progressBar.Visible; set => _progressBar.Visible = value; }

        public string CancelButtonText { get => _btnCancel.Text; set => _btnCancel.Text = value; }

        public string ProgressText
        {
            get => _lblProgress.Text;
            set
            {
                _lblProgress.Text = value;
                // Only a visible log records texts, and setting TopIndex scrolls it to the newest
                // line.
                if (_log.Visible && !string.IsNullOrEmpty(value))
                {
                    _log.Items.Add(value);
                    _log.TopIndex = _log.Items.Count - 1;
                }
            }
        }

        /// <summary>
        /// A bar with the default 0–100 range throws on values outside it, so 150 is stored as 100
        /// and -5 as 0.
        /// </summary>
        public int ProgressValue { get => _progressBar.Value; set => _progressBar.Value = Math.Max(0, Math.Min(100, value)); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (++_paintCount >= 2)
            {
                RaiseSecondPaint();
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // A window that gets no second paint message still starts its work once shown.
            BeginInvoke(new Action(RaiseSecondPaint));
        }

        private void RaiseSecondPaint()
        {
            // Both callers run on the window's thread, so this flag alone keeps the event to a
            // single raising.
            if (_secondPaintRaised)
            {
                return;
            }
            _secondPaintRaised = true;
            SecondPaint?.Invoke(this, EventArgs.Empty);
        }
    }
}
