namespace Zentevik.GALNENIA.SpeechExec.AudioManager.Enums
{
    /// <summary>What a button or pedal does when pressed.</summary>
    public enum SpeechMikeConfigurationEvent
    {
        None,
        MouseLeft,
        MouseRight,
        Record,
        Play,
        FastRewind,
        FastForward,
        Eol,
        Insert,
        Command
    }
}
