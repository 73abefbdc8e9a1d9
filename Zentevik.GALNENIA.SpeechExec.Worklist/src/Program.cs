/*
 * Starts the Worklist on a single-threaded apartment thread and returns WorklistMainClass.run's
 * result as the exit code.
 */
using System;

namespace Zentevik.GALNENIA.SpeechExec.Worklist
{
    /// <summary>
    /// The Worklist program.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        internal static int Main(string[] args)
        {
            return WorklistMainClass.run(args);
        }
    }
}
