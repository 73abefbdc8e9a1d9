namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls
{
    /// <summary>A radio button in the program's common style.</summary>
    public class ExecRadioButtonCommonStyle : System.Windows.Forms.RadioButton
    {
    }
}
