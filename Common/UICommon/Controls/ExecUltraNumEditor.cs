using Infragistics.Win.UltraWinEditors;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls
{
    /// <summary>The program's number field.</summary>
    public class ExecUltraNumEditor : UltraNumericEditor
    {
    }
}
