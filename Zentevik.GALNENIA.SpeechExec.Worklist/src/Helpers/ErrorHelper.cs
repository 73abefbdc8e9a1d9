using System;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Core.Exceptions;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    /// <summary>
    /// Shows errors to the user: the localized message of the program's own errors, else the
    /// message of the exception.
    /// </summary>
    internal static class ErrorHelper
    {
        internal static string ErrorString(Exception ex)
        {
            SpeechExecLocalizedException localized = ex as SpeechExecLocalizedException;
            return localized != null ? localized.LocalizedMessage : ex.Message;
        }

        internal static void ShowErrorMessage(Exception ex)
        {
            Trace.LogError(ex);
            MessageBox.Show(ErrorString(ex), global::SpExec.Core.UI.Resources.Strings.ERROR_GENERIC_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
