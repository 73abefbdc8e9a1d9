/*
 * Shows a modal Yes/No question through the static showDialog overloads. They build a private
 * instance, fill in the title, message, icon and countdown state, and start the timer before
 * ShowDialog blocks. Each timer tick counts one second down and refreshes the countdown label.
 * When the count reaches zero the form closes itself with the preset result. Without a positive
 * countdown the label is hidden, the timer never starts and only the buttons can answer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms.AutoDismiss
{
    /// <summary>
    /// Asks a Yes/No question. With a countdown it answers by itself after that many seconds,
    /// showing the remaining time with the given text ("{0}" is the number of seconds).
    /// </summary>
    internal class FrmAskQuestion : FrmBase
    {
        private readonly Label m_lblMessage = new Label { Dock = DockStyle.Fill, Padding = new Padding(8), TextAlign = ContentAlignment.MiddleLeft };
        private readonly Label m_lblCountdown = new Label { Dock = DockStyle.Bottom, Height = 20, Padding = new Padding(8, 0, 0, 0) };
        private readonly PictureBox m_picIcon = new PictureBox { Dock = DockStyle.Left, Width = 48, SizeMode = PictureBoxSizeMode.CenterImage };
        private readonly System.Windows.Forms.Timer m_timer = new System.Windows.Forms.Timer { Interval = 1000 };
        private int m_iSecondsLeft;
        private DialogResult m_autoResult;
        private string m_sCountdownText;

        private FrmAskQuestion()
        {
            DialogLayout.SetFixedDialog(this, FormStartPosition.CenterScreen, new Size(420, 150));
            Controls.Add(m_lblMessage);
            Controls.Add(m_picIcon);
            Controls.Add(m_lblCountdown);
            DialogLayout.AddButtonRow(this, new Button { Text = "Yes", DialogResult = DialogResult.Yes }, new Button { Text = "No", DialogResult = DialogResult.No });
            m_timer.Tick += onTick;
        }

        internal static DialogResult showDialog(string sTitle, string sMessage)
        {
            return showDialog(sTitle, sMessage, SystemIcons.Question, 0, DialogResult.None, null);
        }

        internal static DialogResult showDialog(string sTitle, string sMessage, Icon icon, int iAutoDismissSeconds, DialogResult autoResult, string sCountdownText)
        {
            using (FrmAskQuestion frm = new FrmAskQuestion())
            {
                frm.Text = sTitle;
                frm.m_lblMessage.Text = sMessage;
                frm.m_picIcon.Image = icon == null ? null : icon.ToBitmap();
                frm.m_iSecondsLeft = iAutoDismissSeconds;
                frm.m_autoResult = autoResult;
                frm.m_sCountdownText = sCountdownText;
                // The label and timer are set up before ShowDialog because that call blocks until
                // the form closes; a count of zero or less leaves both off.
                frm.m_lblCountdown.Visible = iAutoDismissSeconds > 0;
                frm.showCountdown();
                if (iAutoDismissSeconds > 0) frm.m_timer.Start();
                return frm.ShowDialog();
            }
        }

        private void showCountdown()
        {
            // A null or empty text shows the bare number; otherwise the seconds go into "{0}", so
            // "Closing in {0} s" with 5 left gives "Closing in 5 s".
            m_lblCountdown.Text = string.IsNullOrEmpty(m_sCountdownText) ? m_iSecondsLeft.ToString() : string.Format(m_sCountdownText, m_iSecondsLeft);
        }

        private void onTick(object sender, EventArgs e)
        {
            m_iSecondsLeft--;
            showCountdown();
            // Example: starting at 3, the ticks leave 2, 1 and 0. The third tick, about three
            // seconds in, stops the timer and sets the result, which closes the modal form.
            if (m_iSecondsLeft > 0) return;
            m_timer.Stop();
            DialogResult = m_autoResult;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) m_timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
