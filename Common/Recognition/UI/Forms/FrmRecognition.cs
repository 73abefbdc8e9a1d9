using System;
using System.ComponentModel;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.ViewModel;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Forms
{
    /// <summary>
    /// The online recognition window: the author dictates and the recognised text appears; on
    /// closing it tells how it was closed and what is to be exported.
    /// </summary>
    public class FrmRecognition : FrmBase
    {
        private readonly RichTextBox _document = new RichTextBox { Name = "rtbDocument", Dock = DockStyle.Fill };
        private readonly TextBox _microphone = new TextBox { Name = "txtMicrophone", Dock = DockStyle.Bottom };
        private readonly CheckBox _record = new CheckBox { Name = "chkRecord", Text = Resources.SRUIStrings.TEXT_BUTTON_RECORD, Appearance = Appearance.Button, AutoSize = true };

        public FrmRecognition(string profileLanguage)
        {
            ProfileLanguage = profileLanguage;
            OnlineViewModel = new OnlineViewModel();
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            buttons.Controls.Add(_record);
            buttons.Controls.Add(FinishButton("btnFinish", Resources.SRUIStrings.TEXT_BUTTON_FINISH, FormFinishReason.FinishAsFinished));
            buttons.Controls.Add(FinishButton("btnSuspend", Resources.SRUIStrings.TEXT_BUTTON_SUSPEND, FormFinishReason.CloseAsSuspended));
            buttons.Controls.Add(FinishButton("btnCancel", Resources.SRUIStrings.TEXT_BUTTON_CANCEL, FormFinishReason.Abort));
            Controls.AddRange(new Control[] { _document, _microphone, buttons });
            ClientSize = new System.Drawing.Size(500, 350);
            // The microphone stand-in: the author's spoken words, taken on Enter.
            _microphone.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    OnlineViewModel.Text = _document.Text;
                    OnlineViewModel.Dictate(_microphone.Text);
                    _document.Text = OnlineViewModel.Text;
                    _microphone.Clear();
                }
            };
            _record.CheckedChanged += (s, e) => OnlineViewModel.SimulateAction(global::SpeechExec.Controls.Wpf.Toolbar.ItemsControls.RecorderToolbarItems.Record, _record.Checked, false);
            Shown += (s, e) =>
            {
                // Closed by the window frame, it ends as cancelled.
                FinishReason = FormFinishReason.Abort;
                _document.Text = OnlineViewModel.Text;
                _document.ReadOnly = OnlineViewModel.IsReadOnly;
                _record.Checked = OnlineViewModel.IsRecording;
                _document.SelectionStart = Math.Min(CursorPosition, _document.TextLength);
                EnableSpeechMikeSupport?.Invoke(this, EventArgs.Empty);
            };
        }

        private Button FinishButton(string name, string text, FormFinishReason reason)
        {
            var button = new Button { Name = name, Text = text, AutoSize = true };
            button.Click += (s, e) =>
            {
                var cancel = new CancelEventArgs();
                if (reason == FormFinishReason.Abort)
                {
                    PreviewCancelDialog?.Invoke(this, cancel);
                }
                if (cancel.Cancel)
                {
                    return;
                }
                FinishReason = reason;
                OnlineViewModel.Text = PlainText = _document.Text;
                RTF = _document.Rtf;
                CursorPosition = _document.SelectionStart;
                _record.Checked = false;
                DisableSpeechMikeSupport?.Invoke(this, EventArgs.Empty);
                Close();
            };
            return button;
        }

        /// <summary>Raised when the window wants the SpeechMike to drive it, and when no more.</summary>
        public event EventHandler EnableSpeechMikeSupport;

        public event EventHandler DisableSpeechMikeSupport;

        /// <summary>Asks the host before the window is cancelled; Cancel keeps it open.</summary>
        public event CancelEventHandler PreviewCancelDialog;

        /// <summary>Asks the host for the form that is to stay on top of the application.</summary>
        public event Func<Form> ProvideTopMostFormInApplication;

        public OnlineViewModel OnlineViewModel { get; private set; }

        /// <summary>Sets the window up; a simple (read-only) window offers no editing.</summary>
        public void InitializeUI(bool simple)
        {
            OnlineViewModel.IsReadOnly = simple;
        }

        public void SetFormTitle(string draFilePath, string documentPath)
        {
            Text = System.IO.Path.GetFileName(draFilePath);
        }

        public void SetAuthorText(string authorText)
        {
            AuthorText = authorText;
        }

        public string AuthorText { get; private set; }

        /// <summary>The hotkeys the window answers while it is open.</summary>
        public object HotkeyItems { get; private set; }

        public void ApplyHotkeys(object hotkeyItems)
        {
            HotkeyItems = hotkeyItems;
        }

        /// <summary>Keeps the window's size and state for the next time it opens.</summary>
        public void storeSizeToUserLocalPreferences()
        {
            LocalPreferencesManager.I.storeFormState(this);
        }

        /// <summary>Detaches the host's handlers.</summary>
        public void UnregisterEvents()
        {
            EnableSpeechMikeSupport = null;
            DisableSpeechMikeSupport = null;
            PreviewCancelDialog = null;
            ProvideTopMostFormInApplication = null;
        }

        public string ProfileLanguage { get; private set; }

        public FormFinishReason FinishReason { get; set; }

        public int CursorPosition { get; set; }

        public bool IsAdaptationEnabled { get; set; }

        public SRFinishExportMode ExportOption { get; set; }

        public string ExportPath { get; set; }

        public bool DoNotShowExportOptionAgain { get; set; }

        public string RTF { get; set; }

        public string PlainText { get; set; }
    }
}
