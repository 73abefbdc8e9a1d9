/*
 * Asks about a file operation with up to five buttons in a right-to-left row. Each button records
 * its enFileOpDialogResult in FileOpDialogResult and closes the form with OK, so callers read
 * FileOpDialogResult rather than DialogResult. Yes to all, No to all and Cancel start hidden and
 * are shown through YesNoAllButtonsVisible and CancelButtonVisible. A positive AutoDismissTime
 * starts a one-second countdown in OnShown that presses Yes when it runs out.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FileOpDialogs
{
    /// <summary>
    /// Asks a question about a file operation with Yes and No, and for several files also Yes to
    /// all, No to all and Cancel. With AutoDismissTime set, it answers Yes by itself after that
    /// many seconds.
    /// </summary>
    internal class FrmFileOpDlgBase : FrmBase
    {
        private readonly Label m_lblMessage = new Label { Dock = DockStyle.Fill, Padding = new Padding(10) };
        private readonly FlowLayoutPanel m_panButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 40 };
        private readonly Button m_btnYes, m_btnNo, m_btnYesAll, m_btnNoAll, m_btnCancel;
        private readonly System.Windows.Forms.Timer m_timer = new System.Windows.Forms.Timer { Interval = 1000 };
        private int m_iSecondsLeft;

        internal FrmFileOpDlgBase()
        {
            DialogLayout.SetFixedDialog(this, FormStartPosition.CenterParent, new Size(460, 160));
            // In a right-to-left flow the first added button sits rightmost, so adding Cancel
            // first and Yes last shows Yes, No, Yes to all, No to all, Cancel from left to right.
            m_btnCancel = addButton("Cancel", enFileOpDialogResult.CANCEL);
            m_btnNoAll = addButton("No to all", enFileOpDialogResult.NO_ALL);
            m_btnYesAll = addButton("Yes to all", enFileOpDialogResult.YES_ALL);
            m_btnNo = addButton("No", enFileOpDialogResult.NO);
            m_btnYes = addButton("Yes", enFileOpDialogResult.YES);
            AcceptButton = m_btnYes;
            Controls.Add(m_lblMessage);
            Controls.Add(m_panButtons);
            YesNoAllButtonsVisible = false;
            CancelButtonVisible = false;
            m_timer.Tick += onTimerTick;
        }

        private Button addButton(string sText, enFileOpDialogResult result)
        {
            Button btn = new Button { Text = sText, AutoSize = true };
            btn.Click += (s, e) => { FileOpDialogResult = result; DialogResult = DialogResult.OK; };
            m_panButtons.Controls.Add(btn);
            return btn;
        }

        /// <summary>
        /// Starts as CANCEL, which is the value left when the form closes without any button being
        /// clicked.
        /// </summary>
        internal enFileOpDialogResult FileOpDialogResult { get; private set; } = enFileOpDialogResult.CANCEL;

        internal string DialogMessageText
        {
            get { return m_lblMessage.Text; }
            set { m_lblMessage.Text = value; }
        }

        internal bool YesNoAllButtonsVisible
        {
            get { return m_btnYesAll.Visible; }
            set { m_btnYesAll.Visible = m_btnNoAll.Visible = value; }
        }

        internal bool CancelButtonVisible
        {
            get { return m_btnCancel.Visible; }
            set { m_btnCancel.Visible = value; }
        }

        /// <summary>Seconds after which the dialog answers Yes by itself (0: never).</summary>
        internal int AutoDismissTime { get; set; }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The count is copied when the form is shown, so AutoDismissTime can be set at any
            // point before showing.
            m_iSecondsLeft = AutoDismissTime;
            if (m_iSecondsLeft > 0) m_timer.Start();
        }

        private void onTimerTick(object sender, EventArgs e)
        {
            // Example: AutoDismissTime 3 gives 2, 1 and 0 on successive ticks. The third tick,
            // about three seconds in, stops the timer and clicks Yes, giving YES with DialogResult
            // OK.
            if (--m_iSecondsLeft > 0) return;
            m_timer.Stop();
            m_btnYes.PerformClick();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) m_timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
