using Zentevik.GALNENIA.SpeechExec.Common.Interfaces;

namespace SpeechExec.Core.UI.WinForms.Forms
{
    /// <summary>
    /// A voice recognition language offered in <see cref="FrmTaskDialog"/>: its code and name.
    /// </summary>
    public class VoiceRecognitionLanguageItem : ISeparatorComboBoxItem
    {
        public string Key { get; set; }

        public string DisplayedValue { get; set; }
    }
}
