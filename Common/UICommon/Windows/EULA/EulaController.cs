using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.UICommon.Resources;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Windows.EULA
{
    /// <summary>
    /// Shows the licence agreement (legal information) window under the given title: the
    /// agreement file of the user interface language from the program folder.
    /// </summary>
    public class EulaController
    {
        /// <summary>The licence agreement in the program folder (of the language).</summary>
        public const string EULA_FILE_NAME = "EULA.rtf";

        private readonly string _title;

        public EulaController(string title)
        {
            _title = title;
        }

        /// <summary>The agreement file that the window shows.</summary>
        public static string EulaFilePath => Path.Combine(DirectoryHelper.getSpeechExecAppDirectoryForActualLanguage(), EULA_FILE_NAME);

        public void ShowEULAWindow(IntPtr owner, bool readOnly)
        {
            using (var form = new Form { Text = _title, ClientSize = new Size(640, 480), StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, ShowInTaskbar = false })
            {
                var text = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = readOnly, BackColor = SystemColors.Window };
                var btnClose = new Button { Text = UICommonStrings.TEXT_CLOSE, Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };
                if (File.Exists(EulaFilePath))
                {
                    text.LoadFile(EulaFilePath, RichTextBoxStreamType.RichText);
                }
                else
                {
                    text.Text = string.Format(UICommonStrings.MESSAGE_EULA_FILE_NOT_FOUND, EulaFilePath);
                }
                form.Controls.Add(text);
                form.Controls.Add(btnClose);
                form.CancelButton = btnClose;
                form.ShowDialog(Control.FromHandle(owner));
            }
        }
    }
}
