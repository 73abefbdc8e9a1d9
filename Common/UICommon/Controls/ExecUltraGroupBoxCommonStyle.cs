namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls
{
    /// <summary>A group box in the program's common frame style.</summary>
    public class ExecUltraGroupBoxCommonStyle : Infragistics.Win.Misc.UltraGroupBox
    {
    }
}
