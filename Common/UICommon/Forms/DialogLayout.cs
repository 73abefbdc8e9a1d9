using System.Drawing;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms
{
    /// <summary>
    /// The layout the plain dialogs written in code share: a fixed dialog frame, and a row of an
    /// accept and a cancel button along the bottom.
    /// </summary>
    public static class DialogLayout
    {
        /// <summary>Gives the form a fixed dialog frame without minimise and maximise boxes.</summary>
        public static void SetFixedDialog(Form form, FormStartPosition startPosition, Size clientSize)
        {
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = startPosition;
            form.MinimizeBox = form.MaximizeBox = false;
            form.ClientSize = clientSize;
        }

        /// <summary>
        /// Adds (after the form's other controls) the bottom row with the accept button left of the
        /// cancel button, and makes them the form's AcceptButton and CancelButton.
        /// </summary>
        public static void AddButtonRow(Form form, Button accept, Button cancel)
        {
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(accept);
            form.Controls.Add(buttons);
            form.AcceptButton = accept;
            form.CancelButton = cancel;
        }
    }
}
