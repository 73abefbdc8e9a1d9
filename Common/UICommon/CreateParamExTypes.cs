/*
 * Names three extended window style flags, which combine with bitwise OR.
 */
namespace Zentevik.GALNENIA.SpeechExec.UICommon
{
    /// <summary>Extended window styles (CreateParams.ExStyle).</summary>
    public enum CreateParamExTypes
    {
        WS_EX_TOPMOST = 0x00000008,
        WS_EX_TOOLWINDOW = 0x00000080,
        WS_EX_NOACTIVATE = 0x08000000,
    }
}
