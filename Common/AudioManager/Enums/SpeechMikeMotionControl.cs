namespace Zentevik.GALNENIA.SpeechExec.AudioManager.Enums
{
    /// <summary>What the microphone does when the device is laid down.</summary>
    public enum SpeechMikeMotionControl
    {
        Nothing = 0,
        ReduceMicSensitivity = 1,
        MuteMic = 2
    }
}
