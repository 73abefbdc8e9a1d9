using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Enums;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.UI.Forms
{
    /// <summary>
    /// The correction window: the typist corrects a recognised text while playing its audio; on
    /// closing it tells how it was closed and what is to be exported.
    /// </summary>
    public class FrmCorrection : Form
    {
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
