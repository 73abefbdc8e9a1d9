using System.ComponentModel;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms.Classes
{
    /// <summary>Raised when a property list dialog's OK is pressed; Cancel keeps it open.</summary>
    public class PropertyListCancelEventArgs : CancelEventArgs
    {
    }
}
