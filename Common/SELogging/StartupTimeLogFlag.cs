namespace Zentevik.GALNENIA.SpeechExec.SELogging
{
    /// <summary>
    /// Process-wide flag shared by every assembly's Trace: the startup banner is logged once.
    /// </summary>
    public static class StartupTimeLogFlag
    {
        public static bool AssemblyInfoHasBeenLogged { get; set; }
    }
}
