using System;
using System.Text;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    /// <summary>
    /// Reports an error to the user: logs it and shows its message with those of its causes.
    /// </summary>
    internal static class ErrorHelper
    {
        /// <summary>The exception's message followed by the messages of its inner exceptions, one a line.</summary>
        internal static string ErrorString(Exception ex)
        {
            StringBuilder text = new StringBuilder(ex.Message);
            for (Exception inner = ex.InnerException; inner != null; inner = inner.InnerException)
            {
                text.AppendLine().Append(inner.Message);
            }
            return text.ToString();
        }

        internal static void ShowErrorMessage(Exception ex)
        {
            Trace.LogError(ex);
            FormManager.MsgBoxError(ErrorString(ex));
        }
    }
}
