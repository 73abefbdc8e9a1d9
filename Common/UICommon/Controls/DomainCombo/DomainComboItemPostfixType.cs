namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls.DomainCombo
{
    /// <summary>The unit word put after a DomainCombo item's text.</summary>
    public enum DomainComboItemPostfixType
    {
        None = 0,
        OneSecond = 1,
        ManySeconds = 2,
        OneMinute = 3,
        ManyMinutes = 4,
        OneHour = 5,
        ManyHours = 6
    }
}
