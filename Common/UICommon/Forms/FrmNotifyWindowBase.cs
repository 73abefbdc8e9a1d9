using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms
{
    /// <summary>
    /// A notification window shown above the taskbar's corner without taking the focus: a title
    /// bar with icon, title, context menu button and close button. With AutomaticallyClose it
    /// fades out (FadeOutStep steps over FadeOutDuration ms) ShowBeforeFadeOut ms after being shown.
    /// </summary>
    public class FrmNotifyWindowBase : FrmBase
    {
        private readonly Timer _closeTimer = new Timer();
        private readonly Timer _fadeTimer = new Timer();

        protected Panel panTitleBar;
        protected PictureBox pictIcon;
        protected Label lblTitle;
        protected TitleBarButton panContextMenuButton;
        protected TitleBarButton panCloseButton;

        /// <summary>Raised when the title bar's menu button is clicked.</summary>
        public event EventHandler ContextMenuButtonClick;

        public FrmNotifyWindowBase()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;

            // The title bar's parts lie on the form itself, above the bar (derived forms order and
            // place them); the buttons keep to the right edge.
            int width = ClientSize.Width;
            panTitleBar = new Panel { Dock = DockStyle.Top, Height = 24, Name = "panTitleBar" };
            pictIcon = new PictureBox { Bounds = new Rectangle(0, 0, 24, 24), SizeMode = PictureBoxSizeMode.CenterImage, Name = "pictIcon" };
            lblTitle = new Label { Bounds = new Rectangle(24, 0, width - 72, 24), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right, TextAlign = ContentAlignment.MiddleLeft, Name = "lblTitle" };
            panContextMenuButton = new TitleBarButton { Bounds = new Rectangle(width - 48, 0, 24, 24), Anchor = AnchorStyles.Top | AnchorStyles.Right, Name = "panContextMenuButton" };
            panCloseButton = new TitleBarButton { Bounds = new Rectangle(width - 24, 0, 24, 24), Anchor = AnchorStyles.Top | AnchorStyles.Right, Name = "panCloseButton" };
            Controls.AddRange(new Control[] { lblTitle, pictIcon, panContextMenuButton, panCloseButton, panTitleBar });

            panContextMenuButton.Click += (s, e) => ContextMenuButtonClick?.Invoke(this, e);
            panCloseButton.Click += (s, e) => Close();
            _closeTimer.Tick += (s, e) => { _closeTimer.Stop(); _fadeTimer.Interval = Math.Max(1, (int)(FadeOutDuration / Math.Max(1, FadeOutStep))); _fadeTimer.Start(); };
            _fadeTimer.Tick += onFadeTick;
        }

        public bool AutomaticallyClose { get; set; }

        /// <summary>Milliseconds the window stays before it fades out.</summary>
        public int ShowBeforeFadeOut { get; set; } = 5000;

        /// <summary>Milliseconds the fading takes.</summary>
        public double FadeOutDuration { get; set; } = 1000;

        /// <summary>Number of steps of the fading.</summary>
        public int FadeOutStep { get; set; } = 10;

        /// <summary>The window's opacity while shown.</summary>
        public double MaxTransparency { get; set; } = 1.0;

        /// <summary>The picture shown in the title bar.</summary>
        public Image Image
        {
            get { return pictIcon.Image; }
            set { pictIcon.Image = value; }
        }

        /// <summary>The window's heading.</summary>
        public string Title
        {
            get { return lblTitle.Text; }
            set { lblTitle.Text = value; Text = value; }
        }

        protected override bool ShowWithoutActivation => true;

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Opacity = MaxTransparency;
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            Location = new Point(area.Right - Width, area.Bottom - Height);
            if (AutomaticallyClose && ShowBeforeFadeOut > 0)
            {
                _closeTimer.Interval = ShowBeforeFadeOut;
                _closeTimer.Start();
            }
        }

        private void onFadeTick(object sender, EventArgs e)
        {
            Opacity -= MaxTransparency / Math.Max(1, FadeOutStep);
            if (Opacity > 0.01) return;
            _fadeTimer.Stop();
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _closeTimer.Dispose();
                _fadeTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>A flat button of the title bar showing its background image.</summary>
        public class TitleBarButton : Panel
        {
            /// <summary>Draws the button again in its normal (not hot) look.</summary>
            public void ResetAndRedraw()
            {
                Invalidate();
            }
        }
    }
}
