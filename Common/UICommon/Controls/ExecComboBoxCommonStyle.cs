namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls
{
    /// <summary>A drop-down list in the program's common style.</summary>
    public class ExecComboBoxCommonStyle : System.Windows.Forms.ComboBox
    {
    }
}
