using System;
using System.IO;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// M4A dictations (from smartphone recorders) are converted to WAV before they are played or
    /// edited; the conversion itself (jobs W8/W9) needs a decoder the codec stand-in lacks.
    /// </summary>
    internal class M4AConvertHelper
    {
        internal static bool IsM4aFile(string fileSpec)
        {
            return String.Equals(Path.GetExtension(fileSpec), ".m4a", StringComparison.OrdinalIgnoreCase);
        }

        internal void ConvertM4AToWav(string m4aFileSpec, string wavFileSpec) { throw new NotImplementedException(); }

        internal void ShowHelp(string message) { throw new NotImplementedException(); }
    }
}
