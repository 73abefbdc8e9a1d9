namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls.DomainCombo
{
    /// <summary>An item of a DomainCombo: a value and the caption shown for it.</summary>
    public class DomainComboItemBase
    {
        public DomainComboItemBase(object value, string caption)
        {
            Value = value;
            Caption = caption;
        }

        public object Value { get; private set; }

        public string Caption { get; private set; }

        public override string ToString()
        {
            return Caption;
        }
    }
}
