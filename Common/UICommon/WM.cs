namespace Zentevik.GALNENIA.SpeechExec.UICommon
{
    /// <summary>Window messages the windows handle in WndProc.</summary>
    public enum WM
    {
        WM_QUERYENDSESSION = 0x0011,
        WM_NCACTIVATE = 0x0086,
        WM_KEYDOWN = 0x0100,
        WM_SYSCOMMAND = 0x0112,
        WM_USER = 0x0400,
        /// <summary>Sent to the main window from its tray icon: WParam 1 brings it back, 0 sends it to the tray.</summary>
        WM_SPEECHEXEC_TT_ICON = WM_USER + 100,
    }
}
