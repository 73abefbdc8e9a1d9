using System;
using System.Drawing;
using System.Windows.Forms;
using SpeechExec.Core.UI.WinForms.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
    /// <summary>
    /// A modal wait window (a text and a running bar) for a long step such as starting the speech
    /// recognition engine. SecondPaint comes once, when the window shows: the caller does its work
    /// there and closes the window.
    /// </summary>
    public class FrmInitSREngine : FrmCoreBase
    {
        private readonly Label _label = new Label { Dock = DockStyle.Top, Height = 40 };
        private readonly ProgressBar _bar = new ProgressBar { Dock = DockStyle.Top, Height = 18, Style = ProgressBarStyle.Marquee };
        private bool _secondPaintRaised;

        public FrmInitSREngine()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Padding = new Padding(10);
            ClientSize = new Size(380, 90);
            Controls.Add(_bar);
            Controls.Add(_label);
        }

        public event EventHandler SecondPaint;

        public string FormText { get => Text; set => Text = value; }

        public string LabelText { get => _label.Text; set => _label.Text = value; }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Posted, so the window has painted before the caller's work starts.
            BeginInvoke(new Action(RaiseSecondPaint));
        }

        private void RaiseSecondPaint()
        {
            if (_secondPaintRaised) return;
            _secondPaintRaised = true;
            SecondPaint?.Invoke(this, EventArgs.Empty);
        }
    }
}
