/*
 * A plain text box that also holds a style library name and style set name, and accepts
 * initialization calls.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls
{
    /// <summary>A text field in the program's common style.</summary>
    public class ExecUltraTextEditorCommonStyle : TextBox, ISupportInitialize
    {
        public string StyleLibraryName { get; set; }
        public string StyleSetName { get; set; }
        /// <summary>
        /// Both initialization calls are empty, so nothing waits for EndInit.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
    }
}
