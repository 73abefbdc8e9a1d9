using System;
using System.ComponentModel;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.UI.Controls;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.UI.ViewModels;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.UI.Forms
{
    /// <summary>
    /// The correction window: the typist corrects a recognised text while playing its audio; on
    /// closing it tells how it was closed and what is to be exported.
    /// </summary>
    public class FrmCorrection : FrmBase
    {
        public FrmCorrection()
        {
            CorrectionViewModel = new CorrectionVM();
            CorrectionControl = new CorrectionControl { Dock = DockStyle.Fill };
            Controls.Add(CorrectionControl);
        }

        /// <summary>Raised when the window wants the SpeechMike to drive it, and when no more.</summary>
        public event EventHandler EnableSpeechMikeSupport;

        public event EventHandler DisableSpeechMikeSupport;

        /// <summary>Asks the host before the window is cancelled; Cancel keeps it open.</summary>
        public event CancelEventHandler PreviewCancelDialog;

        public CorrectionVM CorrectionViewModel { get; private set; }

        public CorrectionControl CorrectionControl { get; private set; }

        public void SetFormTitle(string audioFilePath, string documentTitle)
        {
            Text = System.IO.Path.GetFileName(audioFilePath);
        }

        public FormFinishReason FinishReason { get; set; }

        public int CorrectionPosition { get; set; }

        public bool IsReadOnly { get; set; }

        public SRFinishExportMode ExportOption { get; set; }

        public string ExportPath { get; set; }

        public bool DoNotShowExportOptionAgain { get; set; }

        public string RTF { get; set; }

        public string PlainText { get; set; }
    }
}
