using System.Windows.Forms;

namespace SpeechExec.Core.UI.WinForms.Dialogs
{
    /// <summary>The program's standard message boxes.</summary>
    public static class MessageBoxHelper
    {
        /// <summary>A warning with an OK button, in front of the owner.</summary>
        public static DialogResult ShowWarningWithOK(IWin32Window owner, string title, string text)
        {
            return MessageBox.Show(owner, text, title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
