namespace Zentevik.GALNENIA.SpeechExec.AudioManager.Enums
{
    /// <summary>
    /// Which connected devices a count or a wizard refers to. Undefined, None and Any mean the
    /// hand microphones; Wireless and Cable split them; FootControl (also named SpeechMikeFootController)
    /// means the foot controls; SpeechMikeInputDevice means every input device.
    /// </summary>
    public enum SpeechMikeDeviceType
    {
        Undefined,
        None,
        Any,
        All = Any,
        Wireless,
        Cable,
        FootControl,
        SpeechMikeFootController = FootControl,
        SpeechMikeInputDevice,
        SpeechOne
    }
}
