using System.Windows.Forms;

namespace SpeechExec.Core.UI.WinForms.Dialogs
{
    /// <summary>Creates the program's file open and save dialogs.</summary>
    public static class FileDialogHelper
    {
        /// <summary>An open dialog for one existing file of the filter's types.</summary>
        public static OpenFileDialog getOpenFileDialog(string filter)
        {
            return new OpenFileDialog { Filter = filter, CheckFileExists = true, Multiselect = false };
        }

        /// <summary>A save dialog of the filter's types (any file when empty), starting in the given folder (if any).</summary>
        public static SaveFileDialog getSaveFileDialog(string filter, string initialDirectory)
        {
            return new SaveFileDialog { Filter = string.IsNullOrEmpty(filter) ? null : filter, InitialDirectory = initialDirectory, OverwritePrompt = true };
        }
    }
}
