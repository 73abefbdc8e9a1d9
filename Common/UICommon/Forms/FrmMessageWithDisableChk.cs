/*
 * Builds a fixed-size message dialog from a label, an icon box, a hidden check box and a button
 * row, all filled in through properties before showing. The check box appears only once
 * CheckBoxText gets a non-null text. MessageBoxButtons turns the single OK button into Yes and
 * shows No beside it, and the pressed button comes back as the dialog result.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms
{
    /// <summary>
    /// A message box with an optional "do not show again" check box (hidden while its text is
    /// null).
    /// </summary>
    public class FrmMessageWithDisableChk : FrmBase
    {
        private readonly Label _lblMessage = new Label { AutoSize = false, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
        private readonly PictureBox _picIcon = new PictureBox { Dock = DockStyle.Left, Width = 48, SizeMode = PictureBoxSizeMode.CenterImage };
        private readonly CheckBox _chkDisable = new CheckBox { Dock = DockStyle.Bottom, Visible = false };
        private readonly Button _btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right, Width = 90 };
        private readonly Button _btnNo = new Button { Text = "No", DialogResult = DialogResult.No, Dock = DockStyle.Right, Width = 90, Visible = false };
        private Icon _icon;

        public FrmMessageWithDisableChk()
        {
            DialogLayout.SetFixedDialog(this, FormStartPosition.CenterParent, new Size(420, 150));
            ShowInTaskbar = false;
            Padding = new Padding(10);
            var bottom = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            // Both buttons dock right and No is added last, so No ends at the right edge with OK
            // (or Yes) to its left.
            bottom.Controls.Add(_btnOK);
            bottom.Controls.Add(_btnNo);
            // Docked controls added later are laid out first, so the bottom panel takes the bottom
            // edge, the check box sits above it, the icon takes the left side and the label fills
            // the rest.
            Controls.Add(_lblMessage);
            Controls.Add(_picIcon);
            Controls.Add(_chkDisable);
            Controls.Add(bottom);
            AcceptButton = _btnOK;
        }

        public string Title { get => Text; set => Text = value; }

        public string Message { get => _lblMessage.Text; set => _lblMessage.Text = value; }

        public string CheckBoxText
        {
            // A hidden box reads as null, so the getter gives back null exactly when null was set.
            get => _chkDisable.Visible ? _chkDisable.Text : null;
            set { _chkDisable.Text = value; _chkDisable.Visible = value != null; }
        }

        public bool IsChecked => _chkDisable.Checked;

        public bool CheckBoxChecked => _chkDisable.Checked;

        /// <summary>OK alone, or Yes and No (the dialog result tells which was pressed).</summary>
        public MessageBoxButtons MessageBoxButtons
        {
            // Only YesNo is told apart: any other value, such as OKCancel, shows OK alone and
            // reads back as OK.
            get { return _btnOK.DialogResult == DialogResult.OK ? MessageBoxButtons.OK : MessageBoxButtons.YesNo; }
            set
            {
                bool yesNo = value == MessageBoxButtons.YesNo;
                _btnOK.Text = yesNo ? "Yes" : "OK";
                _btnOK.DialogResult = yesNo ? DialogResult.Yes : DialogResult.OK;
                _btnNo.Visible = yesNo;
            }
        }

        public new Icon Icon
        {
            get => _icon;
            set { _icon = value; _picIcon.Image = value?.ToBitmap(); }
        }
    }
}
