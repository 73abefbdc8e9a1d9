namespace Zentevik.GALNENIA.SpeechExec.DictPropUI
{
    /// <summary>
    /// The button that closed the dictation properties dialog.
    /// </summary>
    public enum enDictPropDialogPressedButtonEnum
    {
        OK = 0,
        eDictPropDialogPressedButtonOk = OK,
        Cancel = 1,
        eDictPropDialogPressedButtonCancel = Cancel,
    }
}
