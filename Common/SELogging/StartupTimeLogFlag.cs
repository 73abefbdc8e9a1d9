namespace Zentevik.GALNENIA.SpeechExec.SELogging
{
    /// <summary>
    /// Process-wide flag of the Trace classes: set once the start-up banner has been logged.
    /// </summary>
    public static class StartupTimeLogFlag
    {
        public static bool AssemblyInfoHasBeenLogged { get; set; }
    }
}
