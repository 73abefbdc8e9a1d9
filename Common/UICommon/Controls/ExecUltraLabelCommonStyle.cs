namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls
{
    /// <summary>A label in the program's common label style.</summary>
    public class ExecUltraLabelCommonStyle : Infragistics.Win.Misc.UltraLabel
    {
    }
}
