namespace Microsoft.CommandWpf.Commands
{
    /// <summary>
    /// Window messages that the WPF windows handle in their WndProc.
    /// </summary>
    public static class CommandNativeMethods
    {
        public const int WM_QUERYENDSESSION = 0x0011;
    }
}
