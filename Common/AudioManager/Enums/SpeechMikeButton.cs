namespace Zentevik.GALNENIA.SpeechExec.AudioManager.Enums
{
    /// <summary>The buttons of a hand microphone and the pedals of a foot control.</summary>
    public enum SpeechMikeButton
    {
        ButtonMouseLeft,
        ButtonMouseRight,
        ButtonMouse,
        ButtonPointer,
        ButtonRecord,
        ButtonPlay,
        ButtonFastRewind,
        ButtonFastForward,
        ButtonEol,
        ButtonInsert,
        ButtonCommand,
        PedalLeft,
        PedalMiddle,
        PedalRight
    }
}
