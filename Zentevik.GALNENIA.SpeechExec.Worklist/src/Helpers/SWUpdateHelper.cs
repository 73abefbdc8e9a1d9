namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    /// <summary>
    /// Stand-in for the software update server: no update is ever available, so no DPM firmware
    /// list needs loading and the start-up check finds nothing.
    /// </summary>
    internal class SWUpdateHelper
    {
        internal static readonly SWUpdateHelper I = new SWUpdateHelper();

        internal bool IsUpdateCheckForDPMNecessary => false;

        internal void checkForUpdatesAtStartup()
        {
            Trace.LogEnter("SWUpdateHelper", "checkForUpdatesAtStartup");
            // stand-in: no update server, no update available
        }
    }
}
