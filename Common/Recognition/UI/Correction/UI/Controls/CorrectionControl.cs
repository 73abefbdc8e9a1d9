using System;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.UI.Controls
{
    /// <summary>
    /// The text editor of the correction window.
    /// </summary>
    public class CorrectionControl : RichTextBox
    {
        public void ApplyHotkeys(object hotkeyItems)
        {
            throw new NotImplementedException("W16: correction window hotkeys.");
        }
    }
}
