using System.Diagnostics;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    /// <summary>Opens a file with the program the system associates with it.</summary>
    internal static class OpenFileHelper
    {
        internal static Process showFile(string sFileSpec)
        {
            Trace.LogEnter("OpenFileHelper", "showFile", "{0}", sFileSpec);
            return Process.Start(new ProcessStartInfo(sFileSpec) { UseShellExecute = true });
        }
    }
}
