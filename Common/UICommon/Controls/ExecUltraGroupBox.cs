namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls
{
    /// <summary>The program's group box.</summary>
    public class ExecUltraGroupBox : Infragistics.Win.Misc.UltraGroupBox
    {
    }
}
