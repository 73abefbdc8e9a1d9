using System.Diagnostics;

namespace Zentevik.GALNENIA.SpeechExec.Core.Threading
{
    /// <summary>
    /// Starts other programs and documents for the program's windows.
    /// </summary>
    public class ProcessHelper
    {
        /// <summary>Opens a file, program or web address with the shell.</summary>
        public Process Start(string fileName)
        {
            return Process.Start(new ProcessStartInfo(fileName) { UseShellExecute = true });
        }
    }
}
