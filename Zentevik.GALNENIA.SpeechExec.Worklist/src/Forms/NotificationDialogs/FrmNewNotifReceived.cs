using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms.NotificationDialogs
{
    /// <summary>
    /// Tells the author that a notification mail about one of the author's dictations came in:
    /// its name and state, and the mail's attachments, which the author can save. Closing with
    /// attachments not saved asks first (UnsavedAttachmentsQuery; Cancel keeps the window open).
    /// The check box says whether such notifications are to be shown further on.
    /// </summary>
    internal class FrmNewNotifReceived : FrmBase
    {
        private readonly Label _lblDictation = new Label { Dock = DockStyle.Top, Height = 44, Padding = new Padding(4) };
        private readonly ListBox _lstAttachments = new ListBox { Dock = DockStyle.Fill, Visible = false };
        private readonly Button _btnSave = new Button { Text = "Save...", Width = 90, Visible = false };
        private readonly CheckBox _chkDisplay = new CheckBox { Text = "Show this notification", Checked = true, AutoSize = true };
        private string _sReceivingPath;
        private string[] _arrAttachments;
        private bool _bAttachmentsSaved;
        private string _sDictationName;
        private string _sDictationState;

        public FrmNewNotifReceived()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 220);
            Text = WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC;
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Width = 90 };
            FlowLayoutPanel bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            bottom.Controls.Add(ok);
            bottom.Controls.Add(_btnSave);
            bottom.Controls.Add(_chkDisplay);
            Controls.Add(_lstAttachments);
            Controls.Add(_lblDictation);
            Controls.Add(bottom);
            AcceptButton = ok;
            _btnSave.Click += (s, e) => saveAttachments();
        }

        /// <summary>Raised on closing while attachments are not saved; Cancel keeps the window open.</summary>
        public event CancelEventHandler UnsavedAttachmentsQuery;

        public string DictationName { get => _sDictationName; set { _sDictationName = value; showDictation(); } }

        public string DictationState { get => _sDictationState; set { _sDictationState = value; showDictation(); } }

        /// <summary>Whether such notifications are to be shown further on.</summary>
        public bool IsDisplayDialogCheckboxChecked => _chkDisplay.Checked;

        /// <summary>The mail's attachments (full paths) in its receiving folder; they can be saved from here.</summary>
        public void setAttachments(string sReceivingPath, string[] arrAttachments)
        {
            Trace.LogEnter("FrmNewNotifReceived", "setAttachments", "{0}", sReceivingPath);
            _sReceivingPath = sReceivingPath;
            _arrAttachments = arrAttachments;
            _bAttachmentsSaved = arrAttachments == null || arrAttachments.Length == 0;
            _lstAttachments.Items.Clear();
            if (arrAttachments != null)
            {
                foreach (string file in arrAttachments) _lstAttachments.Items.Add(System.IO.Path.GetFileName(file));
            }
            _lstAttachments.Visible = _btnSave.Visible = !_bAttachmentsSaved;
        }

        private void showDictation()
        {
            _lblDictation.Text = _sDictationName + Environment.NewLine + _sDictationState;
        }

        private void saveAttachments()
        {
            Trace.LogEnter("FrmNewNotifReceived", "saveAttachments");
            FormManager.I.WLMain.detachAttachmentsInWLThread(_sReceivingPath, _arrAttachments, _sDictationName);
            _bAttachmentsSaved = true;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (!_bAttachmentsSaved && UnsavedAttachmentsQuery != null)
            {
                CancelEventArgs query = new CancelEventArgs();
                UnsavedAttachmentsQuery(this, query);
                e.Cancel = query.Cancel;
            }
        }
    }
}
