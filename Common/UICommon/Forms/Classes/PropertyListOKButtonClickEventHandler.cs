namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms.Classes
{
    /// <summary>Handles the OK of a property list dialog.</summary>
    public delegate void PropertyListOKButtonClickEventHandler(PropertyListCancelEventArgs e);
}
