using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Enums;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Forms
{
    /// <summary>
    /// The online recognition window: the author dictates and the recognised text appears; on
    /// closing it tells how it was closed and what is to be exported.
    /// </summary>
    public class FrmRecognition : Form
    {
        public FrmRecognition(string profileLanguage)
        {
            ProfileLanguage = profileLanguage;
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
