namespace Zentevik.GALNENIA.SpeechExec.Internal.Logging
{
    /// <summary>
    /// Process-wide logging state that the assemblies' Trace classes share.
    /// </summary>
    public static class SELogging
    {
        public static class StartupTimeLogFlag
        {
            /// <summary>
            /// Set once the start-up banner has been written by any assembly.
            /// </summary>
            public static bool AssemblyInfoHasBeenLogged { get; set; }
        }
    }
}
