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
        public FrmRecognition(string profileLanguage)
        {
            ProfileLanguage = profileLanguage;
            OnlineViewModel = new OnlineViewModel();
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

        public void ApplyHotkeys(object hotkeyItems)
        {
            throw new NotImplementedException("W16: online recognition hotkeys.");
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
