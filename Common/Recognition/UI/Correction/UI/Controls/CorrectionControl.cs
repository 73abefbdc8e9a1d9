using System;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.UI.Controls
{
    /// <summary>
    /// The text editor of the correction window.
    /// </summary>
    public class CorrectionControl : RichTextBox
    {
        /// <summary>The hotkeys the editor answers while the window is open.</summary>
        public object HotkeyItems { get; private set; }

        public void ApplyHotkeys(object hotkeyItems)
        {
            HotkeyItems = hotkeyItems;
        }
    }
}
