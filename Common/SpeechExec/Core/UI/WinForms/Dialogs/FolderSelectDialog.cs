using System;
using System.Windows.Forms;

namespace SpeechExec.Core.UI.WinForms.Dialogs
{
    /// <summary>A folder choice dialog: true from ShowDialog when a folder was chosen (SelectedPath).</summary>
    public class FolderSelectDialog : IDisposable
    {
        private readonly FolderBrowserDialog _dialog = new FolderBrowserDialog { ShowNewFolderButton = true };

        public string Description { get => _dialog.Description; set => _dialog.Description = value; }

        public string SelectedPath { get => _dialog.SelectedPath; set => _dialog.SelectedPath = value; }

        /// <summary>
        /// Any result other than OK, such as Cancel or closing the window, gives false.
        /// </summary>
        public bool ShowDialog(IWin32Window owner)
        {
            return _dialog.ShowDialog(owner) == DialogResult.OK;
        }

        /// <summary>
        /// Disposes the wrapped dialog, so the wrapper itself must be disposed after use.
        /// </summary>
        public void Dispose()
        {
            _dialog.Dispose();
        }
    }
}
