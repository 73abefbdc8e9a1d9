using System.ComponentModel;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    /// <summary>
    /// Handlers shared by the password dialogs of encryption.
    /// </summary>
    internal static class PasswordHelper
    {
        /// <summary>
        /// OK of an encryption password dialog: a password that is not confirmed by the same
        /// entry keeps the dialog open and tells the user so.
        /// </summary>
        internal static void commonOnEncryPwdOKButtonClick(object sender, CancelEventArgs e)
        {
            Trace.LogEnter("PasswordHelper", "commonOnEncryPwdOKButtonClick");

            if (!((FrmPwdDlg)sender).PasswordsMatch)
            {
                e.Cancel = true;
                FormManager.MsgBoxError(WLStrings.MESSAGE_ERROR_PASSWORDS_DO_NOT_MATCH);
            }
        }
    }
}
