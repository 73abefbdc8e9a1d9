using System;
using System.Drawing;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
    /// <summary>
    /// Asks whether the next dictation is to be started. Only one is open at a time; a second
    /// request for the next dictation while it is open (acceptIfOpen) answers it with Yes.
    /// </summary>
    internal class FrmAskStartingNextDictation : FrmBase
    {
        private static FrmAskStartingNextDictation s_openInstance;

        private FrmAskStartingNextDictation()
        {
            DialogLayout.SetFixedDialog(this, FormStartPosition.CenterScreen, new Size(420, 120));
            ShowInTaskbar = false;
            TopMost = true;
            Text = WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC;
            Controls.Add(new Label { Dock = DockStyle.Fill, Padding = new Padding(8), TextAlign = ContentAlignment.MiddleLeft, Text = WLStrings.MESSAGE_CONFIRM_AUTOSTART_NEXT_DICTATION });
            DialogLayout.AddButtonRow(this, new Button { Text = "Yes", DialogResult = DialogResult.Yes }, new Button { Text = "No", DialogResult = DialogResult.No });
        }

        /// <summary>Whether the question is being shown.</summary>
        internal static bool IsOpen => s_openInstance != null;

        /// <summary>Shows the question and gives the answer.</summary>
        internal static DialogResult showDialog()
        {
            Trace.LogEnter("FrmAskStartingNextDictation", "showDialog");
            using (FrmAskStartingNextDictation frm = new FrmAskStartingNextDictation())
            {
                s_openInstance = frm;
                try
                {
                    return frm.ShowDialog();
                }
                finally
                {
                    s_openInstance = null;
                }
            }
        }

        /// <summary>Answers the open question with Yes (from any thread); nothing when none is open.</summary>
        internal static void acceptIfOpen()
        {
            Trace.LogEnter("FrmAskStartingNextDictation", "acceptIfOpen");
            FrmAskStartingNextDictation frm = s_openInstance;
            if (frm == null || frm.IsDisposed) return;
            if (frm.InvokeRequired) frm.BeginInvoke(new Action(() => frm.DialogResult = DialogResult.Yes));
            else frm.DialogResult = DialogResult.Yes;
        }
    }
}
