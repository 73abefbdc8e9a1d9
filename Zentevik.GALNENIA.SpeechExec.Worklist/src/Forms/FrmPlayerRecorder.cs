/*
 * Builds a player/recorder window whose buttons each call one command of the shared controller.
 * Five times a second, once the window is shown, it refreshes a position, length and state line
 * from that same controller. The record buttons are added only when the constructor's flag is set,
 * and the new-sequence button also needs the dictation's sequenced recording. While the controller
 * has a file open, a user close becomes the cancel command instead of closing. Any close that does
 * go ahead stops the timer, which is disposed with the form.
 */
using System;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
    /// <summary>
    /// The player/recorder window: the transport buttons, finish and suspend, the position and
    /// length of the dictation and a status line. Every button is a command of the
    /// PlayRecController; closing the window is the cancel command.
    /// </summary>
    internal class FrmPlayerRecorder : FrmBase
    {
        /// <summary>
        /// Supplies every command behind the buttons and every value the labels show, for the whole
        /// life of the form.
        /// </summary>
        private readonly PlayRecController m_controller;
        private readonly FlowLayoutPanel m_buttons = new FlowLayoutPanel();
        private readonly Label m_lblPosition = new Label();
        private readonly Label m_lblStatus = new Label();
        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread, so updateDisplay can set the labels
        /// directly.
        /// </summary>
        private readonly System.Windows.Forms.Timer m_timer = new System.Windows.Forms.Timer();

        internal FrmPlayerRecorder(PlayRecController controller, bool recorder)
        {
            Trace.LogEnter("FrmPlayerRecorder", "FrmPlayerRecorder", "{0}", recorder);
            m_controller = controller;
            m_buttons.Dock = DockStyle.Top;
            m_buttons.AutoSize = true;
            // The flow panel places buttons left to right in the order they are added, so the
            // order of these calls is the order on screen.
            addButton("|<", m_controller.prGoToBeginningOfDict);
            addButton("<<", m_controller.prRew);
            addButton(">", m_controller.prPlay);
            addButton("[]", m_controller.prStop);
            if (recorder)
            {
                addButton("(o)", m_controller.prRecStopDictToggle);
                addButton("(i)", m_controller.prRecStopSpecInstrToggle);
                // The flag is read only once, here: if SequencedRecording changes later, the
                // button is not added or removed.
                if (m_controller.Dictation.SequencedRecording)
                {
                    addButton("+", m_controller.prStartNewSequence);
                }
            }
            addButton(">>", m_controller.prFFWD);
            addButton(">|", m_controller.prGoToEndOfDict);
            addButton("...", m_controller.ShowDictationPropertyDialog);
            addButton("!", m_controller.prPriority);
            addButton(WLStrings.BUTTON_LABEL_SUSPEND, m_controller.prSuspend);
            addButton(WLStrings.BUTTON_LABEL_FINISH, m_controller.prFinish);
            m_lblPosition.Dock = DockStyle.Top;
            m_lblStatus.Dock = DockStyle.Top;
            // Docking starts with the control added last, so the buttons sit at the very top, the
            // position line below them and the status line below that.
            Controls.Add(m_lblStatus);
            Controls.Add(m_lblPosition);
            Controls.Add(m_buttons);
            ClientSize = new System.Drawing.Size(700, 90);
            StartPosition = FormStartPosition.CenterScreen;
            // 200 ms gives five display refreshes a second.
            m_timer.Interval = 200;
            m_timer.Tick += (s, e) => updateDisplay();
            // The timer starts only once the window is shown, so no tick fires before the labels
            // exist on screen; the direct call fills them without waiting 200 ms.
            Shown += (s, e) => { m_timer.Start(); updateDisplay(); };
        }

        /// <summary>
        /// Each button runs its command from the Click event and sizes itself to its text.
        /// </summary>
        private void addButton(string text, Action command)
        {
            Button button = new Button();
            button.Text = text;
            button.AutoSize = true;
            button.Click += (s, e) => command();
            m_buttons.Controls.Add(button);
        }

        /// <summary>
        /// Compact mode gives a fixed tool-window border and hides the status line; otherwise the
        /// window is sizable with the status line shown.
        /// </summary>
        internal void setCompact(bool compact)
        {
            FormBorderStyle = compact ? FormBorderStyle.FixedToolWindow : FormBorderStyle.Sizable;
            m_lblStatus.Visible = !compact;
        }

        internal void updateDisplay()
        {
            // Leaves a disposed form alone, because its labels can no longer be set.
            if (IsDisposed)
            {
                return;
            }
            // Position and Length are milliseconds turned into a TimeSpan, so 83500 shows as
            // 01:23.
            m_lblPosition.Text = string.Format("{0:mm\\:ss} / {1:mm\\:ss}   {2}   {3}   {4}", TimeSpan.FromMilliseconds(m_controller.Position), TimeSpan.FromMilliseconds(m_controller.Length),
                m_controller.Dictation.State, m_controller.InsertMode ? WLStrings.PLAYER_LABEL_INSERT : WLStrings.PLAYER_LABEL_OVERWRITE, m_controller.AudioSettingsText);
            m_lblStatus.Text = m_controller.StatusText;
        }

        /// <summary>Closing by the window's close box is the cancel command; it closes only when the workflow lets it.</summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Only a user close while a file is open is stopped here. Closes started by code or by
            // Windows, and any close with no file open, go through; prCancel then decides what
            // happens to the window.
            if (m_controller.IsFileOpen && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                m_controller.prCancel();
                return;
            }
            // The timer stops before the form closes, so no tick updates the labels during the
            // close.
            m_timer.Stop();
            base.OnFormClosing(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer is a field, not part of the form's component container, so it has to
                // be disposed here.
                m_timer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
