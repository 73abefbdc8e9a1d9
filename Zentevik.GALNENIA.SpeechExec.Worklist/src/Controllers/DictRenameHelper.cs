using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// Renaming dictations: all their files take the new name in their folder; the user is asked
    /// for the name in a small dialog.
    /// </summary>
    internal static class DictRenameHelper
    {
        /// <summary>Renames to the new name (a name, or a file spec whose file name is taken).</summary>
        internal static void renameDictation(string dictFileSpec, string newName)
        {
            Trace.LogEnter("DictRenameHelper", "renameDictation", "{0}, {1}", dictFileSpec, newName);
            string extension = Path.GetExtension(dictFileSpec);
            string fileName = string.Equals(Path.GetExtension(newName), extension, StringComparison.OrdinalIgnoreCase) ? Path.GetFileName(newName) : newName + extension;
            DictContWrapper.moveDictation(dictFileSpec, Path.Combine(Path.GetDirectoryName(dictFileSpec), fileName));
        }

        /// <summary>
        /// Asks for a new name of the dictation in its folder; returns the new file spec, or null
        /// when the user cancels.
        /// </summary>
        internal static string askForNewName(string dictFileSpec, bool multiple, bool showHint)
        {
            Trace.LogEnter("DictRenameHelper", "askForNewName", "{0}, {1}, {2}", dictFileSpec, multiple, showHint);
            return askName(dictFileSpec, Path.GetFileNameWithoutExtension(dictFileSpec), showHint ? WLStrings.TEXT_RENAME_DICTATION_HINT : "");
        }

        /// <summary>
        /// The dictation cannot take the name in its target folder: the user picks another one,
        /// the first free numbered name proposed. Returns the new file spec, or null on cancel.
        /// </summary>
        internal static string ShowChooseNewDictationName(string dictFileSpec)
        {
            Trace.LogEnter("DictRenameHelper", "ShowChooseNewDictationName", "{0}", dictFileSpec);
            return askName(dictFileSpec, Path.GetFileNameWithoutExtension(getFreeFileSpec(dictFileSpec)), string.Format(WLStrings.TEXT_CHOOSE_NEW_DICTATION_NAME_X, Path.GetFileName(dictFileSpec)));
        }

        /// <summary>The spec itself when free, else name_0002, name_0003... in its folder.</summary>
        internal static string getFreeFileSpec(string dictFileSpec)
        {
            string sBase = Path.Combine(Path.GetDirectoryName(dictFileSpec), Path.GetFileNameWithoutExtension(dictFileSpec));
            string sSpec = dictFileSpec;
            for (int i = 2; File.Exists(sSpec) || File.Exists(sSpec + ".xml"); i++)
            {
                sSpec = sBase + "_" + NumberHelper.intToInnerString(i).PadLeft(4, '0') + Path.GetExtension(dictFileSpec);
            }
            return sSpec;
        }

        private static string askName(string dictFileSpec, string proposal, string hint)
        {
            using (Form dlg = new Form { Text = WLStrings.FORM_TITLE_RENAME_DICTATION })
            {
                DialogLayout.SetFixedDialog(dlg, FormStartPosition.CenterParent, new Size(380, 110));
                Label lblHint = new Label { Text = hint, Dock = DockStyle.Top, Height = 40, Padding = new Padding(6) };
                TextBox txtName = new TextBox { Text = proposal, Dock = DockStyle.Top };
                dlg.Controls.Add(txtName);
                dlg.Controls.Add(lblHint);
                DialogLayout.AddButtonRow(dlg, new Button { Text = "OK", DialogResult = DialogResult.OK }, new Button { Text = "Cancel", DialogResult = DialogResult.Cancel });
                while (dlg.ShowDialog(FormManager.I.TopMostForm) == DialogResult.OK)
                {
                    string sName = txtName.Text.Trim();
                    string sSpec = Path.Combine(Path.GetDirectoryName(dictFileSpec), sName + Path.GetExtension(dictFileSpec));
                    if (sName == "" || sName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                    {
                        FormManager.MsgBoxError(WLStrings.MESSAGE_ERROR_INVALID_DICTATION_NAME);
                    }
                    else if (File.Exists(sSpec) || File.Exists(sSpec + ".xml"))
                    {
                        FormManager.MsgBoxError(string.Format(WLStrings.MESSAGE_ERROR_DICTATION_NAME_EXISTS_X, Path.GetFileName(sSpec)));
                    }
                    else
                    {
                        return sSpec;
                    }
                }
                return null;
            }
        }
    }
}
