namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls
{
    /// <summary>A check box in the program's common style.</summary>
    public class ExecCheckBoxCommonStyle : System.Windows.Forms.CheckBox
    {
    }
}
