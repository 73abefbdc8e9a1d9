namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls
{
    /// <summary>A panel drawn as a frame around its content.</summary>
    public class ExecUltraPanelAsFrame : Infragistics.Win.Misc.UltraPanel
    {
    }
}
