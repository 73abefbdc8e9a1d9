// Stand-in for the recognition engine's own dialogs (new profile, training), which are outside code.
using System.Drawing;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Dragon
{
    /// <summary>
    /// Stands in for the recognition engine's own dialogs (new profile, training): asks for one
    /// text and gives it, or null when the dialog was cancelled.
    /// </summary>
    internal static class EngineDialog
    {
        internal static string Ask(IWin32Window owner, string title, bool multiline)
        {
            using (var dialog = new Form { Name = "EngineDialog", Text = title, FormBorderStyle = FormBorderStyle.FixedDialog, ClientSize = new Size(320, multiline ? 160 : 70), StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false })
            {
                var text = new TextBox { Name = "txtInput", Location = new Point(10, 10), Size = new Size(300, multiline ? 110 : 20), Multiline = multiline };
                var ok = new Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(150, dialog.ClientSize.Height - 30) };
                var cancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(235, dialog.ClientSize.Height - 30) };
                dialog.Controls.AddRange(new Control[] { text, ok, cancel });
                dialog.AcceptButton = ok;
                dialog.CancelButton = cancel;
                return dialog.ShowDialog(owner) == DialogResult.OK ? text.Text.Trim() : null;
            }
        }
    }
}
