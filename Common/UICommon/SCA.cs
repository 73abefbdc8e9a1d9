namespace Zentevik.GALNENIA.SpeechExec.UICommon
{
    /// <summary>System commands (WParam of WM_SYSCOMMAND).</summary>
    public enum SCA
    {
        SC_CLOSE = 0xF060,
    }
}
