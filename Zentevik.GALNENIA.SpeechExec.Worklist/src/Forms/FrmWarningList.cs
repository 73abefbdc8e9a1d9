/*
 * Shows a text in a multiline box titled with the constructor's text; the box scrolls both ways
 * and does not wrap. The caller sets textWarnings before showing the window.
 */
using System.Drawing;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
    /// <summary>Shows the detailed text of an error list entry.</summary>
    internal class FrmWarningList : FrmBase
    {
        /// <summary>
        /// This field is internal, so callers such as FrmSummary set its text directly.
        /// </summary>
        internal readonly TextBox textWarnings = new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, WordWrap = false };

        internal FrmWarningList(string sTitle)
        {
            Text = sTitle;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(520, 320);
            Button close = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(textWarnings);
            // It is added after the text box, so it docks first at the bottom and the text box
            // fills the rest.
            Controls.Add(close);
            // Enter and Esc both close the window through the same OK button.
            AcceptButton = close;
            CancelButton = close;
        }
    }
}
