using System;
using System.IO;
using AudioCodec;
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
            if (!AudioEdit.Convert(sSourceFileSpec, sTargetFileSpec, new AudioFormat { FormatTag = 1, Channels = 1, SamplesPerSec = 16000, BitsPerSample = 16 }, null))
            {
                throw new OperationCanceledException();
            }
        }

        /// <summary>Tells the user why the m4a dictation could not be converted.</summary>
        internal void ShowHelp(string sMessage)
        {
            Trace.LogEnter("M4AConvertHelper", "ShowHelp");
            FormManager.MsgBoxError(sMessage);
        }
    }
}
