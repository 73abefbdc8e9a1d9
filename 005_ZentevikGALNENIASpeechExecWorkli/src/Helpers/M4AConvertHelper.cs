using System;
using System.IO;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    /// <summary>
    /// m4a dictations are played from a WAV copy; this helper recognises them and makes the copy.
    /// </summary>
    internal class M4AConvertHelper
    {
        internal static bool IsM4aFile(string sFileSpec)
        {
            return string.Equals(Path.GetExtension(sFileSpec), ".m4a", StringComparison.OrdinalIgnoreCase);
        }

        internal void ConvertM4AToWav(string sSourceFileSpec, string sTargetFileSpec)
        {
            Trace.LogEnter("M4AConvertHelper", "ConvertM4AToWav", "{0} {1}", sSourceFileSpec, sTargetFileSpec);
            throw new NotImplementedException("W9: m4a to WAV conversion");
        }

        /// <summary>Tells the user why the m4a dictation could not be converted.</summary>
        internal void ShowHelp(string sMessage)
        {
            Trace.LogEnter("M4AConvertHelper", "ShowHelp");
            FormManager.MsgBoxError(sMessage);
        }
    }
}
