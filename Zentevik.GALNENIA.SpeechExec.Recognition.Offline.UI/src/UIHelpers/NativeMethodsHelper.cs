namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.UIHelpers
{
    /// <summary>
    /// Native window constants the forms use.
    /// </summary>
    internal static class NativeMethodsHelper
    {
        /// <summary>
        /// Window class style that disables the close box.
        /// </summary>
        internal const int CS_NOCLOSE = 0x200;
    }
}
