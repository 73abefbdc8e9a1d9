using System.Drawing;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
    /// <summary>
    /// Asks how a recognized document is sent by e-mail (text in the mail or attached), and
    /// whether that choice is remembered.
    /// </summary>
    public class FrmEmailDictation : FrmBase
    {
        private readonly RadioButton _rbText = new RadioButton { Text = WLStrings.TEXT_EMAIL_DOCUMENT_IN_MAIL, Checked = true, AutoSize = true, Location = new Point(12, 12) };
        private readonly RadioButton _rbAttachment = new RadioButton { Text = WLStrings.TEXT_EMAIL_DOCUMENT_AS_ATTACHMENT, AutoSize = true, Location = new Point(12, 38) };
        private readonly CheckBox _chkRemember = new CheckBox { Text = WLStrings.TEXT_EMAIL_REMEMBER_CHOICE, AutoSize = true, Location = new Point(12, 70) };

        public FrmEmailDictation()
        {
            Trace.LogEnter("FrmEmailDictation", "FrmEmailDictation");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(260, 140);
            Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(92, 104) };
            Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(174, 104) };
            Controls.AddRange(new Control[] { _rbText, _rbAttachment, _chkRemember, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>The way of sending the user chose.</summary>
        public EmailDocumentOption EmailDocumentOption
            => _rbAttachment.Checked ? EmailDocumentOption.AttachmentOnMail : EmailDocumentOption.TextOnMail;

        /// <summary>True when the choice is to be used for later sends without asking.</summary>
        public bool RememberDecision => _chkRemember.Checked;
    }
}
