using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;

namespace SpeechExec.Core.UI.WinForms.Forms
{
    /// <summary>Base of the core UI's WinForms windows.</summary>
    public class FrmCoreBase : FrmBase
    {
    }
}
