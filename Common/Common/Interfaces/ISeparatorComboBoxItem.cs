namespace Zentevik.GALNENIA.SpeechExec.Common.Interfaces
{
    /// <summary>
    /// An entry of a combo box whose list is split by a separator line: the value it stands
    /// for and the text shown.
    /// </summary>
    public interface ISeparatorComboBoxItem
    {
        string Key { get; }

        string DisplayedValue { get; }
    }
}
