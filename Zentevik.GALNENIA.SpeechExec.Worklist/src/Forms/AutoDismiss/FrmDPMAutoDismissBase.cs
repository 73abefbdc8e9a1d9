/*
 * Displays a message with an icon and an OK button. Callers set DialogMessageText, DialogIcon and
 * AutoDismissTime and then show the form. With a positive AutoDismissTime, a single timer interval
 * of that many seconds closes the form with OK, the same result as pressing the button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms.AutoDismiss
{
    /// <summary>
    /// A message with an icon and OK; with AutoDismissTime set it closes itself after that many
    /// seconds.
    /// </summary>
    internal class FrmDPMAutoDismissBase : FrmBase
    {
        private readonly Label m_lblMessage = new Label { Dock = DockStyle.Fill, Padding = new Padding(8), TextAlign = ContentAlignment.MiddleLeft };
        private readonly PictureBox m_picIcon = new PictureBox { Dock = DockStyle.Left, Width = 48, SizeMode = PictureBoxSizeMode.CenterImage };
        private readonly System.Windows.Forms.Timer m_timer = new System.Windows.Forms.Timer();
        private MessageBoxIcon m_icon;

        internal FrmDPMAutoDismissBase()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(420, 140);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(m_lblMessage);
            Controls.Add(m_picIcon);
            Controls.Add(ok);
            AcceptButton = ok;
            // The handler stops the timer first so it fires only once, then sets the result, which
            // closes a modal form.
            m_timer.Tick += (s, e) => { m_timer.Stop(); DialogResult = DialogResult.OK; };
        }

        internal string DialogMessageText
        {
            get { return m_lblMessage.Text; }
            set { m_lblMessage.Text = value; }
        }

        internal MessageBoxIcon DialogIcon
        {
            get { return m_icon; }
            set
            {
                m_icon = value;
                // Only Information, Warning, Error and Question map to a system icon; a value
                // equal to none of these, such as None, clears the picture.
                Icon icon = value == MessageBoxIcon.Information ? SystemIcons.Information
                    : value == MessageBoxIcon.Warning ? SystemIcons.Warning
                    : value == MessageBoxIcon.Error ? SystemIcons.Error
                    : value == MessageBoxIcon.Question ? SystemIcons.Question : null;
                m_picIcon.Image = icon == null ? null : icon.ToBitmap();
            }
        }

        /// <summary>Seconds after which the dialog closes by itself (0: it stays).</summary>
        internal int AutoDismissTime { get; set; }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The timer starts here, so the delay counts from when the form appears, not from when
            // the property was set. A value of zero or less keeps the form open; 5 gives a 5000 ms
            // interval.
            if (AutoDismissTime <= 0) return;
            m_timer.Interval = AutoDismissTime * 1000;
            m_timer.Start();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) m_timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
