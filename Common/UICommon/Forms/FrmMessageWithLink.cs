/*
 * Builds a fixed-size message dialog with an icon, the message, a link label and a row of buttons,
 * all filled in through properties before ShowDialog. Clicking the link ends the dialog with OK
 * and raises LinkCallback, so a caller can act on the link without checking a separate result. The
 * static helper shows such a box as an error with the troubleshooting link and disposes of it once
 * the user closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SpExec.Core.UI.Resources;
using Zentevik.GALNENIA.SpeechExec.UICommon.Resources;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms
{
    /// <summary>
    /// A message box with a link under the message: clicking the link closes the box and calls
    /// LinkCallback (e.g. to open the settings that fix the problem).
    /// </summary>
    public class FrmMessageWithLink : FrmBase
    {
        private readonly PictureBox _picIcon = new PictureBox { Dock = DockStyle.Left, Width = 48, SizeMode = PictureBoxSizeMode.CenterImage };
        private readonly Label _lblMessage = new Label { Dock = DockStyle.Fill, Padding = new Padding(8) };
        private readonly LinkLabel _lnk = new LinkLabel { Dock = DockStyle.Bottom, Height = 24 };
        private readonly FlowLayoutPanel _buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
        private MessageBoxButtons _messageBoxButtons;

        public FrmMessageWithLink()
        {
            DialogLayout.SetFixedDialog(this, FormStartPosition.CenterParent, new Size(440, 170));
            ShowInTaskbar = false;
            Controls.Add(_lblMessage);
            Controls.Add(_picIcon);
            Controls.Add(_lnk);
            Controls.Add(_buttons);
            // Setting DialogResult ends the modal dialog with OK, and the callback runs in the
            // same click handler.
            _lnk.LinkClicked += (s, e) =>
            {
                DialogResult = DialogResult.OK;
                LinkCallback?.Invoke();
            };
            // Runs the setter once, so an OK button exists and is the accept button even if the
            // caller never sets the buttons.
            MessageBoxButtons = MessageBoxButtons.OK;
        }

        /// <summary>Called when the link is clicked (after the box closed).</summary>
        public event Action LinkCallback;

        public string Message { get => _lblMessage.Text; set => _lblMessage.Text = value; }

        public string LinkText { get => _lnk.Text; set => _lnk.Text = value; }

        /// <summary>
        /// Also sets the form's own icon, so the title bar shows it as well as the picture box.
        /// </summary>
        public new Icon Icon { get => base.Icon; set { base.Icon = value; _picIcon.Image = value?.ToBitmap(); } }

        public MessageBoxButtons MessageBoxButtons
        {
            get => _messageBoxButtons;
            set
            {
                _messageBoxButtons = value;
                _buttons.Controls.Clear();
                // The panel flows right to left, so Cancel, added first, ends at the right edge
                // with OK to its left. Any value other than OKCancel shows OK alone.
                if (value == MessageBoxButtons.OKCancel) addButton(UICommonStrings.TEXT_CANCEL, DialogResult.Cancel);
                addButton("OK", DialogResult.OK);
            }
        }

        /// <summary>Shows an error with a link to its troubleshooting.</summary>
        public static void ShowErrorWithTroubleshootingLink(string message, IWin32Window owner, Action linkCallback)
        {
            using (FrmMessageWithLink frm = new FrmMessageWithLink())
            {
                frm.Text = Strings.ERROR_GENERIC_TITLE;
                frm.Icon = SystemIcons.Error;
                frm.Message = message;
                frm.LinkText = UICommonStrings.LINK_TEXT_TROUBLESHOOTING;
                frm.LinkCallback += linkCallback;
                frm.ShowDialog(owner);
            }
        }

        private void addButton(string text, DialogResult result)
        {
            Button button = new Button { Text = text, DialogResult = result };
            _buttons.Controls.Add(button);
            // OK answers the Enter key, and any other result answers the Escape key.
            if (result == DialogResult.OK) AcceptButton = button;
            else CancelButton = button;
        }
    }
}
