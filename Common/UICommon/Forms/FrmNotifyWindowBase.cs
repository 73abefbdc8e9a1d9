using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms
{
    /// <summary>
    /// A notification window shown above the taskbar's corner without taking the focus; with
    /// AutomaticallyClose it closes itself ShowBeforeFadeOut milliseconds after being shown.
    /// </summary>
    public class FrmNotifyWindowBase : FrmBase
    {
        private readonly Timer _closeTimer = new Timer();

        public FrmNotifyWindowBase()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            _closeTimer.Tick += (s, e) => { _closeTimer.Stop(); Close(); };
        }

        public bool AutomaticallyClose { get; set; }

        /// <summary>Milliseconds the window stays before it closes by itself.</summary>
        public int ShowBeforeFadeOut { get; set; } = 5000;

        /// <summary>The window's heading.</summary>
        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        protected override bool ShowWithoutActivation => true;

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            Location = new Point(area.Right - Width, area.Bottom - Height);
            if (AutomaticallyClose && ShowBeforeFadeOut > 0)
            {
                _closeTimer.Interval = ShowBeforeFadeOut;
                _closeTimer.Start();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _closeTimer.Dispose();
            base.Dispose(disposing);
        }
    }
}
