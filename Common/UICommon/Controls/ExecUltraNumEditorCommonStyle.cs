namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls
{
    /// <summary>A number field in the program's common style.</summary>
    public class ExecUltraNumEditorCommonStyle : ExecUltraNumEditor
    {
    }
}
