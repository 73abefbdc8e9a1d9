namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls.DomainCombo
{
    /// <summary>A DomainCombo item with a whole-number value.</summary>
    public class DomainComboItemIntValue : DomainComboItemBase
    {
        public DomainComboItemIntValue(int value, string caption) : base(value, caption)
        {
        }
    }
}
