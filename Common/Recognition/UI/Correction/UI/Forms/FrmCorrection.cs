/*
 * Builds the correction window and runs its single pass from opening to closing. Before showing
 * it, the host fills in the view model's document path, IsReadOnly and CorrectionPosition. Showing
 * the window loads the document into the editor and turns on SpeechMike support. Each of the three
 * buttons sets FinishReason, stores the editor's plain text, RTF and caret, saves the plain text
 * when allowed, and closes the window. After it closes, the host reads those properties back.
 */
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
            CorrectionControl = new CorrectionControl { Name = "correctionControl", Dock = DockStyle.Fill };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            buttons.Controls.Add(FinishButton("btnFinish", Resources.SRUIStrings.TEXT_BUTTON_FINISH, FormFinishReason.FinishedWithSuccess));
            buttons.Controls.Add(FinishButton("btnSuspend", Resources.SRUIStrings.TEXT_BUTTON_SUSPEND, FormFinishReason.CloseAsSuspended));
            buttons.Controls.Add(FinishButton("btnCancel", Resources.SRUIStrings.TEXT_BUTTON_CANCEL, FormFinishReason.Cancel));
            Controls.AddRange(new Control[] { CorrectionControl, buttons });
            ClientSize = new System.Drawing.Size(500, 350);
            // Shown runs each time the window is displayed, so the text is loaded from the file at
            // that moment, not at construction.
            Shown += (s, e) =>
            {
                // Closed by the window frame, it ends as cancelled.
                FinishReason = FormFinishReason.Cancel;
                // The document file must exist and be readable by now, or ReadAllText throws.
                CorrectionControl.Text = System.IO.File.ReadAllText(CorrectionViewModel.DocumentFilePath);
                CorrectionControl.ReadOnly = IsReadOnly;
                // Clamps the saved caret to the loaded text: a position of 900 in a 500-character
                // text puts the caret at 500.
                CorrectionControl.SelectionStart = Math.Min(CorrectionPosition, CorrectionControl.TextLength);
                // SpeechMike support is turned on last, so its handlers find the text, the
                // read-only state and the caret already set.
                EnableSpeechMikeSupport?.Invoke(this, EventArgs.Empty);
            };
        }

        /// <summary>Finishing or suspending saves the corrected text to the document; cancelling asks the host first.</summary>
        private Button FinishButton(string name, string text, FormFinishReason reason)
        {
            var button = new Button { Name = name, Text = text, AutoSize = true };
            button.Click += (s, e) =>
            {
                var cancel = new CancelEventArgs();
                // Only the Cancel button asks the host first; Finish and Suspend close at once.
                if (reason == FormFinishReason.Cancel)
                {
                    PreviewCancelDialog?.Invoke(this, cancel);
                }
                if (cancel.Cancel)
                {
                    return;
                }
                // These are captured before Close, so the host can still read the result and the
                // caret position after the window is gone.
                FinishReason = reason;
                PlainText = CorrectionControl.Text;
                RTF = CorrectionControl.Rtf;
                CorrectionPosition = CorrectionControl.SelectionStart;
                // Only the plain text is written to the document file; the formatting remains
                // available only through the RTF property.
                if (reason != FormFinishReason.Cancel && !IsReadOnly)
                {
                    System.IO.File.WriteAllText(CorrectionViewModel.DocumentFilePath, PlainText);
                }
                // Support is turned off before Close, matching the enable in Shown.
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

        public CorrectionVM CorrectionViewModel { get; private set; }

        public CorrectionControl CorrectionControl { get; private set; }

        public void SetFormTitle(string audioFilePath, string documentTitle)
        {
            // The title shows just the audio file's name, so "C:\dict\a.dss" becomes "a.dss".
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
